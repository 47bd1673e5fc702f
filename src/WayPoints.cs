/*
 * Reports through canSeeTarget whether a linecast from this point to a given transform is
 * unobstructed; callers read the flag right after each call.
 */
using UnityEngine;

public class WayPoints : MonoBehaviour 
{
	public bool canSeeTarget;
	
	public void CheckViewTarget(Transform target)
	{
		canSeeTarget = false;
		// ignore raycast on : enemy, particles
		int IgnoreParticles = 1 << 2; // == 4
		int IgnoreEnemy = 1 << 8; // == 256
		int IgnorePlayerModel = 1 << 10; // == 1024
		
		// Layers 2, 8 and 10 are skipped (mask ~1284), so only other layers block the view.
		int combinedLayerIgnore = IgnoreParticles | IgnoreEnemy | IgnorePlayerModel;
		combinedLayerIgnore = ~combinedLayerIgnore;
		
		if(!Physics.Linecast (transform.position, target.position, combinedLayerIgnore))
		{
			Debug.DrawLine(target.position, transform.position, Color.blue);
			canSeeTarget = true;
		}
	}
	
	public void OnDrawGizmos() {
		Gizmos.DrawIcon (transform.position, "WayPoint2.psd" );

	}
}
