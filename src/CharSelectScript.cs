/*
 * A character poster that works as a toggle. Clicking an off poster resets every object tagged
 * "charPosters" to its off texture, turns this poster on and arms StartButton.me with this
 * poster's level at full opacity. Clicking the on poster turns it off and dims the start button
 * and its label to half alpha. StartButton.me must be set before any click.
 */
using UnityEngine;

public class CharSelectScript : MonoBehaviour {

	public Texture2D onText;
	public Texture2D offText;
	public bool isOn;
	public int Levelnum;
	public AudioClip mySound;


	// Use this for initialization
	void  Start () {
		audio.clip = mySound;
	renderer.material.mainTexture = offText;
	
	}
	
	void OnMouseDown()
	{
		audio.Play();
		if(!isOn){
												// If this poster carries the tag, flipAll resets it
												// too. That is why isOn and the on texture are set
												// after the call.
												flipAll();
						isOn = true;
						renderer.material.mainTexture = onText;
						StartButton.me.isActive = true;
						StartButton.me.levelToStart = Levelnum;
						
						
						// Each colour keeps its RGB and only its alpha changes to 1; the Vector4
						// converts implicitly to Color.
						StartButton.me.myLabel.renderer.material.color = new Vector4(StartButton.me.myLabel.renderer.material.color.r, StartButton.me.myLabel.renderer.material.color.g,StartButton.me.myLabel.renderer.material.color.b, 1.0f);
						StartButton.me.renderer.material.color = new Vector4(StartButton.me.renderer.material.color.r, StartButton.me.renderer.material.color.g,StartButton.me.renderer.material.color.b, 1.0f);
		}else{
						isOn = false;
						renderer.material.mainTexture = offText;
						
						// levelToStart keeps its old value, but with isActive false StartButton
						// ignores presses.
						StartButton.me.isActive = false;
						
						
						StartButton.me.myLabel.renderer.material.color = new Vector4(StartButton.me.myLabel.renderer.material.color.r, StartButton.me.myLabel.renderer.material.color.g,StartButton.me.myLabel.renderer.material.color.b, 0.5f);
						StartButton.me.renderer.material.color = new Vector4(StartButton.me.renderer.material.color.r, StartButton.me.renderer.material.color.g,StartButton.me.renderer.material.color.b, 0.5f);
		}
	}
	
	
	void flipAll()
	{
		GameObject[] allObs;
		allObs = GameObject.FindGameObjectsWithTag("charPosters");
		foreach (GameObject ob in allObs)
		{
			
			
			
			
			// Every tagged object needs a CharSelectScript, or GetComponent returns null here.
			ob.renderer.material.mainTexture = ob.GetComponent<CharSelectScript>().offText;
			ob.GetComponent<CharSelectScript>().isOn = false;
			
			
		}
		
		
		
		
	}
	
	


	
	
}
