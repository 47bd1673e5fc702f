/*
 * Spawns the optional entrance particle and createdObject at this transform, then destroys its own
 * object, so each spawner fires once.
 */
using UnityEngine;

public class ObjectSpawner : MonoBehaviour {
	public Transform entrance_particle;
	public Transform createdObject;
	bool activated;
	
	public void CreateObject(){
		if(entrance_particle)Instantiate(entrance_particle, transform.position, transform.rotation );
		Instantiate(createdObject, transform.position, transform.rotation);
		activated = true;
		if(activated) Destroy(gameObject);
	}
}
