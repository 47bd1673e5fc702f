/*
 * Any Player- or Enemy-tagged collider entering this trigger gets ApplyDamage 100.
 */
using UnityEngine;

public class DeadFall : MonoBehaviour 
{
	public void OnTriggerEnter(Collider other)
	{
		
		if(other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy") )
           other.gameObject.SendMessage("ApplyDamage", 100);
	}
}
