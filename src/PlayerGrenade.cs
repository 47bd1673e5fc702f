/*
 * Charges and throws grenades. Holding Grenade raises speed each frame. Releasing it launches
 * projectile forward at that speed, spends one grenade and blocks charging for shot_speed seconds.
 * GainGrenade adds grenades up to Grenade_ammo_max and plays GainGrenade_snd.
 */
using UnityEngine;
using System.Collections;

public class PlayerGrenade : MonoBehaviour {

public int Grenade_ammo = 10;
public int Grenade_ammo_max = 10;

public int shot_speed = 2;
private bool shooting = false;

public Rigidbody projectile;
public float speed=5;
public float speed_min = 5;
public float speed_max = 20;

public bool preparing_throw = false;
public float speed_gain = 0.3f;

public AudioClip GainGrenade_snd;

IEnumerator Shoot_wait () {
	yield return new WaitForSeconds(shot_speed);
	shooting = false;
	}

void GainGrenade (float grendadeGain) {
	Grenade_ammo = (int)(Grenade_ammo + grendadeGain);
	if(Grenade_ammo > Grenade_ammo_max) Grenade_ammo = Grenade_ammo_max;
	if(audio && GainGrenade_snd) {
		audio.clip = GainGrenade_snd;
		audio.Play();
		}
	}

void Update () { 
	if(Input.GetButton("Grenade") && !shooting && Grenade_ammo > 0) {
		// The gain is per frame. From 5 with 0.3, speed reaches about 20 after 50 frames and can
		// end one step past speed_max.
		if(!(speed >= speed_max)) speed += speed_gain;
		preparing_throw = true;
		}

	if(preparing_throw == true) {
		if(Input.GetButtonUp("Grenade")) {
			print("Grenade Thrown");
			Rigidbody instantiatedProjectile = (Rigidbody)Instantiate(projectile, transform.position, transform.rotation);
			instantiatedProjectile.velocity = transform.TransformDirection(new Vector3(0,0,speed));
			// Stops the new grenade from colliding with the thrower's root collider.
			Physics.IgnoreCollision(instantiatedProjectile.collider, transform.root.collider);
			Grenade_ammo -= 1;
			shooting = true;
			preparing_throw = false;
			speed = speed_min;
			StartCoroutine(Shoot_wait());
			}

		}	
	
	}
}
