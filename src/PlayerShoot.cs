/*
 * Keeps player state behind the static me, which the spawner and enemies read for the shared speed
 * bonus. It lays out a row of ammo icons and refills one shot per resetTime while RunGame holds.
 * It also aims the arm holder at the crosshair and plays the body animation and alternating arm
 * animations. A "bandito" trigger ends the run: it stops RunGame, shows the red and lost screens,
 * fades the music and counts up the final score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerShoot : MonoBehaviour {

	public Texture[] shootFrames = new Texture[3];
	public Texture[] armFramesFront = new Texture[3];
	public Texture[] armFramesBack = new Texture[3];
	public float coolDown;

	public int piercing;
	public float spreadAngle;
	public float myFPS;
	public static PlayerShoot me;
	public bool shouldAnimateArms;
	public GameObject armHolder;
	public GameObject frontArm;
	public GameObject backArm;
	public GameObject crossHair;
	public GameObject lostScreen;
	public TextMesh finalScore;
	public bool whichArmAnimate;
	public TextMesh Score;
	public int numkilled;

	//bullet firing
	public int MaxShots;
	public int CurShots;
	public GameObject mybulletType;
	public List<GameObject> myBullets = new List<GameObject>();
	public float resetTime;
	public float setResetTime;

	public float enemySpeedAdjust;

	public AudioClip myDiedSound;

	public GameObject myRedScreen;
	// Use this for initialization
	void Start () {
		me = this;
		CurShots = MaxShots;
		for (int i = 0; i < MaxShots; i++)
		{
			// The icons are centred on x = 0, one unit apart, at y = -7.3. With MaxShots 5 they
			// sit at -2, -1, 0, 1 and 2.
			GameObject myB = Instantiate(mybulletType, new Vector3(-((MaxShots-1.0f) /2.0f) + i, -7.3f, 0.0f), Quaternion.identity) as GameObject;
			myBullets.Add(myB);
		}

	}
	
	// Update is called once per frame
	void Update () {
		if(BlackScreen.RunGame){
			armHolder.transform.LookAt(crossHair.transform.position);

			if(CurShots < MaxShots){
								// setResetTime is an absolute time. Once it passes, one shot
								// returns, and the deadline moves resetTime later only while ammo
								// is still short.
								if(setResetTime < Time.time){
										CurShots ++;
										resetCols();
										if(CurShots != MaxShots){
												setResetTime += resetTime;
										}
								}
						}
		}

	}

	public void resetCols()
	{
		for(int i = 0; i < MaxShots; i++)
		{
			// Only icons below CurShots are set back to opaque white; the others keep their
			// current colour.
			if(i < CurShots){
				myBullets[i].renderer.material.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
			}
		}
	}

	public IEnumerator animateMe(){
		// Frames 1 onward play at myFPS, then the texture returns to frame 0.
		for(int i = 1; i < shootFrames.Length; i++)
		{
		this.renderer.material.mainTexture = shootFrames[i];
			yield return new WaitForSeconds(1.0f/myFPS);
		}
		this.renderer.material.mainTexture = shootFrames[0];
	}

	public IEnumerator animateArms(){
		// Each call animates one arm, then flips whichArmAnimate so successive calls alternate
		// front and back. The back array is indexed by the front array's length, so it needs at
		// least that many frames.
		if(armFramesFront.Length > 0){
				for(int i = 1; i < armFramesFront.Length; i++)
					{
						if(!whichArmAnimate){
							frontArm.renderer.material.mainTexture = armFramesFront[i];
						}else{
							backArm.renderer.material.mainTexture = armFramesBack[i];
						}
						yield return new WaitForSeconds(1.0f/myFPS);
					}
		if(!whichArmAnimate){
			frontArm.renderer.material.mainTexture = armFramesFront[0];
		}else{
			backArm.renderer.material.mainTexture = armFramesBack[0];
		}
				whichArmAnimate = !whichArmAnimate;
		}else{
				// Without front frames, only the back arm animates and it stays on its last frame.
				for(int i = 1; i < armFramesBack.Length; i++)
					{
						backArm.renderer.material.mainTexture = armFramesBack[i];
						yield return new WaitForSeconds(1.0f/myFPS);
					}
		}
	}


	void OnTriggerEnter(Collider other)
	{
		// The first hit clears RunGame, so any later hit is ignored.
		if(other.gameObject.tag == "bandito" && BlackScreen.RunGame){
			audio.clip = myDiedSound;
			audio.Play();

			myRedScreen.SetActive(true);
			BlackScreen.RunGame = false;
			StartCoroutine(moveMenu());
		lostScreen.SetActive(true);
		}
	}







	IEnumerator moveMenu(){
		Vector3 startMarker = lostScreen.transform.position;
		Vector3 endMarker = new Vector3(lostScreen.transform.position.x, 1.0f, lostScreen.transform.position.z);
		float speed = 50.0f;
		// The music fade runs alongside, and the lost screen starts sliding 1.25 s later.
		StartCoroutine(SwitchMusic.me.fadeMusic());

		yield return new WaitForSeconds(1.25f);//wait to move in

		float startTime = Time.time;
		// Constant-speed lerp at 50 units per second toward y = 1; a 20-unit drop takes 0.4 s.
		float journeyLength = Vector3.Distance(startMarker, endMarker);
		while(lostScreen.transform.position != endMarker){
			float distCovered = (Time.time - startTime) * speed;
			float fracJourney = distCovered / journeyLength;
			lostScreen.transform.position = Vector3.Lerp(startMarker, endMarker, fracJourney);
			yield return null;
		}

		yield return new WaitForSeconds(0.5f);//wait to showscore



		// The score counts from 0 to numkilled, one number per frame, so 120 kills take 121
		// frames.
		for(int i = 0; i <= numkilled; i++)
		{
			finalScore.text =  i.ToString();
			yield return null;
		}
	}
}
