/*
 * Slides the menu object between three stored positions. Each show method sets the target and
 * starts moveMenu only when no slide is running, so requests during a slide are dropped. Escape
 * quits the application.
 */
using UnityEngine;
using System.Collections;

public class MenuHolder : MonoBehaviour {

	public static MenuHolder me;
	public float speed = 1.0f;
	public float smooth = 5.0f;
	public Vector3[] menupostions = new Vector3[3];
	private float startTime;
	public Vector3 startMarker;
	public Vector3 endMarker;
	private float journeyLength;
	public Transform target;
	public bool isMoving;


	void Start () {
		// Only slot 0 is set here; slots 1 and 2 keep their serialized values.
		menupostions[0] = new Vector3(0, 0, 0);

		me = this;
	}




	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("escape"))
		{
			Application.Quit(); 
		}

		
	}





	public void showMain()
	{
	if(!isMoving){
			endMarker = menupostions[0];

	StartCoroutine(moveMenu());
		}
	}

	public void showOptions()
	{
	if(!isMoving){
			endMarker = menupostions[1];
			StartCoroutine(moveMenu());
		}
	}

	public void showCharSelect()
	{
		
		if(!isMoving){
			endMarker = menupostions[2];
			
			StartCoroutine(moveMenu());
		}
	}



	IEnumerator moveMenu(){

		// Movement runs at constant speed with fraction = elapsed × speed / distance, so a
		// distance of 10 at speed 1 takes 10 s. Lerp clamps the fraction at 1, so the object lands
		// exactly on endMarker.
		startTime = Time.time;
		journeyLength = Vector3.Distance(startMarker, endMarker);
		isMoving = true;
		while(transform.position != endMarker){
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp(startMarker, endMarker, fracJourney);
			yield return null;
		}

		isMoving = false;
		// The next slide starts from here, so the first slide relies on the initial startMarker
		// value.
		startMarker = transform.position;
	}
}
