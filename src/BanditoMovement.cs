/*
 * Walks an enemy horizontally toward and past x = 0 from the side it spawned on, and mirrors its
 * sprite to face that way. It jumps at most once, and a self-restarting coroutine swaps walk or
 * jump textures. Motion and animation depend on the static BlackScreen.RunGame. Speed also depends
 * on the bonus shared through PlayerShoot.me.
 */
using UnityEngine;
using System.Collections;

public class BanditoMovement : MonoBehaviour {
	public float speed = 6.0f;
	
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	
	public int myDir;
	
	public CharacterController controller;
	private Vector3 moveDirection = Vector3.zero;
	public Texture[] walkFrames = new Texture[2];
	public Texture[] jumpFrames = new Texture[2];
	public bool hasJumped;
	public float anim_Fps;
	public int curFrame;
	public bool isDestroyed;
	
	void Start () 
	{
		controller = this.gameObject.GetComponent<CharacterController>();
		// Enemies spawned at x > 0 get -1 and walk left, all others walk right. The same sign
		// flips localScale.x.
		if(transform.position.x > 0){
			myDir = -1;
		}else{
			myDir = 1;
		}
		
		transform.localScale = new Vector3(transform.localScale.x * myDir , transform.localScale.y, transform.localScale.z);
		
		StartCoroutine(doWalk());
		
		
	}
	
	
	
	
	
	
	void Update()
	{
		if(BlackScreen.RunGame){
			if (controller.isGrounded)
			{
				// We are grounded, so recalculate
				// move direction directly from axes
				
				moveDirection = new Vector3(myDir, 0, 0);
				moveDirection = transform.TransformDirection(moveDirection);
				// Example: speed 6 plus an enemySpeedAdjust of 1.5 gives 7.5 units per second.
				moveDirection *= speed + PlayerShoot.me.enemySpeedAdjust;
				
				// The single jump needs the enemy grounded, inside x ±17.75 and above y = 0. No
				// code here clears hasJumped.
				if(transform.position.x < 17.75){
					if(transform.position.x > -17.75){
						if(transform.position.y > 0){
							if(!hasJumped){
								moveDirection.y = jumpSpeed;
								hasJumped = true;
							}
						}
					}
				}
				
			}
			
			// Apply gravity
			moveDirection.y -= gravity * Time.deltaTime;
			
			// Move the controller
			controller.Move(moveDirection * Time.deltaTime);
		}
	}
	
	
	
	
	
	
	
	
	IEnumerator doWalk()
	{
		if(BlackScreen.RunGame){
			
			// Each frame lasts 1/anim_Fps seconds, so 8 fps waits 0.125 s.
			yield return new WaitForSeconds(1.0f/anim_Fps);
			
			if (controller.isGrounded)
			{
				// curFrame is shared by both arrays, so it wraps against whichever array is in use
				// this step.
				if(curFrame >= walkFrames.Length){
					curFrame = 0;
				}
				this.renderer.material.mainTexture = walkFrames[curFrame];
			}else{
				if(curFrame >= jumpFrames.Length){
					curFrame = 0;
				}
				this.renderer.material.mainTexture = jumpFrames[curFrame];
			}
			
			
			curFrame ++;
			
			// Each step starts a fresh coroutine instead of looping. If RunGame is false when a
			// step begins, including at Start, the chain ends and this script does not restart it.
			StartCoroutine(doWalk());
		}else{
			yield return null;
		}
		
	}
	
}
