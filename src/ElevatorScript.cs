using UnityEngine;

public class ElevatorScript : MonoBehaviour {

	public Transform Elevator;

	// Use this for initialization
	public void Start () {
		// The trigger rides with the elevator from the start, so it moves with the platform.
		transform.parent = Elevator;
	}
	
	public void OnTriggerEnter (Collider other) {
		if(other.CompareTag("Player")){
			transform.parent = Elevator;
			Transform player = other.transform;
			// Parenting the player to the trigger makes them move with the elevator.
			player.parent = transform;
		}
	}
	
	public void OnTriggerExit (Collider other) {
		if(other.CompareTag("Player")){
			
			Transform player = other.transform;
			// OnTriggerEnter made the trigger the player's parent, so that is what lets go.
			if(player.parent == transform)
				player.parent = null;
			
		}
	}
}
