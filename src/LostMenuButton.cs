/*
 * Lost-screen button. A press shows the touched texture. On release it plays its sound and may
 * show an ad. It then fades out and loads scene 1 (whichMenu 0) or reloads the current scene
 * (whichMenu 1).
 */
using UnityEngine;

public class LostMenuButton : MonoBehaviour {

	public int whichMenu;
	public Texture touchText;
	public Texture normText;
	public AudioClip mySound;
	// Use this for initialization
	void Start () {
		audio.clip = mySound;
		this.renderer.material.mainTexture = normText;
	}
	
	void OnMouseDown () {
		this.renderer.material.mainTexture = touchText;
	}

	void OnMouseUp()
	{
		audio.Play();
		this.renderer.material.mainTexture = normText;
		switch(whichMenu){
			case 0:
			// The null check lets this run when no AdvertMaster has started.
			if(AdvertMaster.me != null){
			AdvertMaster.me.ShowAds();
			}
			StartCoroutine(BlackScreen.me.fadeIn(1)); //load 1
		break;
		case 1:
			if(AdvertMaster.me != null){
			AdvertMaster.me.ShowAds();
			}
			StartCoroutine(BlackScreen.me.fadeIn(Application.loadedLevel)); //reload
		break;
		}
	}
}
