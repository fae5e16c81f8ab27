/*
 * Plays a sound for each static flag that other scripts set to true. Each flag is cleared after
 * playing, so setting it several times in one frame still plays the clip once.
 */
using UnityEngine;

public class PlayAudio : MonoBehaviour {
	public AudioClip GetShirtOn;
	public AudioClip ShirtHitsFloor;
	public AudioClip PowerBarUp;
	public AudioClip PowerBarDown;
	public AudioClip CannonLaunch;
	public static bool playGetShirtOn = false;
	public static bool playShirtHitsFloor = false;
	public static bool playPowerBarUp = false;
	public static bool playPowerBarDown = false;
	public static bool playCannonLaunch = false;

	/// <summary>
	/// The volume is 1 for every clip. More than one flagged clip can play in the same frame.
	/// </summary>
	void Update () 
	{
		if(playGetShirtOn){
			audio.PlayOneShot(GetShirtOn, 1);
			playGetShirtOn = false;
		}

		if(playShirtHitsFloor){
			audio.PlayOneShot(ShirtHitsFloor, 1);
			playShirtHitsFloor= false;
		}

		if(playPowerBarUp){
			audio.PlayOneShot(PowerBarUp, 1);
			playPowerBarUp= false;
		}

		if(playPowerBarDown){
			audio.PlayOneShot(PowerBarDown, 1);
			playPowerBarDown= false;
		}

		if(playCannonLaunch){
			audio.PlayOneShot(CannonLaunch, 1);
			playCannonLaunch= false;
		}
	}
}
