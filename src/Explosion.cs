/*
 * Damages and pushes everything within explosionRadius once, when the explosion starts, and
 * removes the object after explosionTime seconds. Rigidbodies get damage and force that fall off
 * with distance. Colliders also get the full explosionDamage, and each collider tagged Enemy sends
 * Add_Grenade to the Player object.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {

public float explosionTime = 1f;
public float explosionRadius = 5f;
public float explosionPower = 2000f;
public float explosionDamage = 50f;

IEnumerator Start () {
	Destroy(gameObject, explosionTime);

	GameObject player_ent = GameObject.FindGameObjectWithTag("Player");

	Vector3 explosionPosition = transform.position;
	Collider[] colliders = Physics.OverlapSphere(transform.position, explosionRadius);

	foreach(Collider hit in colliders) {
		if(hit.rigidbody) {
			float distance = Vector3.Distance(hit.rigidbody.position, explosionPosition);
			// Falloff example: with radius 5, a distance of 2 gives 1 - 0.4 = 0.6, so 30 damage
			// out of 50. At or beyond the radius it is 0.
			float hitPoints = 1 - Mathf.Clamp01(distance / explosionRadius);
			
			hitPoints *= explosionDamage;
			hit.rigidbody.SendMessageUpwards("ApplyDamage", hitPoints, SendMessageOptions.DontRequireReceiver);
			hit.rigidbody.AddExplosionForce(explosionPower, explosionPosition, explosionRadius);
			}

		if(hit.collider) {
			hit.collider.SendMessage("ApplyDamage", explosionDamage, SendMessageOptions.DontRequireReceiver);
			if(hit.transform.gameObject.CompareTag("Enemy")) player_ent.BroadcastMessage("Add_Grenade");
			}
		}

	if(particleEmitter) {
		particleEmitter.emit = true;
		yield return new WaitForSeconds(0.5f);
		particleEmitter.emit = false;
		}

	}//start
}
