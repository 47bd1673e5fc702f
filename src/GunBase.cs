/*
 * Handles how a gun model looks. Setting Firing makes the next Update start a coroutine that plays
 * the audio and shows the flash model and light for MuzzleFlash_time seconds. Start hides the
 * flash and stops any looping animation. CheckforWalls slides the gun back by wallMove when a ray
 * from the screen center hits something within one unit. Recoil_gun moves the gun by gun_recoil
 * for half of shot_speed.
 */
using UnityEngine;
using System.Collections;

public class GunBase : MonoBehaviour {

public Transform MuzzleFlash_model;
public bool Firing = false;
public float MuzzleFlash_time = 0.1f;
public int gun_type = 1;


//Type 3 Settings
public float shot_speed = 0.5f;
public bool hasScope = false;
public bool reloading = false;
public int reload_speed = 3;
public int ammo_loaded = 20;
public int ammo_clip_size = 20;
public int weapon_damage_min = 10;
public int weapon_damage_max = 20;
public float gun_pushPower = 2;
public float gun_pushPower_Scope = 10;
public AudioClip reload_snd;


// Type 1 Settings
public Vector3 gun_recoil = new Vector3(0,0,0);
public Vector3 gun_rotation = new Vector3(0,0,0);
public Vector3 gun_position = new Vector3(0,0,0);


//Type 2 Settings
public int giveKey = 0;

public bool WallObstruction = false;

public Vector3 wallMove = new Vector3(0,0,0); 
private Vector3 gun_origin, gun_to;
private float wall_time;

void Start () {
	if(MuzzleFlash_model) {
		MuzzleFlash_model.renderer.enabled = false;
		MuzzleFlash_model.light.enabled = false;
		}
	if(animation) {
		animation.wrapMode = WrapMode.Loop;
		animation.Stop();
		}
	}

IEnumerator Recoil_gun () {
	transform.Translate(gun_recoil);
	yield return new WaitForSeconds(shot_speed/2); 
	transform.Translate(-gun_recoil);
	}

IEnumerator MuzzleFlash () {
	audio.Play();
	MuzzleFlash_model.renderer.enabled = true;
	MuzzleFlash_model.light.enabled = true;
	yield return new WaitForSeconds(MuzzleFlash_time);
	MuzzleFlash_model.renderer.enabled = false;
	MuzzleFlash_model.light.enabled = false;
	}

void CheckforWalls () {
	Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width/2, Screen.height/2, 0)); 
	RaycastHit hit;

	if(Physics.Raycast(ray, out hit, 1)) {
		print("See a Wall");
		// The start and target points, and the time the move starts, are taken only on the first
		// detection.
		if(WallObstruction == false) {
			gun_origin = transform.position;
			gun_to = transform.position - wallMove;
			wall_time = Time.time;
			}
		WallObstruction = true;
		// The interpolation factor is the seconds since the first detection, and Slerp clamps it
		// at 1. So the gun reaches gun_to one second after the first hit and stays there.
		transform.position = Vector3.Slerp(gun_origin, gun_to, Time.time - wall_time);
		}
	}


void Update () {  
	if(Firing==true) {
		StartCoroutine(MuzzleFlash());
		// Cleared at once, so each setting of Firing gives exactly one flash.
		Firing = false;
		}
	}
}
