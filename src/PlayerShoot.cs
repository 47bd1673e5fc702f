using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerShoot : MonoBehaviour {
	/** Prefab of impact particles used when player's bullets hit something*/
	public GameObject hit_particle;
	private GameObject gun_object;
	private bool shooting;
	public bool reloading;
	/** Sound made when gun is reloading*/
	public AudioClip reload_snd;
	public Transform PlayersHand;
	/**True when mouse cursor is not centered in screen turned to centre the screen when clicked otherwise shoot*/
	public bool showMouse;	
	/**Used for zoom texture*/													
	public int scopeView=10;	
	/**Used for zoom texture*/
	public int standardView=60;		
	/**Used for zoom texture*/
	public int scopeSpeed=10;		
	/**True if zoom is on*/
	public bool scopeOn;			
	/** Zoom effect texture*/
	public Texture Zoom_bmp;
	/** Spread of bullets while zoom is on*/
	public float gun_pushPower_Scope=10;
	public Camera GunCamera;	
	System.Collections.IEnumerator  Shoot_wait (){
		PlayerChangeGuns GunDetail = (PlayerChangeGuns)GetComponent(typeof(PlayerChangeGuns));
		gun_object=GunDetail.PlayersGun;
		dynamic GunScript = null;
		if(gun_object)
			GunScript = gun_object.GetComponent("GunBase");
		// Fire rate is read from the gun when the shot starts; swapping guns mid-wait does not
		// change it.
		yield return new WaitForSeconds (GunScript.shot_speed);
		shooting=false;
	}
	/**
	 * Reloads the player's current gun.
	 **/
	System.Collections.IEnumerator  Reload_wait (){
		PlayerChangeGuns GunDetail = (PlayerChangeGuns)GetComponent(typeof(PlayerChangeGuns));
		gun_object=GunDetail.PlayersGun;
		dynamic GunScript = null;
		if(gun_object)
			GunScript = gun_object.GetComponent("GunBase");
		if(audio&&reload_snd)
			audio.PlayOneShot(reload_snd);
		yield return new WaitForSeconds (GunScript.reload_speed);
		reloading=false;
		// The magazine is filled only after the wait, so a gun swapped during a reload gets ammo
		// it never reloaded.
		GunScript.ammo_loaded=GunScript.ammo_clip_size;
	}
	/**
	 * Zoom in
	 **/ 
	public virtual void  start_scope (){
		// Field of view moves scopeSpeed degrees per second toward scopeView and snaps there; the
		// gun camera copies it so the held gun zooms too.
		if(camera.fieldOfView>scopeView)
			camera.fieldOfView-=scopeSpeed*Time.deltaTime;	//Speed of zoom can be adjusted
		else
			camera.fieldOfView=scopeView;
		GunCamera.fieldOfView=camera.fieldOfView;
		scopeOn=true;
	}
	/**
	 * Zoom out
	 **/ 
	public virtual void  stop_scope (){
		if(camera.fieldOfView<standardView)
			camera.fieldOfView+=scopeSpeed*Time.deltaTime;
		else
			camera.fieldOfView=standardView;
		GunCamera.fieldOfView=camera.fieldOfView;
		scopeOn=false;
	}
	/**
	 * Displays zoom texture
	 **/
	public virtual  void  OnGUI (){
		if(Zoom_bmp&&scopeOn)
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Zoom_bmp);
	}
	public virtual void  ToggleMouse (){
		if (showMouse == true)
			showMouse = false;
		else
			showMouse = true;
	}
	// Update is called once per frame
	public virtual void  Update (){
		//Takes mouse off screen if it is not centred
		if (showMouse == false) {
			Screen.showCursor = false;
			// Cursor lock and all firing input run only while showMouse is false.
			Screen.lockCursor = true;	
			var GunDetail = (PlayerChangeGuns)GetComponent(typeof(PlayerChangeGuns));
			gun_object=GunDetail.PlayersGun;
			dynamic GunScript = null;
			if(gun_object){
				GunScript = gun_object.GetComponent("GunBase");
				// A gun without a scope zooms out, so no zoom is left from the previous gun.
				if (GunScript.hasScope==true){				//Checking whether the gun the player is holding has a zoom function
					if (Input.GetButton("Fire2") && reloading==false)
						start_scope();
					else
						stop_scope();
				}
				else
					stop_scope();
				if (Input.GetButton("Reload")==true && reloading==false){	//Reloads the gun
					reloading=true;
					StartCoroutine(Reload_wait());
				}
			}
			if (Input.GetButton("Fire1") && shooting==false && reloading==false && gun_object){
				// An empty magazine starts a reload in place of firing.
				if(GunScript.ammo_loaded==0){								//If no ammo has been loaded
					if(reloading==false){
						reloading=true;
						StartCoroutine(Reload_wait());
					}
				}
				else{
				//mask out no_shoot bit
				var layerMask =  1 << 8;
				var no_shoot_layerMask = 1 << 2;
				var combined_layerMask = (layerMask | no_shoot_layerMask);				//Creates a layermask for the areas a shot will hit
				// The shot ray ignores layers 8 and 2.
				combined_layerMask = ~combined_layerMask;
				if (gun_object)	
					gun_object.SendMessage("MuzzleFlash");
				// shooting is set before the wait starts so the next frame cannot fire again.
				shooting=true;
				StartCoroutine(Shoot_wait());
				if (gun_object)
					GunScript.ammo_loaded-=1;	
				var ray = Camera.main.ScreenPointToRay(new Vector3((Screen.width/2),(Screen.height/2),0));
				RaycastHit hit;
				dynamic damage;
				//31/03/07, 'const 1000' for the magnitude
				if( Physics.Raycast( ray, out hit, 1000, combined_layerMask) ){
					if (gun_object)
					gun_object.SendMessage("Recoil_gun");			//Calls the muzzleflash and recoil effects of the gun connected to this player
					if(hit.rigidbody)								//If the shot has hit a rigidbody
						if (scopeOn)								//Adds bullet spread, less spread if player is zoomed in
							hit.rigidbody.velocity =new Vector3(-hit.normal.x,0,-hit.normal.z)*GunScript.gun_pushPower_Scope;
						else
							hit.rigidbody.velocity =new Vector3(-hit.normal.x,0,-hit.normal.z)*GunScript.gun_pushPower;
					if(hit.collider.gameObject.tag=="Enemy"){			//If the shot has hit an enemy
						// If the weapon damage fields are ints, Random.Range leaves out the max.
						damage=Random.Range(GunScript.weapon_damage_min,GunScript.weapon_damage_max);	//Applies a randomised value of damage to the enemy
						if(scopeOn)												//Extra armour penetration if player is zoomed in
							damage*=2;
						hit.collider.gameObject.SendMessage("ApplyDamage",damage);
					}
					if(hit.collider.gameObject.tag=="Head"){			//Same as above, except it is recognised as a Head Shot
						BroadcastMessage("Add_HeadShot");
						damage=Random.Range(GunScript.weapon_damage_min,GunScript.weapon_damage_max);
						// Head hits do double damage, and double again when scoped, so 10 base
						// becomes 40; damage goes to the root object, which holds Health.
						damage*=2;
						if(scopeOn)
							damage*=2;
						hit.collider.transform.root.SendMessage("ApplyDamage",damage);
					}
					Instantiate(hit_particle,hit.point,Quaternion.LookRotation(hit.normal));
				}
				}
				
				
			}
		} 
		else {
			Screen.showCursor = true;
			Screen.lockCursor = false;
		}
	}
}
