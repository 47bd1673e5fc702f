using UnityEngine;
using System.Collections;
using System.Collections.Generic;
[System.Serializable]
public class WaveControl : MonoBehaviour{
	/** Integer to store which wave the player is currently in*/
	public int Wave;
	/** Pause length between waves*/
	public float waveWait=2;
	/** Duration before first wave*/
	public float TimeBeforeWave1=5;
	/** Number of enemies which still must be destroyed to get onto the next wave*/
	public int EnemysInWave;
	/** True if the wave is between rounds*/
	public bool callNewWave;
	/** Allows a GUI to be used for the wave counter HUD*/
	public GUISkin mySkin;
	public int WaveHUD_width=50;
	public int WaveHUD_height=20;
	public string Wave_str="WAVE: ";
	// Use this for initialization
	System.Collections.IEnumerator  Start (){
		if(Wave==0){
			yield return new WaitForSeconds (TimeBeforeWave1);
			Wave=1;
			print("First Wave Ready");
		}
	}
	/**
	 * Goes to the next wave
	 *@param add  Integer to add to the wave number
	 **/
	System.Collections.IEnumerator  NextWave ( int add ){
		// The commander is told the upcoming wave number before the pause; the HUD shows Wave+1
		// for as long as callNewWave is true.
		this.SendMessage("CommanderMessageSend",Wave+1);
		callNewWave=true;
		yield return new WaitForSeconds (waveWait);
		// Wave rises only after waveWait, so the HUD label stays correct during the pause.
		Wave+=add;
		callNewWave=false;
		var camera_ent=GameObject.FindGameObjectWithTag("MainCamera");
		camera_ent.SendMessage("FadeInMusic");	
	}
	/**
	 * Sets the number of enemies for the current wave
	 *@param temp
	 **/
	public virtual void  SetNumberEnemies ( int  temp  ){
		EnemysInWave=temp;
	}
	/**
	 * Displays the upcoming wave number between waves
	 **/
	public virtual  void  OnGUI (){
		var change = true;
		if (callNewWave==change){
			GUI.skin=mySkin;
			var temp = Wave+1;
			GUI.Label (new Rect (Screen.width/2-WaveHUD_width/2, (Screen.height/2)-WaveHUD_height/2-50, WaveHUD_width, WaveHUD_height), Wave_str+temp);
		}
	}
}
