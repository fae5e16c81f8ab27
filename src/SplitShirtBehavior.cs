/*
 * On the first left click only, splits the shirt. A copy goes up and forward, and this shirt dips
 * down and forward.
 */
using UnityEngine;

public class SplitShirtBehavior : MonoBehaviour {
	public Rigidbody cloneShirt;
	public GameObject[] splitClone;
	private int check;
	
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			if(check < 1){
				check++;
				audio.Play();
				
				Rigidbody shirt1 = Instantiate(cloneShirt, transform.position, transform.rotation) as Rigidbody;
				// Gives the copy a velocity change of +vz up and +vz forward. At vz = 8 that is
				// (0, 8, 8).
				shirt1.AddForce((Vector3.up + Vector3.forward)*rigidbody.velocity.z, ForceMode.VelocityChange);
				
					// This shirt gets a quarter of that, sent downward: at vz = 8 the change is
					// (0, -2, 2).
					rigidbody.AddForce((Vector3.down + Vector3.forward)*rigidbody.velocity.z/4, ForceMode.VelocityChange);
			}
		}
	}
}
