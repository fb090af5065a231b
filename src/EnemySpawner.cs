/*
 * While RunGame is true, spawns the enemy prefab at one of four preset positions every waitForNew
 * seconds. Every 7 seconds, whether or not the game runs, it shortens that interval and raises the
 * speed bonus stored on PlayerShoot.me.
 */
using UnityEngine;
using System.Collections;

public class EnemySpawner : MonoBehaviour {
	
	public GameObject enemyPref;
	public float waitForNew;
	public Vector3[] holdPos = new Vector3[4];
	
	// Use this for initialization
	void Start () {
		
		StartCoroutine(spawnCycle());
		StartCoroutine(updateSpeed());
		
	}
	
	
	
	IEnumerator spawnCycle(){
		if(BlackScreen.RunGame){
			
			yield return new WaitForSeconds(waitForNew);
			
			// The integer overload of Random.Range excludes 4, so the index is 0–3.
			int darand = Random.Range(0, 4);
			Instantiate(enemyPref, holdPos[darand], Quaternion.identity);
		}
		
		// When RunGame is false, it waits a frame and checks again.
		yield return null;
		
		StartCoroutine(spawnCycle());
		
	}
	
	IEnumerator updateSpeed(){
		
		
		yield return new WaitForSeconds(7.0f);
		// The interval drops by 0.15 per step down to a floor of 0.6.
		if(waitForNew > 0.6f){
			waitForNew -= 0.15f;
		}else{
			waitForNew = 0.6f;
		}
		if(PlayerShoot.me.enemySpeedAdjust < 3){
			// The bonus climbs 0.25 per step; once it reaches 3, it drops back to 1.5.
			PlayerShoot.me.enemySpeedAdjust += 0.25f;
		}else{
			PlayerShoot.me.enemySpeedAdjust = 1.5f;
		}
		StartCoroutine(updateSpeed());
	}
}
