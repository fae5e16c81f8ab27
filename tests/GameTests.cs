/*
 * Drives the game through Program.Command as console input would and checks the statics the game
 * scripts expose (SceneController, shoot, PlayAudio) and the stub's records: loaded level, drawn
 * GUI items, played sounds and opened URL. Begin resets those statics and the mouse before
 * Program.Start, since they outlive a test and a scene load. Every command word runs at least one
 * frame, and Command empties AudioSource.played first, so sound assertions see only the last
 * command's frames. Click and Fire combine move, press, release and wait into one gesture.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests {
	static void Begin(int scene) {
		Input.button = false;
		// This frame still runs the previous test's scene, if any, and leaves Input.wasDown false,
		// so no stale button edge reaches the new scene.
		Play("move 0 0");
		SceneController.level = scene;
		shoot.velocity = 0;
		shoot.ammoType = 1;
		Program.Start(scene);
		// This frame is the new scene's first, so every component's Start has run before the test
		// acts.
		Play("release");
	}

	static void Play(params string[] lines) {
		foreach (string line in lines) Program.Command(line);
	}

	static void Click(int x, int y) {
		// The press frame gives the button-down edge and the release frame the button-up edge that
		// GUI.Button needs, so a button under (x, y) reports its click on the release frame.
		Play("move " + x + " " + y, "press", "release");
	}

	static void Fire(float seconds) {
		Play("press", "wait " + seconds, "release");
	}

	static GameObject Find(string name) {
		return Engine.scene.Find(g => g.name == name);
	}

	static Rigidbody Flying(string tag) {
		// FindGameObjectWithTag gives null when nothing has the tag, so a missing shirt fails here
		// with an exception.
		return GameObject.FindGameObjectWithTag(tag).GetComponent<Rigidbody>();
	}

	[Fact]
	public void StartMenuButtonsLoadTheirScenes() {
		Begin(0);
		Click(500, 330);
		Assert.Equal(23, Application.loadedLevel);
		Assert.Contains("click", AudioSource.played);
		// Each menu button leaves scene 0, so the menu is reloaded before the next click.
		Begin(0);
		Click(500, 400);
		Assert.Equal(24, Application.loadedLevel);
		Assert.Equal(24, SceneController.level);
		Begin(0);
		Click(100, 50);
		Assert.Equal("http://www.crowdrise.com/ExampleTeam", Application.openedURL);
		Begin(0);
		Click(500, 480);
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void LevelSelectLoadsTheLevelAndBackGoesToTheMenu() {
		Begin(24);
		Click(315, 350);
		Assert.Equal(7, Application.loadedLevel);
		Assert.Equal(7, SceneController.level);
		Begin(24);
		Click(900, 690);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, SceneController.level);
	}

	[Fact]
	public void LevelStartsWithItsAmmoAndTheCannonReady() {
		// Cleared first so the assertion proves loading the level sets it back.
		shoot.canFire = false;
		Begin(2);
		Assert.Equal(1, SceneController.ammoCount);
		Assert.True(shoot.canFire);
	}

	[Fact]
	public void LevelScreenShowsAmmoAndAwarenessAndResetAndExitWork() {
		Begin(3);
		Assert.Equal(2, GUI.drawn.Count(d => d == "ammo"));
		Assert.Contains("Awarness", GUI.drawn);
		Assert.Contains("Level: 3", GUI.drawn);
		Assert.Contains("bar 0 of 3", GUI.drawn);
		shoot.ammoType = 2;
		Click(60, 150);
		// LoadLevel takes effect only at the end of a frame, so this extra frame is the reloaded
		// scene's first and runs its Start.
		Play("release");
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(2, SceneController.ammoCount);
		Assert.Equal(1, shoot.ammoType);
		Click(960, 60);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, SceneController.level);
	}

	[Fact]
	public void HoldingShowsTheMeterAndReleasingFiresAtAQuarterOfThePower() {
		Begin(1);
		Play("press");
		Assert.NotNull(Find("Meter"));
		Play("wait 0.5", "release");
		Assert.Equal(26, shoot.cloneVelocity);
		// The cannon's rotation turns forward into about (0, 0.7071, 0.7071), so a quarter of 26
		// gives z ≈ 0.7071 × 6.5 ≈ 4.596.
		Assert.Equal(0.7071f * 26 / 4, Flying("shirt").velocity.z, 3);
		Assert.Equal(3, SceneController.ammoCount);
		Assert.False(shoot.canFire);
	}

	[Fact]
	public void AmmoButtonsChooseTheTypeAndShowTheirBackground() {
		Begin(1);
		string[] buttons = { "RegularAmmo", "BoomerangAmmo", "ParachuteAmmo" };
		string[] backgrounds = { "splitBackground", "boomerangBackground", "parachuteBackground" };
		for (int i = 0; i < 3; i++) {
			// Hovering first sends OnMouseEnter, and the cannon must refuse to fire while the
			// pointer is on a button.
			Play("over " + buttons[i]);
			Assert.False(shoot.shootEnabled);
			Play("press", "release");
			Assert.Equal(i + 1, shoot.ammoType);
			// Only the chosen button's background is shown: RegularAmmo goes with splitBackground,
			// BoomerangAmmo with boomerangBackground, ParachuteAmmo with parachuteBackground.
			foreach (string background in backgrounds) Assert.Equal(background == backgrounds[i], Find(background).renderer.enabled);
			Play("over");
			Assert.True(shoot.shootEnabled);
		}
		Assert.Empty(GameObject.FindGameObjectsWithTag("shirt"));
	}

	[Fact]
	public void ShirtReachingAPersonPutsAShirtOfTheAmmosColourInTheirPlace() {
		Begin(1);
		shoot.ammoType = 3;
		float place = Find("Person2").transform.position.z;
		Fire(0.76f);
		Play("wait 2");
		Assert.Null(Find("Person2"));
		Assert.Contains(GameObject.FindGameObjectsWithTag("enemyCloneBlue"), g => g.transform.position.z == place);
		Assert.Equal(1, SceneController.numberOfEnemiesHit);
		Assert.Contains("GetShirtOn", AudioSource.played);
		Assert.True(shoot.canFire);
	}

	[Fact]
	public void MissedShirtIsClearedAndTheCannonMayFireAgain() {
		Begin(1);
		Fire(0.3f);
		// Steps 0.02 s at a time, for at most 2 s, until the floor sound plays; the checks below
		// require the shirt to vanish between 0.4 and 0.6 s after that step.
		for (int i = 0; i < 100 && !AudioSource.played.Contains("ShirtHitsFloor"); i++) Play("wait 0.02");
		Play("wait 0.4");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("shirt"));
		Play("wait 0.2");
		Assert.Empty(GameObject.FindGameObjectsWithTag("shirt"));
		Assert.Contains("ShirtHitsFloor", AudioSource.played);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("enemy").Length);
		Assert.True(shoot.canFire);
	}

	[Fact]
	public void HittingEveryoneWinsTheLevelOnce() {
		Begin(1);
		// Each power must reach a different person, at z 6, 10 and 14, with 2 s for the shirt to
		// land in between.
		Fire(0.56f);
		Play("wait 2");
		Fire(0.72f);
		Play("wait 2");
		Fire(0.86f);
		Play("wait 2");
		Assert.Equal(3, SceneController.numberOfEnemiesHit);
		// The win is not immediate: the level is still 1 here and 22 only after another 1.5 s.
		Assert.Equal(1, Application.loadedLevel);
		Play("wait 1.5");
		Assert.Equal(22, Application.loadedLevel);
		Assert.Equal(2, SceneController.level);
	}

	[Fact]
	public void SplitShirtThrowsASecondShirtOnce() {
		Begin(1);
		Fire(0.5f);
		Play("wait 0.1");
		float speed = Flying("shirt").velocity.z;
		// A second press and release must not throw another clone.
		Play("press", "release", "press", "release");
		Assert.Single(GameObject.FindGameObjectsWithTag("clone"));
		Assert.Equal(speed, Flying("clone").velocity.z, 3);
		Assert.True(Flying("clone").velocity.y > 0);
		Assert.Equal(speed * 1.25f, Flying("shirt").velocity.z, 3);
	}

	[Fact]
	public void BoomerangShirtComesBackOnce() {
		Begin(1);
		shoot.ammoType = 2;
		Fire(0.5f);
		Play("wait 0.1");
		float speed = Flying("shirt").velocity.z;
		Play("press", "release", "press", "release");
		Assert.Equal(-speed, Flying("shirt").velocity.z, 3);
	}

	[Fact]
	public void ParachuteShirtStopsUprightOnceAndIsClearedAtRest() {
		Begin(1);
		shoot.ammoType = 3;
		Fire(0.5f);
		Play("wait 0.1", "press");
		Assert.Equal(0, Flying("shirt").velocity.y);
		Assert.Equal(Quaternion.identity, Flying("shirt").transform.rotation);
		Play("release", "press");
		// The copy keeps the template's clip name ParachuteShirt, so its absence shows the second
		// press did nothing.
		Assert.DoesNotContain("ParachuteShirt", AudioSource.played);
		Play("release", "wait 1.9");
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("shirt"));
		Play("wait 0.2");
		Assert.Empty(GameObject.FindGameObjectsWithTag("shirt"));
		Assert.True(shoot.canFire);
	}

	[Fact]
	public void EachSoundFlagPlaysItsClipOnce() {
		Begin(1);
		Play("press", "wait 0.2");
		Assert.Contains("PowerBarUp", AudioSource.played);
		Play("release", "wait 0.1");
		// Only the wait's frames count here, because the release command's sounds were cleared.
		Assert.Single(AudioSource.played, "CannonLaunch");
		Assert.False(PlayAudio.playCannonLaunch);
	}

	[Fact]
	public void NoSecondShirtWhileOneIsInFlight() {
		Begin(1);
		Fire(0.5f);
		// A press while a shirt is in flight must neither launch another nor use ammo.
		Fire(0.1f);
		Assert.Single(GameObject.FindGameObjectsWithTag("shirt"));
		Assert.Equal(3, SceneController.ammoCount);
	}

	[Fact]
	public void NoShotOnceTheAmmoIsUsedUp() {
		Begin(2);
		Fire(0.3f);
		Play("wait 2", "over RegularAmmo", "over");
		Assert.False(shoot.shootEnabled);
		Fire(0.3f);
		Assert.Empty(GameObject.FindGameObjectsWithTag("shirt"));
		Assert.Equal(0, SceneController.ammoCount);
	}

	[Fact]
	public void PowerTurnsDownAtMaxPowerAndUpAtMinPower() {
		Begin(1);
		Play("press");
		List<float> power = new List<float>();
		for (int i = 0; i < 200; i++) {
			Play("wait 0.02");
			power.Add(shoot.velocity);
		}
		// Power peaks at 61, one past maxPower 60 set in Build, then falls to 9, one under
		// minPower 10, and climbs again by the end of the 4 s.
		Assert.Equal(61, power.Max());
		Assert.Equal(9, power.Skip(power.IndexOf(61)).Min());
		Assert.True(power.Last() > 9);
		Play("release");
	}
}
