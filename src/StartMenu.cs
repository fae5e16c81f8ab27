/*
 * Draws the start screen with four buttons. The start, level-select and exit buttons are sized and
 * placed from the start button texture. For a 400×200 texture, the start and exit buttons are
 * 200×100 and the level-select button is 400×100. Each button plays a sound before it acts.
 */
using UnityEngine;

public class StartMenu : MonoBehaviour {
	public Texture startTex;
	public Texture startButtonTex;
	public Texture levelSelectTex;
	public Texture exitTex;

	void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), startTex);

		if(GUI.Button(new Rect(Screen.width/2 - startButtonTex.width/2/2, Screen.height/2 - startButtonTex.height/2/2 - 50, startButtonTex.width/2, startButtonTex.height/2), startButtonTex))
		{
			audio.Play();
			Application.LoadLevel(23);
		}
		if(GUI.Button(new Rect(Screen.width/2 - startButtonTex.width/2, Screen.height/2 - startButtonTex.height/2/2 + 25, startButtonTex.width, startButtonTex.height/2), levelSelectTex))
		{
			audio.Play();
			// Setting level to 24 makes SceneController in the loaded scene act as the
			// level-select screen.
			SceneController.level = 24;
			Application.LoadLevel(24);
		}
		if(GUI.Button(new Rect(Screen.width/2 - startButtonTex.width/2/2, Screen.height/2 - startButtonTex.height/2/2 + 100, startButtonTex.width/2, startButtonTex.height/2), exitTex))
		{
			audio.Play();
			Application.Quit();
		}
		// Opens a fixed external webpage in the browser.
		if(GUI.Button(new Rect(65, 30, 150, 50), "Go to webpage"))
		 {
			audio.Play();
			Application.OpenURL ("http://www.crowdrise.com/ExampleTeam");
		 }
	}
}
