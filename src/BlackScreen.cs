/*
 * Fades a full-screen quad from opaque to clear when the scene starts. It may then blink the ready
 * text before setting the static RunGame flag that gameplay scripts poll. fadeIn runs the reverse
 * and then loads a level. Instances with isNotMain set only fade: they leave me, RunGame and level
 * loading alone. The BoxCollider is on while a fade runs.
 */
using UnityEngine;
using System.Collections;

public class BlackScreen : MonoBehaviour {

	public static BlackScreen me = null;
	public static bool RunGame;
	public bool startReady;
	public GameObject readyText;
	public bool isNotMain;
	public GameObject musicMan;



	void Start () {
		transform.localScale= new Vector3(40.0f,40.0f,40.0f);
		if(!isNotMain){
		me = this;
		RunGame = false;
		}
		gameObject.GetComponent<MeshRenderer>().enabled = true;
		StartCoroutine(fadeOut());
	
	}
	
	public IEnumerator fadeIn(int levelNum)
	{	



		Color holdCol = renderer.material.color;
		gameObject.GetComponent<BoxCollider>().enabled = true;
		Debug.Log("tried to escape1");
		// Alpha rises by 1.5 per second, so a fade from 0 takes about 0.67 s.
		while (holdCol.a < 1.0f)
		{
			holdCol.a += 1.5f*Time.deltaTime;
			renderer.material.color = holdCol;
			yield return null;
		}
		holdCol.a = 1.0f;
		Debug.Log("tried to escape2");
		if(!isNotMain){
			Debug.Log("tried to escape3");
			Application.LoadLevel(levelNum);
		}
		
	}
	
	IEnumerator fadeOut()
	{
		Color holdCol = renderer.material.color;
		while (holdCol.a > 0.0f)
		{
			holdCol.a -= 1.5f*Time.deltaTime;
			renderer.material.color = holdCol;
			yield return null;
		}
		holdCol.a = 0.0f;
		// The blink is three on/off cycles of 0.25 s each, 1.5 s in total, all before RunGame is
		// set.
		if(startReady && !isNotMain){
			readyText.SetActive(true);
			yield return new WaitForSeconds(0.25f);
			readyText.SetActive(false);
			yield return new WaitForSeconds(0.25f);
			readyText.SetActive(true);
			yield return new WaitForSeconds(0.25f);
			readyText.SetActive(false);
			yield return new WaitForSeconds(0.25f);
			readyText.SetActive(true);
			yield return new WaitForSeconds(0.25f);
			readyText.SetActive(false);
			yield return new WaitForSeconds(0.25f);
		}
		// The collider is turned off only after the fade and any blink have finished.
		gameObject.GetComponent<BoxCollider>().enabled = false;
		if(!isNotMain){
		RunGame = true;
		}
	}
}
