/*
 * Steers an enemy through a CharacterController on each physics step and shoots at its target.
 * FixedUpdate raycasts toward the target. When the target is not confirmed visible, FixedUpdate
 * calls ConsiderFlanking and CheckWaypoints, then in the same step reads the flanking,
 * flankingDir, wayPointAvailable and wayPointTarget values they set to pick sideways or forward
 * motion and a heading. Otherwise it stops and starts the Shoot coroutine, and the shooting flag
 * limits that to one shot per shot_speed seconds. With no target but a friendlytarget,
 * StayNearFriendly sets moveDirection instead. Start caches run_speed and scales accuracy_change
 * before any of this runs.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Unity adds both components if they are missing, and FixedUpdate casts the CharacterController
/// and calls audio.Stop without null checks.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(AudioSource))]

public class EnemyAI : MonoBehaviour
{
	public Transform target;
	public Transform friendlytarget;

	public bool AutoTargetPlayer = true;
	public float speed = 1.0f;
	public float rotationSpeed = 10.0f;
	public float gravity = 5.0f;
	public int activation_dist = 10;
	public float attack_dist = 2.0f;
	public float attacking;
	bool visual_confirmation;

	Vector3 moveDirection = Vector3.zero;
	public Transform Character_model;
	
	private float run_speed;
	
	public GameObject hit_particle;
	
	/// <summary>
	/// Half-width of the random offset added to the aim vector in Shoot; Start doubles it at
	/// difficulty 1 and halves it at 3, so 0.5 becomes 1.0 or 0.25.
	/// </summary>
	public float accuracy_change = 0.5f;
	
	public Transform MuzzleFlash_model;
	public float MuzzleFlash_time = 0.1f;
	
	Transform wayPointTarget;
	bool wayPointAvailable;
	
	public float shot_speed = 0.5f;
	
	bool shooting;
	public int weapon_damage_min = 10;
	public int weapon_damage_max = 20;
	
	public float gun_pushPower = 2.0f;
	
	public bool flanking;
	public float flankingDir = 1.0f;
	
	public float minimalDistance = 1.0f;
	public float maximalDistance = 2.0f;
	
	public void Start()
	{
		if(AutoTargetPlayer && target == null && GameObject.FindWithTag("Player"))
		{
			target = GameObject.FindWithTag("Player").transform;
			GameObject go = GameObject.FindGameObjectWithTag("Player");
		}
			
		// Character_model needs an Animation component, and MuzzleFlash_model needs a renderer and
		// a light, because these are used without checks; the flash starts hidden.
		Character_model.animation.wrapMode = WrapMode.Loop;
		Character_model.animation.Stop();
		run_speed = speed / 2;
		MuzzleFlash_model.renderer.enabled = false;
		MuzzleFlash_model.light.enabled = false;
		
		if(GameObject.FindWithTag("DifficultyController")){
			GameObject difficulty = GameObject.FindGameObjectWithTag("DifficultyController");
			// The Difficulty component is read by reflection: Get throws if it has no public dv,
			// and NumberEquals leaves accuracy unchanged for any dv other than 1 or 3.
			object sc = difficulty.GetComponent("Difficulty");
			
			if(RuntimeMembers.NumberEquals(RuntimeMembers.Get(sc, "dv"), 1)){
				print("Accuracy Decreased");
				accuracy_change *= 2;
			}
			if(RuntimeMembers.NumberEquals(RuntimeMembers.Get(sc, "dv"), 3)){
				accuracy_change /= 2;
				print("Accuracy Increased!");
			}
		}else{
			print("Difficulty Controller Not Found!");
		}
	}

	public void RotateTowards(Vector3 position)
	{
		Vector3 vectorToTarget = position - transform.position;
		vectorToTarget.y = 0;
		// Height is dropped so only yaw changes, and near-zero vectors are skipped before they
		// reach LookRotation.
		if(vectorToTarget.magnitude < 0.1f) return;
		// Each call turns rotationSpeed * deltaTime of the way, so from FixedUpdate with a 0.02 s
		// step that is 10 * 0.02 = 0.2 of the remaining angle.
		transform.rotation = Quaternion.Slerp(transform.rotation,
		Quaternion.LookRotation(vectorToTarget), rotationSpeed * Time.deltaTime);
		transform.eulerAngles = new Vector3(0, transform.eulerAngles.y,0);
	}
	
	public IEnumerator MuzzleFlash()
	{
		MuzzleFlash_model.renderer.enabled = true;
		MuzzleFlash_model.light.enabled = true;
		yield return new WaitForSeconds(MuzzleFlash_time);
		MuzzleFlash_model.renderer.enabled = false;
		MuzzleFlash_model.light.enabled = false;
	}
	
	public IEnumerator Shoot()
	{
		Character_model.animation.CrossFade("shoot");
		
		if(audio)
			audio.Play();
		
		RaycastHit hit;
		
		// Make aim wrong on purpose
		Vector3 rayDirection = target.position - transform.position;
		float temp = UnityEngine.Random.Range(-accuracy_change, accuracy_change);
		// One random value goes on all three axes, so the aim shifts along the (1,1,1) diagonal;
		// for example, temp 0.3 adds (0.3, 0.3, 0.3).
		rayDirection += new Vector3(temp, temp, temp);
		
		// The shooting flag is set whether or not the ray hits, so a miss waits the fire interval too.
		shooting = true;
		if(Physics.Raycast(transform.position, rayDirection, out hit, 1000))
		{
		    StartCoroutine(MuzzleFlash());
		    
		    if(hit.rigidbody){
		     
		     Vector3 pushDir = new Vector3 (-hit.normal.x,0,-hit.normal.z);
		     hit.rigidbody.velocity = pushDir * gun_pushPower;
		     
		     }
		      
		    // Check if we hit the player
		    if(hit.collider.gameObject.layer == 8 || hit.collider.gameObject.layer == 10)
		    {
		    	// The integer overload of Random.Range excludes the maximum, so the defaults give
		    	// damage from 10 to 19.
		    	int damage = UnityEngine.Random.Range(weapon_damage_min, weapon_damage_max);
		    	hit.collider.gameObject.SendMessage("ApplyDamage", damage);
		    }
		    else
		    {
		    	// Instanciate the hit particle at the position and align to the normal at the hit surface.
		   		Instantiate(hit_particle, hit.point, Quaternion.LookRotation(hit.normal));
		    }
		}
		    
		    // FixedUpdate starts no new Shoot while shooting is true, so this wait sets the fire
		    // interval.
		    yield return new WaitForSeconds(shot_speed);
		    	shooting = false;
	}
	
	public void ConsiderFlanking(Transform target)
	{
		// Consider going left or right to get to target
		
		flanking = false;
		
		Vector3 vRight = transform.TransformDirection(Vector3.right);
		// rightCheck lies one unit along local -x and leftCheck one unit along +x. A side is
		// chosen only when its point has clear lines to both the enemy and the target, and
		// flankingDir then moves the enemy toward that point.
		Vector3 rightCheck = transform.position - vRight;
		
		Vector3 vLeft = transform.TransformDirection(-Vector3.right);
		Vector3 leftCheck = transform.position - vLeft;
		
		int EnemyLayer = 1 << 2; // == 4
		int PlayerLayer = 1 << 8; // == 256
		int PlayerModelLayer = 1 << 10; // == 1024
		
		int combinedLayerIgnore = EnemyLayer | PlayerLayer | PlayerModelLayer;
		// Inverting 4 | 256 | 1024 = 1284 makes every layer except 2, 8 and 10 block the
		// linecasts.
		combinedLayerIgnore = ~combinedLayerIgnore;
		RaycastHit hit;
		
		// R
		if (!Physics.Linecast(transform.position, rightCheck, combinedLayerIgnore))
		{
			Debug.DrawLine(rightCheck, transform.position, Color.green);
			
			if(!Physics.Linecast(rightCheck, target.position, combinedLayerIgnore))
			{
				flankingDir = -3f;
				flanking = true;
				Debug.DrawLine(rightCheck, target.position, Color.green);
			}
			else{
				Debug.DrawLine(rightCheck, target.position, Color.red);
			}
		}
		
		// L
		if (!Physics.Linecast(transform.position, leftCheck, combinedLayerIgnore))
		{
			Debug.DrawLine(leftCheck, transform.position, Color.green);
			
			if(!Physics.Linecast(leftCheck, target.position, combinedLayerIgnore))
			{
				flankingDir = 3f;
				flanking = true;
				Debug.DrawLine(leftCheck, target.position, Color.green);
			}
			else{
				Debug.DrawLine(leftCheck, target.position, Color.red);
			}
		}
	}
	
	public void FixedUpdate()
	{
		float distance = 0;
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		
		if(target)
			distance = Vector3.Distance(target.position, transform.position);
		
		// Steering happens only on the ground; in the air gravity is subtracted from
		// moveDirection.y each step while the last horizontal motion carries on.
		if(controller.isGrounded) {
			if(target)
			{
				
				// Sight counts only when the first collider hit is on layer 8 or 10 and not on
				// this enemy's own layer.
				RaycastHit hit;
				Vector3 direction = target.position - transform.position;
				
				// The return value is ignored; a ray that hits nothing leaves hit.collider null, and
				// the target counts as out of sight.
				Physics.Raycast(transform.position, direction, out hit, 1000);
				
				// Player visible
				if(hit.collider && hit.collider.gameObject.layer != gameObject.layer && (hit.collider.gameObject.layer == 8 || hit.collider.gameObject.layer == 10))
				{
					visual_confirmation = true;
				    flanking = false;
					Debug.DrawLine(transform.position, hit.point, Color.green);
					
				}
				else{
					visual_confirmation = false;
					ConsiderFlanking(target);
					CheckWaypoints(target);
					Debug.DrawLine(transform.position, hit.point, Color.red);
				}
				// && binds before ||, so the enemy moves when the target is unseen or when its
				// distance lies between attack_dist and activation_dist. With limits 2 and 10, a
				// seen target at 5 makes it advance, while at 1.5 or at 12 it stops and shoots.
				if(distance < activation_dist && distance > attack_dist || !visual_confirmation){
					if(attacking == 1) attacking = 0;

					if(wayPointAvailable)
						RotateTowards(wayPointTarget.position);
					else
						RotateTowards(target.position);
					
					// Flank
					if(flanking == false)
						moveDirection = new Vector3(0, 0, speed);
					else
						moveDirection = new Vector3(flankingDir, 0 , 0);
					
						Character_model.animation["run"].speed = run_speed;
				       	Character_model.animation.CrossFade("run");
					moveDirection = transform.TransformDirection(moveDirection);
					// Stops the gunshot clip started in Shoot once the character runs on.
					audio.Stop();
					
				}else{

					RotateTowards(target.position);
					
					if(!shooting)
						StartCoroutine(Shoot());
				
					moveDirection = Vector3.zero;
				       
					Character_model.animation.CrossFade("shoot", shot_speed);

				}
				
			}
			
			// Stay around friendlyTarget
			else if(friendlytarget)
			{
				StayNearFriendly();
			}
			else{
				moveDirection = Vector3.zero;
				Character_model.animation.CrossFade("idle");
			}
		} else moveDirection.y -= gravity * Time.deltaTime;
		controller.Move(moveDirection * Time.deltaTime);
		
	}


	public void StayNearFriendly(){
		
		// Unlike ConsiderFlanking, this mask skips only layers 2 and 8, so layer 10 colliders
		// block the line to the friendly.
		float distance = Vector3.Distance(friendlytarget.position, transform.position);
		// ignore raycast on : enemy, particles
		int IgnoreParticles = 1 << 8; // == 256
		int IgnoreFriendly = 1 << 2; // == 4
		
		int combinedLayerIgnore = IgnoreParticles | IgnoreFriendly ;
		combinedLayerIgnore = ~combinedLayerIgnore;
		RaycastHit hit;
		bool CanSeeFriendlyTarget;
		
		if(!Physics.Linecast (transform.position, friendlytarget.position, combinedLayerIgnore))
		{
			CanSeeFriendlyTarget = true;
			Debug.DrawLine(transform.position, friendlytarget.position, Color.green);
			
			RotateTowards(friendlytarget.position);
			Character_model.animation.CrossFade("idle");
			moveDirection = Vector3.zero;
		}else{
			CanSeeFriendlyTarget = false;
			ConsiderFlanking(friendlytarget);
			CheckWaypoints(friendlytarget);
			Debug.DrawLine(transform.position, friendlytarget.position, Color.red);
		}
		
		if(CanSeeFriendlyTarget == false){
			if(flanking == false)
				moveDirection = new Vector3(0, 0, speed);
			else
				moveDirection = new Vector3(flankingDir, 0 , 0);
			
			if(wayPointAvailable)
				RotateTowards(wayPointTarget.position);
			else
				RotateTowards(friendlytarget.position);
		}else{
			// Stay at a minimal distance, else stop
			if(distance < minimalDistance)
			{
				// Backs off at half speed with the run clip played in reverse. With limits 1 and
				// 2, a distance of 0.5 lands here, 1.5 keeps the idle zero set above, and 3 takes
				// the advance below.
				moveDirection = new Vector3(0, 0, -speed / 2);
				Character_model.animation["run"].speed = -run_speed / 2;
		       	Character_model.animation.CrossFade("run");
			}
			
			if(distance > maximalDistance)
			{
				moveDirection = new Vector3(0, 0, speed);
				Character_model.animation["run"].speed = run_speed;
		       	Character_model.animation.CrossFade("run");
			}
		
		}
	
		// Converted to world space here; FixedUpdate then applies it with controller.Move.
		moveDirection = transform.TransformDirection(moveDirection);	
	}
	
	
	public void CheckWaypoints(Transform target){
		
		// Each WayPoint-tagged object must carry a WayPoints component. A waypoint qualifies when
		// it sees the target and then this enemy, and the last qualifying one in the returned
		// array wins.
		wayPointAvailable = false;
		
		GameObject[] go = GameObject.FindGameObjectsWithTag("WayPoint");
		foreach (var WayPoint in go)
		{
    		// Invoke CheckViewTarget on all
			WayPoints spawnScript = (WayPoints)WayPoint.GetComponent("WayPoints");
			spawnScript.CheckViewTarget(target);
			if(spawnScript.canSeeTarget){
				// if can see target -> check if target can see it
				spawnScript.CheckViewTarget(transform);
				if(spawnScript.canSeeTarget)
				{
					// set character to go towards it
					wayPointAvailable = true;
					wayPointTarget = WayPoint.transform;
				}
			}
		}
	}
}
