/*
 * A hitscan rifle with a scope. Holding Fire2 narrows the camera field of view toward scopeView
 * and draws Zoom_bmp; releasing it widens the view back to standardView. Fire1 casts a 1000-unit
 * forward ray. A hit spends a round, starts the cooldown and recoil, pushes rigidbodies, damages
 * Enemy objects and spawns hit_particle. An empty clip starts a reload instead.
 */
using UnityEngine;
using System.Collections;

public class SniperRifle : MonoBehaviour {

public GameObject hit_particle;
public GameObject gun_object;
private float gun_object_z;
public float gun_recoil = 0.2f;
public float shot_speed = 0.5f;
private bool shooting = false;
public bool reloading = false;
public int reload_speed = 3;
public int ammo_loaded = 20;
public int ammo_clip_size = 20;
public int weapon_damage_min = 10;
public int weapon_damage_max = 20;
public float gun_pushPower = 2;

public int scopeView = 10;
public int standardView = 60;
public int scopeSpeed = 10;
public bool hasScope = true;
private bool scopeOn = false;
public Texture Zoom_bmp;

public float gun_pushPower_Scope = 10;

IEnumerator Shoot_wait () {
	if(audio) audio.Play();
	yield return new WaitForSeconds(shot_speed);
	shooting = false;
	}

IEnumerator Recoil_gun () {
	print ("Recoiled");
	gun_object.transform.Translate(0,0,gun_recoil);
	yield return new WaitForSeconds(shot_speed/2); 
	gun_object.transform.Translate(0,0,-gun_recoil);
	}

IEnumerator Reload_wait () {
	yield return new WaitForSeconds(reload_speed);
	reloading = false;
	ammo_loaded = ammo_clip_size;
	}

void start_scope () {
	// scopeSpeed is in degrees per second. At 10, going from 60 to 10 takes 5 seconds, but scopeOn
	// becomes true on the first frame.
	if(camera.fieldOfView > scopeView)
	camera.fieldOfView -= scopeSpeed * Time.deltaTime;
	else 
	camera.fieldOfView = scopeView;
	scopeOn = true;
	}

void stop_scope () {
	if(camera.fieldOfView < standardView)
	camera.fieldOfView += scopeSpeed * Time.deltaTime;
	else 
	camera.fieldOfView = standardView;
	scopeOn = false;
	}

void OnGUI () {
	if(Zoom_bmp && scopeOn) GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), Zoom_bmp, ScaleMode.StretchToFill);
	}

void Update () {  

	if(hasScope == true) {
		if(Input.GetButton("Fire2") && !reloading) { 
		start_scope();
		} 
	else {
		stop_scope ();
		}
	}
	
	if(Input.GetButton("Fire1") && !shooting) {
		if(ammo_loaded == 0) {
			if(!reloading) {
				print ("Reloading");
				reloading = true;
				StartCoroutine(Reload_wait());
				} 
			}
		else {
			RaycastHit hit; 
			// A miss spends no round and starts no cooldown, so firing at nothing has no effect.
			if(Physics.Raycast(transform.position, transform.forward, out hit, 1000)) { 
				shooting = true;
				ammo_loaded -= 1;
				StartCoroutine(Shoot_wait());
		
				if(gun_object) StartCoroutine(Recoil_gun ());


				if(hit.rigidbody) {
					// The push follows the reversed surface normal, flattened to the horizontal
					// plane, so it drives the body into the surface.
					Vector3 bulletDir = new Vector3(-hit.normal.x, 0, -hit.normal.z);
					if(scopeOn==true) hit.rigidbody.velocity = bulletDir * gun_pushPower_Scope;
					else if(scopeOn==false) hit.rigidbody.velocity = bulletDir * gun_pushPower;
					}

				if((hit.collider.gameObject.tag=="Enemy")) {
					// Integer Random.Range excludes the max. So 10 and 20 give 10 to 19, doubled
					// to 20 to 38 when scoped.
					int damage = Random.Range(weapon_damage_min, weapon_damage_max);
					if(scopeOn==true) damage = damage * 2;
					hit.collider.gameObject.SendMessage("ApplyDamage", damage);
					}
				Instantiate(hit_particle, hit.point, Quaternion.LookRotation(hit.normal));
				} 
			}

		}
	}
}
