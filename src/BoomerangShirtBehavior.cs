/*
 * On the first left click only, reverses the shirt's travel along z and plays its sound.
 */
using UnityEngine;

public class BoomerangShirtBehavior : MonoBehaviour {
	private int check;
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			if(check < 1){
				check++;
				audio.Play();
				// Adding a change of -2 times the z speed flips it, so a z speed of 10 becomes
				// -10.
				rigidbody.AddForce(Vector3.back * rigidbody.velocity.z*2, ForceMode.VelocityChange);
			}
		}
	}
}
