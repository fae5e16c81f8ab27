/*
 * Plays the game headless from the console: Main loads scene 0, then feeds each input line to
 * Command and prints the scene, level, ammo, count of objects tagged enemy, the last frame's GUI
 * items and this command's sounds. Start installs Build as Engine.buildScene, so each scene load,
 * including those requested through Application.LoadLevel, rebuilds that scene's objects here.
 * Build wires named textures, sound clips and shirt templates into the game's components, and
 * keeps the shirt templates and the meter out of Engine.scene. Command turns move, over, press,
 * release and wait into input state plus one or more engine frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program {
	public static void Main() {
		Start(0);
		string line;
		// Reading stops at end of input or once the game calls Application.Quit.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
			Command(line);
			// The drew list holds only what the last frame's OnGUI drew, because Engine.Frame
			// clears GUI.drawn before each OnGUI pass; sounds cover every frame of this command.
			Console.WriteLine("scene " + Application.loadedLevel + ", level " + SceneController.level + ", ammo " + SceneController.ammoCount + ", type " + shoot.ammoType
				+ ", last power " + shoot.cloneVelocity + ", people " + GameObject.FindGameObjectsWithTag("enemy").Length + ", hit " + SceneController.numberOfEnemiesHit
				+ "\n  drew: " + Counted(GUI.drawn) + "\n  sounds: " + Counted(AudioSource.played) + (Application.openedURL == null ? "" : "\n  opened: " + Application.openedURL));
		}
	}

	public static void Start(int scene) {
		// Must be set before Engine.Load, which calls buildScene at once and again whenever a
		// frame ends with a pending LoadLevel request.
		Engine.buildScene = Build;
		Engine.Load(scene);
	}

	public static void Command(string line) {
		string[] word = line.Split(' ');
		AudioSource.played.Clear();
		Application.openedURL = null;
		if (word[0] == "move") Input.mousePosition = new Vector3(float.Parse(word[1]), float.Parse(word[2]), 0);
		// A bare "over" matches no object because of the length test, so it clears the hovered
		// object and the next frame sends OnMouseExit.
		if (word[0] == "over") Engine.over = Engine.scene.Find(g => word.Length > 1 && g.name == word[1]);
		if (word[0] == "press" || word[0] == "release") Input.button = word[0] == "press";
		// Any other word runs one frame. For "wait 0.5" at the 0.02 s step the quotient is about
		// 25, and Math.Round absorbs float error to give exactly 25 frames.
		int frames = word[0] == "wait" ? (int)Math.Round(float.Parse(word[1]) / Time.deltaTime) : 1;
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	static string Counted(List<string> names) {
		// Equal names merge in first-seen order: click, ammo, ammo gives "click, ammo x2".
		return string.Join(", ", names.GroupBy(n => n).Select(g => g.Count() > 1 ? g.Key + " x" + g.Count() : g.Key));
	}

	static void Build(int scene) {
		if (scene == 0) {
			StartMenu menu = Make("StartMenu").AddComponent<StartMenu>();
			menu.startTex = Art("start");
			menu.startButtonTex = Art("startButton");
			menu.levelSelectTex = Art("levelSelect");
			menu.exitTex = Art("exit");
			Sound(menu.gameObject, "click");
			return;
		}
		// Scenes above 20 other than 24 stay empty; 24 gets only the SceneController, and 1 to 20
		// a full level.
		if (scene > 20 && scene != 24) {
			Console.WriteLine("scene " + scene + " holds scripts this project does not have: it stays empty");
			return;
		}
		SceneController controller = Make("SceneController").AddComponent<SceneController>();
		controller.ammoTex = Art("ammo");
		controller.resetTex = Art("reset");
		controller.exitTex = Art("exit");
		controller.levelSelectTex = Art("levelSelect");
		Sound(controller.gameObject, "click");
		if (scene == 24) return;

		PlayAudio sounds = Make("Sounds").AddComponent<PlayAudio>();
		sounds.GetShirtOn = new AudioClip { name = "GetShirtOn" };
		sounds.ShirtHitsFloor = new AudioClip { name = "ShirtHitsFloor" };
		sounds.PowerBarUp = new AudioClip { name = "PowerBarUp" };
		sounds.PowerBarDown = new AudioClip { name = "PowerBarDown" };
		sounds.CannonLaunch = new AudioClip { name = "CannonLaunch" };
		sounds.gameObject.AddComponent<AudioSource>();

		shoot cannon = Make("Cannon", "Untagged", 0, 1, 0).AddComponent<shoot>();
		// Under the stub's TransformDirection this turns forward (0,0,1) into about (0, 0.7071,
		// 0.7071), tilting it 45 degrees up.
		cannon.transform.rotation = new Quaternion(-0.38268f, 0, 0, 0.92388f);
		cannon.maxPower = 60;
		cannon.minPower = 10;
		cannon.meter = Make("Meter");
		// The meter stays referenced by the cannon but out of Engine.scene, so frames neither run
		// nor find it until it is added back.
		Engine.scene.Remove(cannon.meter);
		cannon.shirt = Shirt("Shirt", "shirt");
		cannon.shirt.gameObject.AddComponent<SplitShirtBehavior>().cloneShirt = Shirt("SplitShirt", "clone");
		cannon.shirtBoomerang = Shirt("BoomerangShirt", "shirt");
		cannon.shirtBoomerang.gameObject.AddComponent<BoomerangShirtBehavior>();
		cannon.shirtParachute = Shirt("ParachuteShirt", "shirt");
		cannon.shirtParachute.gameObject.AddComponent<ParachuteShirtBehavior>();

		GameObject[] backgrounds = { Make("boomerangBackground"), Make("parachuteBackground"), Make("splitBackground") };
		foreach (GameObject background in backgrounds) background.AddComponent<Renderer>();
		AmmoButton<clickRegularAmmo>("RegularAmmo", backgrounds);
		AmmoButton<clickBoomerangAmmo>("BoomerangAmmo", backgrounds);
		AmmoButton<clickParachuteAmmo>("ParachuteAmmo", backgrounds);

		// Centre y -10 and height 20 put the floor's top face at y 0, spanning x and z from -100
		// to 100.
		Make("Floor", "floor", 0, -10, 0).AddComponent<Collider>().size = new Vector3(200, 20, 200);
		// People stand at z 6, 10 and 14 with the default 1×1×1 collider.
		for (int i = 1; i <= 3; i++) Make("Person" + i, "enemy", 0, 1, 2 + 4 * i).AddComponent<Collider>();
		Make("GreenShirt", "enemyCloneGreen", 20, 1, 0);
		Make("PurpleShirt", "enemyClonePurple", 20, 1, 0);
		Make("BlueShirt", "enemyCloneBlue", 20, 1, 0);
	}

	static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0) {
		GameObject made = new GameObject(name);
		made.tag = tag;
		made.transform.position = new Vector3(x, y, z);
		return made;
	}

	static Texture Art(string name) {
		return new Texture { name = name, width = 200, height = 100 };
	}

	static void Sound(GameObject to, string clip) {
		to.AddComponent<AudioSource>().clip = new AudioClip { name = clip };
	}

	/// <summary>
	/// Builds a template: out of Engine.scene its scripts get no frames, and its clip is named
	/// after the object; copies made by Instantiate join the scene with all these components.
	/// </summary>
	static Rigidbody Shirt(string name, string tag) {
		GameObject shirt = Make(name, tag);
		Engine.scene.Remove(shirt);
		shirt.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
		shirt.AddComponent<ShirtBehavior>();
		Sound(shirt, name);
		return shirt.AddComponent<Rigidbody>();
	}

	/// <summary>
	/// Each background goes into the public field of T named after it, so T must declare all three;
	/// a missing one makes GetField return null and SetValue throw.
	/// </summary>
	static void AmmoButton<T>(string name, GameObject[] backgrounds) where T : MonoBehaviour, new() {
		T button = Make(name).AddComponent<T>();
		foreach (GameObject background in backgrounds) typeof(T).GetField(background.name).SetValue(button, background);
		Sound(button.gameObject, "click");
	}
}
