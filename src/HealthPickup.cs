/*
 * When the Player enters and is below health_max, it records a used pack with Add_HealthPack,
 * sends GainHealth with health_gain, and destroys the pickup or its parent.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour {

public int health_gain = 20;

void OnTriggerEnter (Collider other) {
	if(other.CompareTag("Player")) {
		Transform player_trans = GameObject.FindWithTag("Player").transform;
		Health player_ent = (Health)player_trans.GetComponent("Health");

		// A player at full health leaves the pack in place.
		if(player_ent.health >= player_ent.health_max) return;
		other.BroadcastMessage("Add_HealthPack");
		player_trans.SendMessage("GainHealth", health_gain);

		if(transform.parent) Destroy(transform.parent.gameObject);
		else Destroy(gameObject);
		}
	}

}
