/*
 * Handles the charge-and-release shot. Pressing the button spawns a fresh power meter if no
 * objects tagged "shirt" or "clone" exist. While the button is held, power climbs to maxPower and
 * then falls to minPower, over and over, moving the meter. Releasing, with canFire set, launches
 * the prefab for the selected ammo type. It then uses up one ammo and blocks firing until
 * ShirtBehavior re-enables it.
 */
using UnityEngine;

public class shoot : MonoBehaviour {
	public Rigidbody shirt;
	public Rigidbody shirtBoomerang;
	public Rigidbody shirtParachute;
	public GameObject meter;
	public float maxPower;
	public float minPower;
	private bool powerSwitcher = true;
	private GameObject meterClone;
	/// <summary>
	/// Static shot power, changed by one unit per frame while the button is held.
	/// </summary>
	public static float velocity;
	private GameObject[] findShirts;
	private int findShirtsNumber;
	private GameObject[] findClones;
	private int findClonesNumber;
	public static float cloneVelocity = 0;
	
	public static bool canFire = true;
	public static bool shootEnabled = true;
	public static int ammoType = 1;

	void Update () {
		if(shootEnabled){
			if (Input.GetMouseButtonDown(0)){

				// The shirt and clone counts are refreshed only on the press frame. The hold and
				// release branches reuse those counts.
				findShirts = GameObject.FindGameObjectsWithTag("shirt");
				findShirtsNumber = findShirts.Length;

				findClones = GameObject.FindGameObjectsWithTag("clone");
				findClonesNumber = findClones.Length;
				
				if(findShirtsNumber == 0 && findClonesNumber == 0 ){
					Destroy(meterClone);
					meterClone = Instantiate(meter, new Vector3(0.16f, 0, -2.211576f), new Quaternion(0f,0f,0f,0f)) as GameObject;
				}
			}
			
			if(Input.GetMouseButton(0)){
				if(findShirtsNumber == 0 && findClonesNumber == 0){
					if(powerSwitcher){
						// Power keeps rising while it is at or below maxPower, so with maxPower 50
						// it reaches 51 before it turns down. The descent likewise stops at
						// minPower - 1.
						if(velocity <= maxPower){
							velocity++;
							PlayAudio.playPowerBarUp = true;
							// The meter moves velocity/500 per frame, so the meter's step grows
							// with the power.
							meterClone.transform.Translate(Vector3.up * velocity/500);
						}
						else{
							powerSwitcher = false;
						}
					}
					else{
						if(velocity >= minPower){
							velocity--;
							PlayAudio.playPowerBarDown = true;
							meterClone.transform.Translate(Vector3.down * velocity/500);
						}
						else{
							powerSwitcher = true;
						}
					}
				}
			}
			else if(Input.GetMouseButtonUp(0) && canFire == true && findShirtsNumber == 0 && findClonesNumber == 0 ) {
				
				// Stores the shot power in a static so other scripts can read it.
				cloneVelocity = velocity;

				if (ammoType == 1){
					Rigidbody shirtClone = Instantiate(shirt, transform.position, transform.rotation) as Rigidbody;
					// Forward speed is a quarter of the power: a power of 40 gives 10 along the
					// launcher's forward axis.
					shirtClone.velocity = transform.TransformDirection(Vector3.forward * velocity/4);
				}

				if (ammoType == 2){
					Rigidbody shirtClone = Instantiate(shirtBoomerang, transform.position, transform.rotation) as Rigidbody;
					shirtClone.velocity = transform.TransformDirection(Vector3.forward * velocity/4);
				}

				if (ammoType == 3){
					Rigidbody shirtClone = Instantiate(shirtParachute, transform.position, transform.rotation) as Rigidbody;
					shirtClone.velocity = transform.TransformDirection(Vector3.forward * velocity/4);
				}
				// Ammo drops even on the last shot. At zero, shootEnabled stays false until Start
				// or the ammo buttons turn it back on.
				SceneController.ammoCount--;
				if(SceneController.ammoCount <= 0){
					shootEnabled = false;}
				canFire = false;
				// Resets the power, so the next charge starts from 2.
				velocity = 2;
			}
		}
	}
}
