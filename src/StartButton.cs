/*
 * Start button for character select. It stays inert until a poster sets isActive and levelToStart
 * through the static me. Once active, a press brightens the label, and a release plays the sound
 * and fades out before loading levelToStart.
 */
using UnityEngine;

public class StartButton : MonoBehaviour {

	public int levelToStart;
	public bool isActive;
	public static StartButton me;

	public Texture touchText;
	public Texture normText;
	public TextMesh myLabel;
	public AudioClip mySound;

	// Use this for initialization
	void Start () {
		me = this;
		audio.clip = mySound;
		// The label starts at half alpha, the same dimmed look posters restore on deselect.
		myLabel.renderer.material.color = new Color(0.78f, 0.78f, 0.78f, 0.5f); //hard define shade value

	}
	
	void OnMouseDown () {
		if(isActive){
		this.renderer.material.mainTexture = touchText;
		myLabel.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f); //hard define shade value
		}

	}

	void OnMouseUp()
	{
		if(isActive){
			audio.Play();
		// The label keeps full alpha after release because the button is still active.
		myLabel.renderer.material.color = new Color(0.78f, 0.78f, 0.78f, 1.0f); //hard define shade value
		this.renderer.material.mainTexture = normText;
		StartCoroutine(BlackScreen.me.fadeIn(levelToStart));
		}
	}
}
