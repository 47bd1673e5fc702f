using UnityEngine;

public class SpineAim : MonoBehaviour
{
	public Transform Spine;
	public Transform target;
	public Vector3 Ajustment;
	
	public void LateUpdate()
	{
		if(target == null){
			// Fetches the target from the "EnemyAI" component only while none is set, and keeps it
			// afterwards.
			object sc = GetComponent("EnemyAI");
			if((Transform)RuntimeMembers.Get(sc, "target") != null)
				target = (Transform)RuntimeMembers.Get(sc, "target");
		}
		if (Spine && target)
			
		{
			
			Spine.LookAt(target);
			// Applied after LookAt so a fixed offset can correct how the bone is oriented relative
			// to the model.
			Spine.Rotate(Ajustment);
			
		}
	}
}
