/*
 * Holds the music source. fadeMusic lowers the volume by 4 per second until it reaches 0, where
 * the source clamps it, so the fade takes 0.25 s from full. It then waits 1.25 s and plays
 * lostSound at full volume.
 */
using UnityEngine;
using System.Collections;

public class SwitchMusic : MonoBehaviour {

	public static SwitchMusic me;
	public AudioClip lostSound;

	void Start () {
		me = this;
	}
	

	public IEnumerator fadeMusic() {

		while (audio.volume > 0) {
			audio.volume -= 4.0f*Time.deltaTime;
			yield return null;
		}
		yield return new WaitForSeconds(1.25f);
		audio.clip = lostSound;
		audio.volume = 1.0f;
		audio.Play();
		yield return null;
	}
}
