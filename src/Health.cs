using UnityEngine;
using System.Collections;
[System.Serializable]
public class Health : MonoBehaviour {
	/** Maximum health */
	public int	health_max=100;		
	/** Current health of the agent*/
	public int	health=100;
	/** Contains the player's 3d model*/
	public Transform Character_model;
	/** Contains the player's Ragdoll, used when gameObject dies */
	public Transform prefabRagdoll;
	public Transform playerPrefab;
	public Vector3 restore_pos=new Vector3 (0,1,0);
	public Vector3 restore_rotation=new Vector3 (0,0,0);
	public bool playerDead;
	private GameObject player_ent;
	private bool hurtSplash;
	private bool hurtSplash_on;
	/** Texture used when player has been hurt */	
	public Texture2D hurtSplashScreen;
	public float hurtSplash_time=0.1f;
	private bool deadSplash_on;
	/** Texture usewhen player has died */
	public Texture2D deadSplashScreen;
	public float deadSplash_time=8;
	/** Sound given off when player has died */
	public AudioClip dead_snd;
	public bool godMode;
	/** Sound given off when player has been given health */
	public AudioClip GainHealth_snd;
	public virtual void  Start (){
				player_ent=GameObject.FindGameObjectWithTag("Player");
			}
	/**
	 * Kills gameObject and spawns in Ragdoll of character
	 **/
	public virtual void KillSelf (){
		if (prefabRagdoll){
			// The ragdoll is spawned at this object's pose, then every matching bone is set to the
			// live model's pose so the body falls from where it stood.
			Transform ragdoll = (Transform)Instantiate(prefabRagdoll, transform.position, transform.rotation);
			Quaternion ragdoll_rotation = ragdoll.rotation;
			ragdoll_rotation.y=ragdoll_rotation.y-180;
			ragdoll.rotation = ragdoll_rotation;
			// Needs Character_model set whenever prefabRagdoll is set, or the copy has no source.
			CopyTransformsRecurse(Character_model,ragdoll);
		}
		if (gameObject.CompareTag("Player")){
			print("Player Dead");
			playerDead=true;
		}
		else{
			var player=GameObject.FindGameObjectWithTag("Player");
			WaveControl temp=(WaveControl)player.GetComponent("WaveControl");
			// Every non-player death lowers the player's wave count; at exactly zero the next wave
			// starts, so a count already at zero goes negative and never triggers it.
			temp.EnemysInWave-=1;
			if(temp.EnemysInWave==0){
				player.SendMessage("NextWave",1);
			}
			Destroy(gameObject);
		}
	}
	/**
	 * Recursive call to copy transform coordinates to another gameObject from parent
	 **/
	public static  void  CopyTransformsRecurse ( Transform src ,   Transform  dst ){
		dst.position=src.position;
		dst.rotation=src.rotation;
		// Walks the ragdoll's children and matches by name at each level; bones with no same-named
		// child in the source keep their spawned pose.
		foreach ( Transform child in dst){
			var curSrc=src.Find(child.name);
			if (curSrc)
				CopyTransformsRecurse(curSrc,child);
		}
	}
	/**
	 * Hurt effect, flashes screen for a short time when player is hurt
	 **/
	public virtual IEnumerator hurtSplash_timer (){
		yield return new WaitForSeconds (hurtSplash_time); 
			hurtSplash=false;
			hurtSplash_on=false;
	}
	/** Displays current health of player and hurt & dead effect screens */
	public virtual  void  OnGUI (){
		if (hurtSplash==true){
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), hurtSplashScreen);
			// OnGUI runs several times a frame, so the flag lets only one timer start per hurt
			// flash.
			if (hurtSplash_on==false){
				hurtSplash_on=true;
				StartCoroutine(hurtSplash_timer());
			}
		}
		if (playerDead==true){
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), deadSplashScreen);
			if (deadSplash_on==false){	
				audio.PlayOneShot(dead_snd);
				deadSplash_on=true;	
				// deadSplash_time is turned from a duration into an end time in real seconds,
				// since timeScale is zero and scaled timers would stall; it is never reset, so it
				// only holds a duration before the first death.
				deadSplash_time=Time.realtimeSinceStartup+deadSplash_time;
				Time.timeScale=0;
			}
			if (Time.realtimeSinceStartup>=deadSplash_time){
				Time.timeScale=1;
				deadSplash_on=false;		
				playerDead=false;
				// Stats are told to save before level 0 reloads.
				player_ent.BroadcastMessage("StatsPrepareLoad");
				Application.LoadLevel(0);
			}
		}
	}
	/**
	 * Causes the gameObject to lose health 
	 *@param damage
	 **/
	public virtual void   ApplyDamage (float damage){
		if (gameObject.CompareTag("Player")&&godMode==true)
			return ;
		// Already dead, as when a second hit comes in the same frame before the destroy.
		if (health<=0)
			return ;
		if (gameObject.CompareTag("Player")){
			if (GameObject.FindWithTag("DifficultyController")){
				var temp=GameObject.FindGameObjectWithTag("DifficultyController");
				var scr=(Difficulty)temp.GetComponent("Difficulty");
				// Only the player's damage is scaled: dv 1 halves it, dv 3 doubles it, any other
				// value leaves it unchanged.
				if(scr.dv==1){
					print("Lesser Damage applied");
					damage=damage/2;
				}
				if(scr.dv==3){
					print("Increased Damage applied");
					damage=damage*2;
				}
			}
		hurtSplash=true;
		}
		// The float is cut to int after subtracting, so 0.9 damage on 100 health leaves 99.
		health=(int)(health-damage);
		if (health<=0){
			if (gameObject.CompareTag("Enemy")){
				// Objects tagged Enemy, the ones the shooter damages, add a kill.
				player_ent.BroadcastMessage("Add_Kill");
			}
			KillSelf();
		}
	}
	/**
	 * Increases the gameObject's health
	 *@param health_gain
	 **/
	public virtual void  GainHealth ( float  health_gain  ){
		// Capped at health_max; a negative gain is not floored here.
		health=(int)(health+health_gain);
		if(health>health_max)
			health=health_max;
		if(audio&&GainHealth_snd){
			audio.clip=GainHealth_snd;
			audio.Play();
		}
	}	
	
}
