using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class LightsMovement : MonoBehaviour{
	/** Distance light will travel to*/	
	public Vector3 relativeMovement=new Vector3(0,0,0);
	/** True if light is moving to end Point*/
	public bool forwards=true;		
	private Vector3 end_pos;
	private Vector3 start_pos;
	/** Time to move from a start to enc point*/
	public int movementTime=4;
	/** True if movement has started*/
	private bool movement_timer_set;
	// Use this for initialization
	void  Start (){
		// Both endpoints are set in world space, but Translate below moves in local space, so they
		// only match the path for an unrotated light.
		end_pos=transform.position+relativeMovement;
		start_pos=transform.position;
	}
	System.Collections.IEnumerator  movement_timer (){
		// One leg lasts movementTime seconds at relativeMovement per second, so each leg covers
		// relativeMovement times movementTime, not relativeMovement.
		movement_timer_set=true;
		yield return new WaitForSeconds (movementTime);
		movement_timer_set=false;
		if (forwards)
			forwards=false;
		else
			forwards=true;
	}
	// Update is called once per frame
	void  Update (){
		if(forwards){
			if(movement_timer_set==false)
				StartCoroutine(movement_timer());
			transform.Translate(relativeMovement * Time.deltaTime);
		}
		// Kept as a separate if, not an else, so the frame the coroutine flips the direction both
		// branches can run.
		if(forwards==false){
			if(movement_timer_set==false)
				StartCoroutine(movement_timer());
			transform.Translate((-relativeMovement) * Time.deltaTime);
		}
	}
}
