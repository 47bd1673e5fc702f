/*
 * When the Player touches it, adds grenadeGain grenades through the MainCamera object's
 * PlayerGrenade and removes the pickup, or its parent if it has one.
 */
using UnityEngine;

public class GrenadePickup : MonoBehaviour {

public int grenadeGain = 1;

void OnTriggerEnter (Collider other) {
	if(other.CompareTag("Player")) {
		Transform player_trans = GameObject.FindWithTag("MainCamera").transform;

		PlayerGrenade player_ent = (PlayerGrenade)player_trans.GetComponent("PlayerGrenade");
		// Full ammo leaves the pickup in place.
		if(player_ent.Grenade_ammo >= player_ent.Grenade_ammo_max) return;

		player_trans.SendMessage("GainGrenade", grenadeGain);

		if(transform.parent) Destroy(transform.parent.gameObject);
		else Destroy(gameObject);
		}
	}

}
