/*
 * Reloads scene index 0 when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class EndGame : MonoBehaviour {

	public void OnTriggerEnter (Collider other) {
		if(other.gameObject.CompareTag("Player"))
		{
			print("Completed the game");
			Application.LoadLevel(0);
		}
	}
}
