/*
 * Runs a level and the level-select screen, depending on the static level value, where 24 means
 * level select. On a normal level, Start resets the shot flags and sets the ammo for that level.
 * Update checks every frame for objects tagged "enemy" and starts the win sequence when none are
 * left. OnGUI draws the remaining ammo, the reset and exit buttons and a progress bar. On level
 * select it shows one button per level instead.
 */
using UnityEngine;
using System.Collections;

public class SceneController : MonoBehaviour {
	/// <summary>
	/// Static, so shoot and the ammo buttons read it and shoot decrements it.
	/// </summary>
	public static int ammoCount = 5;
	public Texture ammoTex;
	public Texture resetTex;
	public float hSbarValue;
	public Texture exitTex;
	private int numberOfEnemies;
	public static GameObject[] Enemies;
	/// <summary>
	/// Static and incremented by ShirtBehavior on each hit. Start zeroes it.
	/// </summary>
	public static int numberOfEnemiesHit;
	/// <summary>
	/// Scene flow uses this value: the menu sets it to 24, a level button sets it to 1–20, and
	/// WinLevel increments it.
	/// </summary>
	public static int level = 1;
	public Texture levelSelectTex;

	/// <summary>
	/// Resets the static shot state here because static values carry over when a scene reloads.
	/// </summary>
	void Start () 
	{
		ammoCount = 5;
		shoot.canFire = true;
		shoot.shootEnabled = true;
		numberOfEnemiesHit = 0;

		// Levels 1–20 get the ammo from the table below. Any other level except 24 keeps the
		// default of 5.
		if (level != 24)
		{
			if (level == 1){
				ammoCount = 4;}
			if (level == 2){
				ammoCount = 1;}
			if (level == 3){
				ammoCount = 2;}
			if (level == 4){
				ammoCount = 2;}
			if (level == 5){
				ammoCount = 2;}
			if (level == 6){
				ammoCount = 2;}
			if (level == 7){
				ammoCount = 2;}
			if (level == 8){
				ammoCount = 4;}
			if (level == 9){
				ammoCount = 3;}
			if (level == 10){
				ammoCount = 3;}
			if (level == 11){
				ammoCount = 5;}
			if (level == 12){
				ammoCount = 2;}
			if (level == 13){
				ammoCount = 5;}
			if (level == 14){
				ammoCount = 2;}
			if (level == 15){
				ammoCount = 3;}
			if (level == 16){
				ammoCount = 2;}
			if (level == 17){
				ammoCount = 5;}
			if (level == 18){
				ammoCount = 5;}
			if (level == 19){
				ammoCount = 6;}
			if (level == 20){
				ammoCount = 2;}
		}
	}

	void Update () 
	{
		if (level != 24)
		{
			// Runs a full tag search every frame. Its length is also the number of enemies still
			// left for the progress bar.
			Enemies = GameObject.FindGameObjectsWithTag("enemy");
			numberOfEnemies = Enemies.Length;
			
			if (numberOfEnemies == 0){
				StartCoroutine(WinLevel());}
		}
	}

	void OnGUI()
	{
		if (level != 24)
		{
			// Draws one icon per ammo, 50 px apart, so 3 ammo draws icons at x = 1, 51 and 101.
			float ammoDisplayPosition = 1;
			for(int i = 0; i < ammoCount; i++)
			{
				GUI.DrawTexture(new Rect(ammoDisplayPosition, 1, 100, 100), ammoTex);
				ammoDisplayPosition = ammoDisplayPosition + 50;
			}

			// Reset stops firing and returns the ammo type to 1, then reloads the current scene.
			// Start then restores the ammo.
			if(GUI.Button(new Rect(10, 100, 100, 100), resetTex))
			{
				audio.Play();
				shoot.canFire = false;
				shoot.ammoType = 1;
				Application.LoadLevel(Application.loadedLevel);
			}
			
			// Exit sets level back to 1 before it loads scene 0.
			if(GUI.Button(new Rect(Screen.width-110, 10, 100, 100), exitTex))
			{
				level = 1;
				audio.Play();
				shoot.canFire = false;
				Application.LoadLevel(0);
			}

			GUI.contentColor = Color.red;

			GUI.Label(new Rect(Screen.width/2 + 40, 5, 100, 20), "Awarness");

			GUI.Label(new Rect(Screen.width/2 + 40, 55, 100, 20), "Level: " + level);

			// The thumb size is the hits and the range is hits plus remaining enemies, which is
			// the total. With 2 of 5 hit, the thumb covers 2/5 of the bar.
			hSbarValue = GUI.HorizontalScrollbar (new Rect(Screen.width/2-25, 25, 200, 30), hSbarValue, numberOfEnemiesHit, 0.0f, numberOfEnemies+numberOfEnemiesHit);

			Debug.Log(numberOfEnemies);

		}
		else
		{
			// The buttons form a grid of five columns, 200 px apart, with rows 125 px apart. The
			// button for level N sets level to N and loads scene N.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), levelSelectTex);
			
			if(GUI.Button(new Rect(65, 200, 100, 75), "Level 1")){
				audio.Play();
				level = 1;
				Application.LoadLevel(1); }
			
			if(GUI.Button(new Rect(265, 200, 100, 75), "Level 2")){
				audio.Play();
				level = 2;
				Application.LoadLevel(2); }
			
			if(GUI.Button(new Rect(465, 200, 100, 75), "Level 3")){
				audio.Play();
				level = 3;
				Application.LoadLevel(3); }
			
			if(GUI.Button(new Rect(665, 200, 100, 75), "Level 4")){
				audio.Play();
				level = 4;
				Application.LoadLevel(4); }
			
			if(GUI.Button(new Rect(865, 200, 100, 75), "Level 5")){
				audio.Play();
				level = 5;
				Application.LoadLevel(5); }
			
			if(GUI.Button(new Rect(65, 325, 100, 75), "Level 6")){
				audio.Play();
				level = 6;
				Application.LoadLevel(6); }
			
			if(GUI.Button(new Rect(265, 325, 100, 75), "Level 7")){
				audio.Play();
				level = 7;
				Application.LoadLevel(7); }
			
			if(GUI.Button(new Rect(465, 325, 100, 75), "Level 8")){
				audio.Play();
				level = 8;
				Application.LoadLevel(8); }
			
			if(GUI.Button(new Rect(665, 325, 100, 75), "Level 9")){
				audio.Play();
				level = 9;
				Application.LoadLevel(9); }
			
			if(GUI.Button(new Rect(865, 325, 100, 75), "Level 10")){
				audio.Play();
				level = 10;
				Application.LoadLevel(10); }
			
			if(GUI.Button(new Rect(65, 450, 100, 75), "Level 11")){
				audio.Play();
				level = 11;
				Application.LoadLevel(11); }
			
			if(GUI.Button(new Rect(265, 450, 100, 75), "Level 12")){
				audio.Play();
				level = 12;
				Application.LoadLevel(12); }
			
			if(GUI.Button(new Rect(465, 450, 100, 75), "Level 13")){
				audio.Play();
				level = 13;
				Application.LoadLevel(13); }
			
			if(GUI.Button(new Rect(665, 450, 100, 75), "Level 14")){
				audio.Play();
				level = 14;
				Application.LoadLevel(14); }
			
			if(GUI.Button(new Rect(865, 450, 100, 75), "Level 15")){
				audio.Play();
				level = 15;
				Application.LoadLevel(15); }
			
			if(GUI.Button(new Rect(65, 575, 100, 75), "Level 16")){
				audio.Play();
				level = 16;
				Application.LoadLevel(16); }
			
			if(GUI.Button(new Rect(265, 575, 100, 75), "Level 17")){
				audio.Play();
				level = 17;
				Application.LoadLevel(17); }
			
			if(GUI.Button(new Rect(465, 575, 100, 75), "Level 18")){
				audio.Play();
				level = 18;
				Application.LoadLevel(18); }
			
			if(GUI.Button(new Rect(665, 575, 100, 75), "Level 19")){
				audio.Play();
				level = 19;
				Application.LoadLevel(19); }
			
			if(GUI.Button(new Rect(865, 575, 100, 75), "Level 20")){
				audio.Play();
				level = 20;
				Application.LoadLevel(20); }
			
			// Back resets level to 1, so scene 0 does not stay in select mode.
			if(GUI.Button(new Rect(870, 665, 85, 50), "Back")){
				audio.Play();
				level = 1;
				Application.LoadLevel(0); }
		}
	}

	/// <summary>
	/// Waits 1.5 s, then moves to the next level number, resets the ammo type and loads scene 22.
	/// </summary>
	IEnumerator WinLevel () {
		yield return new WaitForSeconds(1.5f);
		level++;
		shoot.ammoType = 1;
		Application.LoadLevel(22);
	}
}
