/*
 * Controls a fired shirt in flight. Start asks PlayAudio for the launch sound. Each frame the
 * shirt checks its bounds against every enemy. On a hit it removes the enemy, spawns the clone
 * object for the current ammo type, re-enables firing and counts the hit. The shirt also removes
 * itself after resting 2 s or touching the floor for 0.5 s. It is also removed when it passes z 55
 * or falls below y -10. Each removal lets shoot fire again.
 */
using UnityEngine;

public class ShirtBehavior : MonoBehaviour {
	/// <summary>
	/// Time the shirt may stay in contact with the floor before removal.
	/// </summary>
	public float timeLeft = 0.5f;
	/// <summary>
	/// Time the shirt's rigidbody may sleep before removal.
	/// </summary>
	public float timeLeft2 = 2.0f;
	
	void Start(){
		PlayAudio.playCannonLaunch = true;
	}
	void Update () {
		int i = 0;
		int n = 0;
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
		GameObject floor = GameObject.FindGameObjectWithTag("floor");
		GameObject cloneShirt;
		
		GameObject[] allShirts;

		// Ammo types 1, 2 and 3 pick a clone tag. Any other value falls back to the type 1 tag.
		if (shoot.ammoType == 1){
			cloneShirt = GameObject.FindGameObjectWithTag("enemyCloneGreen");}
		else if (shoot.ammoType == 2){
			cloneShirt = GameObject.FindGameObjectWithTag("enemyClonePurple");}
		else if (shoot.ammoType == 3){
			cloneShirt = GameObject.FindGameObjectWithTag("enemyCloneBlue");}
		else {
			cloneShirt = GameObject.FindGameObjectWithTag("enemyCloneGreen");}

		Bounds collide = collider.bounds;

		for (i = 0; i < enemies.Length; ++i){

			// Destroy takes effect at the end of the frame, so enemies[i] can still be read after
			// the call.
			if(collide.Intersects(enemies[i].collider.bounds)){
				Destroy(enemies[i]);
				Destroy(gameObject);
				Instantiate(cloneShirt);
				cloneShirt.transform.position = enemies[i].transform.position;
				PlayAudio.playGetShirtOn = true;
				shoot.canFire = true;
				SceneController.numberOfEnemiesHit++;
			}
		}

			if(rigidbody.IsSleeping()){
				timeLeft2 -= Time.deltaTime;
				if(timeLeft2 <= 0){
					Destroy(gameObject);

					// Firing is re-enabled only when at most one object tagged "clone" exists.
					allShirts = GameObject.FindGameObjectsWithTag("clone");
					n = allShirts.Length;
					if(n <= 1){
						shoot.canFire = true;
					}
				}
			}

			// The floor sound flag is set every frame of contact, but PlayAudio plays it once per
			// frame at most.
			if(collider.bounds.Intersects(floor.collider.bounds)){
				PlayAudio.playShirtHitsFloor = true;
					timeLeft -= Time.deltaTime;
						if(timeLeft <= 0){
							Destroy(gameObject);

							allShirts = GameObject.FindGameObjectsWithTag("clone");
							n = allShirts.Length;
							if(n <= 1){
								shoot.canFire = true;
						}
					}
			}
			if(gameObject.transform.position.z >= 55 ){
				Destroy(gameObject);
				shoot.canFire = true;
			}

			if(gameObject.transform.position.y <= -10 ){
				Destroy(gameObject);
				shoot.canFire = true;
			}

	}
}
