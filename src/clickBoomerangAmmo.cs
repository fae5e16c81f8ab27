/*
 * Ammo button that selects ammo type 2. While the pointer is over it, shooting is turned off so
 * the click does not also fire.
 */
using UnityEngine;

public class clickBoomerangAmmo : MonoBehaviour {
	public GameObject boomerangBackground;
	public GameObject parachuteBackground;
	public GameObject splitBackground;

	void OnMouseEnter(){
		shoot.shootEnabled = false;
	}

	void OnMouseExit(){
		// Shooting is turned back on only if ammo remains, so an empty level stays locked.
		if (SceneController.ammoCount >= 1){
			shoot.shootEnabled = true;}
	}

	/// <summary>
	/// Shows one highlight background and hides the other two.
	/// </summary>
	void OnMouseDown(){
		boomerangBackground.renderer.enabled = true;
		parachuteBackground.renderer.enabled = false;
		splitBackground.renderer.enabled = false;
		audio.Play();
		shoot.ammoType = 2;
	}
	
}
