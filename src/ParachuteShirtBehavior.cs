/*
 * On the first left click only, this stops the shirt in place, straightens it and plays its sound.
 */
using UnityEngine;

public class ParachuteShirtBehavior : MonoBehaviour {
	private int check;

	void Update () {
		if(Input.GetMouseButtonDown(0)){
			if(check < 1){
				check++;
				transform.rotation = Quaternion.identity;
				audio.Play();
				// Down times 0 is the zero vector, so the velocity becomes zero.
				rigidbody.velocity = transform.TransformDirection(Vector3.down * 0);
			}
		}
	}
}
