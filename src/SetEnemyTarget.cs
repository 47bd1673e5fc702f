/*
 * Trigger relay for an enemy's EnemyAI. A layer 8 or 10 collider on a different layer than
 * CharacterModel becomes the target if none is set, while a Player-tagged one on the same layer
 * becomes friendlytarget. ApplyDamage forwards to the Health component by reflection.
 */
using UnityEngine;

public class SetEnemyTarget : MonoBehaviour 
{

    public Transform CharacterModel;
    
    public void OnTriggerEnter (Collider other) {
    
        object sc = CharacterModel.GetComponent("EnemyAI");
        if (other.gameObject.layer == 8 || other.gameObject.layer == 10) //check to see if it's in my enemy layers
        	// enemy
            if (other.gameObject.layer != CharacterModel.gameObject.layer )
        	{
            	if((Transform)RuntimeMembers.Get(sc, "target") == null)
            		RuntimeMembers.Set(sc, "target", other.transform);
        	}else if(other.tag == "Player")
            		RuntimeMembers.Set(sc, "friendlytarget", other.transform);
        
    }
    
    public void ApplyDamage(float damage){
        object sc2 = CharacterModel.GetComponent("Health");
		RuntimeMembers.Invoke(sc2, "ApplyDamage", damage);
    }
}
