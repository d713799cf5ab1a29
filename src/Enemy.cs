/*
 * Makes an object wander. After a random start delay it plays Run, picks a random ground point
 * every 100 to 499 frames, and turns and moves toward it at Speed units per second.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {
	public Transform Myself;
	public int Speed = 3;
	public AudioClip[] footstepSound;
	public Vector3 targetPosition=Vector3.zero;
	public int timethink=0;
	IEnumerator Start(){
		yield return new WaitForSeconds(Random.Range(0,3f));
		Myself.animation.CrossFade("Run",0.3f);
	}
	
	void Update () {
		Myself.animation.CrossFade("Run",0.3f);
		if(timethink<=0){
			targetPosition=new Vector3(Random.Range(-200,200),0,Random.Range(-200,200));
			
			timethink=Random.Range(100,500);
		}else{
			timethink--;
		}
		
		// Matching height keeps the turn and move level.
		targetPosition.y = transform.position.y;
		transform.LookAt(targetPosition);
		
		transform.position=Vector3.MoveTowards(transform.position,targetPosition,Time.deltaTime*Speed);
		

		
	    
	
	}
}
