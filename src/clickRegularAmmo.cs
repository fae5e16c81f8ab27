/*
 * Ammo button that selects ammo type 1. It turns shooting off while hovered, so that clicking it
 * only changes the ammo type.
 */
using UnityEngine;

public class clickRegularAmmo : MonoBehaviour {
	public GameObject boomerangBackground; 
	public GameObject parachuteBackground;
	public GameObject splitBackground;

	void OnMouseEnter(){
		shoot.shootEnabled = false;
	}
	
	void OnMouseExit(){
		// With no ammo left, shooting stays off after the pointer leaves.
		if (SceneController.ammoCount >= 1){
			shoot.shootEnabled = true;}
	}
	
	/// <summary>
	/// Shows one highlight background and hides the other two.
	/// </summary>
	void OnMouseDown(){
		boomerangBackground.renderer.enabled = false;
		parachuteBackground.renderer.enabled = false;
		splitBackground.renderer.enabled = true;
		audio.Play();
		shoot.ammoType = 1;
	}
	
}
