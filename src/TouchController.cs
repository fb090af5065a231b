/*
 * Turns touches into aiming and shooting while BlackScreen.RunGame is set. A touch on the left
 * half moves myHolder to its world point, and that point's offset from the pad's rest position is
 * the aim direction, which the knob, crosshair and player facing follow. A new touch on the right
 * half that lands on the shoot button spends one of PlayerShoot.me's shots and fires one of three
 * shot kinds along that aim. Hits destroy banditos, raise the kill count and give back a shot up
 * to MaxShots.
 */
using UnityEngine;

public class TouchController : MonoBehaviour {
		
	public GameObject myHolder;
	public GameObject myButtonShoot;
	public GameObject myButtonshootcolor;
	public GameObject controlPad;
	public GameObject crossHair;
		
	public Vector3 controlPadOrigin;
	public Vector3 pivot;
	public float controllerPadding;
		public bool isShooting;
	public GameObject LineObj;
	public GameObject PartObj;
		
	public bool canShoot=true;
	public GameObject playerObj;
	public GameObject armHolderObj;
	public AudioClip myShotSound;
		public GameObject enemySound;
	
	void Start() {
			audio.clip = myShotSound;
		// Rest position captured once; every aim direction is measured from it, so the pad must be
		// at rest when the scene starts.
		controlPadOrigin = controlPad.transform.position;
	}
		
	void Update() {
			if(BlackScreen.RunGame){
		for (int i = 0; i < Input.touchCount; ++i) {
			Touch touch = Input.GetTouch(i);
				
				
			// Refreshed before each touch is handled so shots and the crosshair start from the arm
			// holder's current position.
			pivot = PlayerShoot.me.armHolder.transform.position;
				
			// Integer halving: on a 1080-pixel-wide screen x below 540 steers and the rest fires,
			// so two thumbs can act in one frame.
			if (touch.position.x<Screen.width/2){
					doJoystick(touch);
			} else {
					doFireButton(touch);
			}

		}
		}
	}
		
		/// <summary>
		/// Piercing shot: the line is drawn at a fixed 2.3 to 25 units along the aim, then every
		/// collider within 100 units on that ray is taken, so all banditos in line die.
		/// </summary>
		void doRifleShot(){
			
			Vector3 positionOfTheEnd= pivot+ Vector3.Normalize(myHolder.transform.position-controlPadOrigin)*25;
			Vector3 positionOfTheStart= pivot+ Vector3.Normalize(myHolder.transform.position-controlPadOrigin)*2.3f;
			
			// spawn the laser line
			GameObject spawnedLine = Instantiate(LineObj, positionOfTheStart + new Vector3(0,0,-5), Quaternion.identity) as GameObject;
			spawnedLine.GetComponent<LineRenderer>().SetPosition(0,positionOfTheStart);
			spawnedLine.GetComponent<LineRenderer>().SetPosition(1,positionOfTheEnd);

			
			RaycastHit[] hits = Physics.RaycastAll(pivot,myHolder.transform.position-controlPadOrigin,100);
			
			for (int i = 0; i < hits.Length; i++) {
				RaycastHit hit = hits[i];
					// The isDestroyed flag keeps a bandito already hit this frame from being
					// counted twice, since Destroy only removes the object at the end of the
					// frame.
					if (hit.collider.gameObject.tag=="bandito" && !hit.collider.gameObject.GetComponent<BanditoMovement>().isDestroyed) {
						
					// Each kill returns one shot, never above MaxShots, and resetCols runs only
					// when the count actually rises.
					if (PlayerShoot.me.CurShots<PlayerShoot.me.MaxShots) {
							PlayerShoot.me.CurShots++;
						PlayerShoot.me.resetCols();
						}
						enemySound.audio.Play();
					hit.collider.gameObject.GetComponent<BanditoMovement>().isDestroyed = true;
					PlayerShoot.me.numkilled++;
					PlayerShoot.me.Score.text= "" + PlayerShoot.me.numkilled;
					Instantiate(PartObj,hit.point,Quaternion.identity);
					Destroy(hit.collider.gameObject);
				}
			}
	
		}
			
		void doNormalShot(){
			// raycast
			RaycastHit hit;
			// The first collider within 100 units ends the shot and the laser is drawn to that
			// point; with no hit a 25-unit line is drawn instead.
			if (Physics.Raycast (pivot, myHolder.transform.position-controlPadOrigin, out hit,100)) {
				
				Instantiate(PartObj,hit.point,Quaternion.identity);
				
				if (hit.collider.gameObject.tag=="bandito" && !hit.collider.gameObject.GetComponent<BanditoMovement>().isDestroyed) {
						
					if (PlayerShoot.me.CurShots<PlayerShoot.me.MaxShots) {
							PlayerShoot.me.CurShots++;
						PlayerShoot.me.resetCols();}
						enemySound.audio.Play();
					PlayerShoot.me.numkilled++;
					PlayerShoot.me.Score.text= "" + PlayerShoot.me.numkilled;
						
					hit.collider.gameObject.GetComponent<BanditoMovement>().isDestroyed = true;
					Destroy(hit.collider.gameObject);
				}
				
				Vector3 positionOfTheEnd= hit.point;
				Vector3 positionOfTheStart= pivot+ Vector3.Normalize(myHolder.transform.position-controlPadOrigin)*2;
				
				// spawn the laser line
				GameObject spawnedLine = Instantiate(LineObj, positionOfTheStart + new Vector3(0,0,-5), Quaternion.identity) as GameObject;
				spawnedLine.GetComponent<LineRenderer>().SetPosition(0,positionOfTheStart);
				spawnedLine.GetComponent<LineRenderer>().SetPosition(1,positionOfTheEnd);
					

			} else {
				
				Vector3 positionOfTheEnd= pivot+ Vector3.Normalize(myHolder.transform.position-controlPadOrigin)*25;
				Vector3 positionOfTheStart= pivot+ Vector3.Normalize(myHolder.transform.position-controlPadOrigin)*2;
				
				// spawn the laser line
				GameObject spawnedLine = Instantiate(LineObj, positionOfTheStart + new Vector3(0,0,-5), Quaternion.identity) as GameObject;
				spawnedLine.GetComponent<LineRenderer>().SetPosition(0,positionOfTheStart);
				spawnedLine.GetComponent<LineRenderer>().SetPosition(1,positionOfTheEnd);
				
			}
		}
		
		void doSpreadShot(){
			for(int i=0; i<4; i++){
				// Each of the four rays adds its own random x and y offset within plus or minus
				// spreadAngle to the unnormalised aim vector, so the same offset bends a short
				// stick pull more than a long one.
				Vector3 diff= new Vector3(Random.Range(-PlayerShoot.me.spreadAngle,PlayerShoot.me.spreadAngle),Random.Range(-PlayerShoot.me.spreadAngle,PlayerShoot.me.spreadAngle),0);
				
				// raycast
				RaycastHit hit;
				if (Physics.Raycast (pivot, myHolder.transform.position-controlPadOrigin+diff, out hit,100)) {
					
					Instantiate(PartObj,hit.point,Quaternion.identity);
					
					if (hit.collider.gameObject.tag=="bandito" && !hit.collider.gameObject.GetComponent<BanditoMovement>().isDestroyed) {
							
						if (PlayerShoot.me.CurShots<PlayerShoot.me.MaxShots) {
							PlayerShoot.me.CurShots++;
					PlayerShoot.me.resetCols();}
						enemySound.audio.Play();
						PlayerShoot.me.numkilled++;
					PlayerShoot.me.Score.text= "" + PlayerShoot.me.numkilled;
				hit.collider.gameObject.GetComponent<BanditoMovement>().isDestroyed = true;
						Destroy(hit.collider.gameObject);
				
					}
					
					Vector3 positionOfTheEnd= hit.point;
					Vector3 positionOfTheStart= pivot+ Vector3.Normalize(myHolder.transform.position-controlPadOrigin)*2;
					
					// spawn the laser line
					GameObject spawnedLine = Instantiate(LineObj, positionOfTheStart + new Vector3(0,0,-5), Quaternion.identity) as GameObject;
					spawnedLine.GetComponent<LineRenderer>().SetPosition(0,positionOfTheStart);
					spawnedLine.GetComponent<LineRenderer>().SetPosition(1,positionOfTheEnd);
					
					
				} else {
					
					Vector3 positionOfTheEnd= pivot+ Vector3.Normalize(myHolder.transform.position-controlPadOrigin+diff)*25;
					// Lines start on the undeviated aim so all four pellets leave the same point.
					Vector3 positionOfTheStart= pivot+ Vector3.Normalize(myHolder.transform.position-controlPadOrigin)*2;
					
					// spawn the laser line
					GameObject spawnedLine = Instantiate(LineObj, positionOfTheStart + new Vector3(0,0,-5), Quaternion.identity) as GameObject;
					spawnedLine.GetComponent<LineRenderer>().SetPosition(0,positionOfTheStart);
					spawnedLine.GetComponent<LineRenderer>().SetPosition(1,positionOfTheEnd);
					
				}
			}
		}
	
	void doJoystick(Touch touch){
			
			
		// Lifting the thumb only recentres the knob; myHolder stays put, so the last aim survives
		// for later shots.
		if (touch.phase==TouchPhase.Ended){
			
			controlPad.transform.position=controlPadOrigin;
			return;
		}
			
		Vector3 myPosition= Camera.main.ScreenToWorldPoint(touch.position);
		
		myPosition.z=0;
			
		myHolder.transform.position= myPosition;
		// Keeps the knob within controllerPadding of rest: with padding 1.5 and a touch 3 units
		// away, the knob sits 1.5 units out in the same direction.
		if (Vector3.Distance(myHolder.transform.position,controlPadOrigin)<controllerPadding
				&& Vector3.Distance(myHolder.transform.position,controlPadOrigin)>-controllerPadding) {
			controlPad.transform.position = myHolder.transform.position;
		} else {
						controlPad.transform.position= controlPadOrigin +Vector3.Normalize(myHolder.transform.position-controlPadOrigin)*controllerPadding;
		}
			
		crossHair.transform.position = pivot+ Vector3.Normalize(myHolder.transform.position-controlPadOrigin)*5;
			
			// Aiming right mirrors the player and arm on x and moves the arm holder to a fixed x
			// for that side.
			if ((crossHair.transform.position-pivot).x>0){
				playerObj.transform.localScale= new Vector3(-4,4,4);
				armHolderObj.transform.localScale= new Vector3(-1,1,1);
				armHolderObj.transform.position= new Vector3(0.455f,armHolderObj.transform.position.y,armHolderObj.transform.position.z);
			} else {
					playerObj.transform.localScale= new Vector3(4,4,4);
				armHolderObj.transform.localScale= new Vector3(1,1,1);
					armHolderObj.transform.position= new Vector3(1.545609f,armHolderObj.transform.position.y,armHolderObj.transform.position.z);
		}
	}
	
	void doFireButton(Touch touch){
		
		// Only a new touch fires, and only with a shot left, so holding the button never repeats.
		if (touch.phase==TouchPhase.Began && PlayerShoot.me.CurShots>0) {
			
			Ray ray= Camera.main.ScreenPointToRay( new Vector3(touch.position.x,touch.position.y,0) );
			
			RaycastHit hit ;
			// The touch counts only if its camera ray's first hit is the shoot button's own
			// collider.
			if(Physics.Raycast (ray, out hit,Mathf.Infinity)) {
				if (hit.collider.gameObject == myButtonShoot) {
					audio.Play();
						// The icon at index CurShots-1 loses 0.5 alpha before the count drops:
						// with 3 shots, icon 2 fades and 2 remain.
						PlayerShoot.me.myBullets[PlayerShoot.me.CurShots-1].renderer.material.color-=new Color(0,0,0, 0.5f);
						PlayerShoot.me.CurShots--;
						isShooting=true;
						canShoot=false;
						PlayerShoot.me.setResetTime = Time.time+PlayerShoot.me.resetTime;
						StartCoroutine(PlayerShoot.me.animateMe());
						if (PlayerShoot.me.shouldAnimateArms){
							StartCoroutine(PlayerShoot.me.animateArms());
						}
						myButtonshootcolor.renderer.material.color= Color.red;
						// piercing is tested first, so zero piercing always gives a normal shot
						// even with spreadAngle set; spread needs nonzero piercing and positive
						// spreadAngle, and the rifle shot takes the rest.
						if (PlayerShoot.me.piercing==0) {
							doNormalShot();
						} else if (PlayerShoot.me.spreadAngle>0) {
							doSpreadShot();
						} else {
							doRifleShot();
						}	

				}
			}
		}
		else if (touch.phase==TouchPhase.Ended){
			// Any lift on this half, fired or not, clears isShooting and turns the button back to
			// white.
			isShooting=false;
			myButtonshootcolor.renderer.material.color=Color.white;
		}
	}

}
