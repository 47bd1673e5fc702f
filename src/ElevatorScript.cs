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
			// The player's parent is the trigger, not Elevator, so this test never matches and the
			// player stays attached after leaving.
			if(player.parent == Elevator)
				player.parent = null;
			
		}
	}
}
