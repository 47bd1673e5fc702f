using UnityEngine;
[System.Serializable]
public class PlayerChangeGuns : MonoBehaviour {
	/** Prefab of Gun1 - attaches to player's hand*/
	public GameObject Gun1;
	/** Prefab of Gun1's RigidBody - used to drop gun from player's hand*/
	public GameObject Gun1_Rigid;
	/** Prefab of Gun2 - attaches to player's hand*/
	public GameObject Gun2;
	/** Prefab of Gun2's RigidBody - used to drop gun from player's hand*/
	public GameObject Gun2_Rigid;
	/** Location of where the gun attaches to player*/
	public Transform PlayersHand;
	/** Game/GameObject which contains player's gun*/
	public GameObject PlayersGun; 
	/** Used to store the number of the gun currently equiped by player*/
	public object GunEquiped;
	/** Distance of player's can pick up a gun from*/
	public float PickUp_Dist=5;
	// Use this for initialization
	void  Start (){
		ChangeGun (1);				//initially player is in possession of gun1
	}
	/**
	 * Changes player's gun
	 *@param gun
	 **/
	public virtual void ChangeGun ( float  gun  ){
		// GunEquiped is an object, so it is compared boxed; before the first ChangeGun it is null,
		// which is not 0, so that branch runs on a null PlayersGun.
		if (!object.Equals(GunEquiped, 0)) {							//If the player holds a gun, it is destroyed and, if active, a rigidbody is spawned to be dropped
			if (object.Equals(GunEquiped, 1))						
				Instantiate(Gun1_Rigid, PlayersGun.transform.position, PlayersGun.transform.rotation);
			if (object.Equals(GunEquiped, 2))
				Instantiate(Gun2_Rigid, PlayersGun.transform.position, PlayersGun.transform.rotation);
			Destroy(PlayersGun);
		}
		// The float gun is compared to whole numbers, so values other than 1 or 2 drop the held
		// gun and equip nothing.
		if (gun == 1) {	
			GunEquiped = 1;								//Gun no. is stored in GunEquiped
			var gun1 = (GameObject)Instantiate(Gun1, PlayersHand.position, PlayersHand.rotation);
			gun1.transform.parent = PlayersHand;
			PlayersGun = gun1;
			dynamic temp = PlayersGun.GetComponent("GunBase");
			// Rotate runs before Translate, so the offset is applied along the rotated axes.
			gun1.transform.Rotate(temp.gun_rotation);	//cosmetic stable location for  gun
			gun1.transform.Translate(temp.gun_position);
		}
		if (gun == 2) {									
			GunEquiped = 2;
			var gun2 = (GameObject)Instantiate(Gun2, PlayersHand.position, PlayersHand.rotation);
			gun2.transform.parent = PlayersHand;
			PlayersGun = gun2;
			dynamic temp = PlayersGun.GetComponent("GunBase");
			gun2.transform.Rotate(temp.gun_rotation);
			gun2.transform.Translate(temp.gun_position);
		}
	}
	/** Raycasts and picks up nearby new weapon or key*/
	public virtual void  Update (){
		if (Input.GetButtonDown("Activate")) {										//Default 'E'
			var layerMask= 1<<8;
			// Everything except layer 8 is hit by the pickup ray.
			layerMask = ~layerMask;
			var ray = Camera.main.ScreenPointToRay(new Vector3((Screen.width/2),(Screen.height/2),0));
			RaycastHit hit;
			if( Physics.Raycast( ray, out hit, PickUp_Dist, layerMask ) ){				//Raycast
			if(hit.collider.tag=="Gun"){											//If there is a gun
				dynamic temp = hit.collider.GetComponent("GunBase");
				ChangeGun(temp.gun_type);											//Change gun
				var playerEnt = GameObject.FindGameObjectWithTag("Player");
				// The key is sent before the pickup is destroyed, while temp still points at a
				// live component.
				if(temp.giveKey>0)													//If the gun gives a key, inform the player of this
					playerEnt.SendMessage("GainKey",temp.giveKey);					
				Destroy(hit.collider.transform.gameObject);							//Destroy gameObject
			}
		}
		} 
	}
}
