/*
 * Plays its sound on any collision. After grenade_delay seconds it replaces itself with the
 * explosion prefab at the same pose.
 */
using UnityEngine;
using System.Collections;

public class Grenade : MonoBehaviour {

public GameObject explosion;
public float grenade_delay = 3;

void OnCollisionEnter () {
	if(audio) audio.Play();
	}

IEnumerator Start () {
	yield return new WaitForSeconds(grenade_delay);
	GameObject instantiatedExplosion = (GameObject)Instantiate(explosion, transform.position, transform.rotation);
	Destroy(gameObject);
	}
}
