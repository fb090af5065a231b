/*
 * Main-menu button. On release it plays its sound and, by whichMenu, quits (-1) or asks
 * MenuHolder.me to slide to character select (0), options (1) or main (2). Other values only play
 * the sound.
 */
using UnityEngine;

public class MenuButtons : MonoBehaviour {

	public int whichMenu;
	public Texture touchText;
	public Texture normText;
	public TextMesh myLabel;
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
	{	audio.Play();
		this.renderer.material.mainTexture = normText;
		switch (whichMenu)
		{
		case -1: //quit
			Application.Quit();
			break;
		case 0: //next menu
			MenuHolder.me.showCharSelect();
			break;
		case 1:
			MenuHolder.me.showOptions();
			break;
		case 2:
			MenuHolder.me.showMain();
			break;
		}

	}
	

}
