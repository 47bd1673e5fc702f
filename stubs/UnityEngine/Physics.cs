// The engine's stand-in (see README): physics of axis-aligned boxes, written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Ray
	{
		internal Vector3 origin, direction;

		internal Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point, normal;
		public Rigidbody rigidbody => collider ? collider.attachedRigidbody : null;
	}

	/// <summary>A box about its object's position; center and size are the stand-in's own.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center, size = new Vector3(1, 1, 1);
		public Rigidbody attachedRigidbody => rigidbody;

		internal Vector3 min => transform.position + center - size * 0.5f;
		internal Vector3 max => transform.position + center + size * 0.5f;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded => Physics.Solids(this).Any(c => Physics.Across(this, c, 1) && Math.Abs(min.y - c.max.y) < 0.01f);

		/// <summary>Sweeps the box along the motion; what stops it gets OnControllerColliderHit.</summary>
		public void Move(Vector3 motion)
		{
			var direction = motion.normalized;
			foreach(var hit in Physics.Sweep(this, ref motion))
				SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = hit, moveDirection = direction }, SendMessageOptions.DontRequireReceiver);
		}
	}

	public class ControllerColliderHit
	{
		public Collider collider;
		public Vector3 moveDirection;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;
		public Vector3 position => transform.position;

		/// <summary>Pushes away from the point for one step, less with distance, none past the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			var away = position - explosionPosition;
			if(away.magnitude <= explosionRadius)
				velocity += (away.magnitude > 0 ? away.normalized : new Vector3(0, 1, 0)) * (explosionForce * (1 - away.magnitude / explosionRadius) * Time.deltaTime);
		}
	}

	public static class Physics
	{
		const float skin = 0.001f;
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(), inside = new HashSet<(Collider, Collider)>();

		static IEnumerable<Collider> All => Runner.objects.SelectMany(go => go.components.OfType<Collider>()).ToList();

		/// <summary>Without a mask every layer but 2 is hit; a ray that starts inside a box does not hit it.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = ~(1 << 2))
		{
			hitInfo = default;
			var way = direction.normalized;
			float nearest = distance;
			foreach(var box in All.Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
			{
				float enter = 0, exit = float.MaxValue;
				int face = -1;
				for(int axis = 0; axis < 3; axis++)
				{
					if(Math.Abs(way[axis]) < 1e-9f)
					{
						if(origin[axis] < box.min[axis] || origin[axis] > box.max[axis])
							exit = -1;
						continue;
					}
					float near = (box.min[axis] - origin[axis]) / way[axis], far = (box.max[axis] - origin[axis]) / way[axis];
					if(near > far)
						(near, far) = (far, near);
					if(near > enter)
					{
						enter = near;
						face = axis;
					}
					exit = Math.Min(exit, far);
				}
				if(face < 0 || enter > exit || enter > nearest)
					continue;
				nearest = enter;
				var normal = Vector3.zero;
				normal[face] = -Math.Sign(way[face]);
				hitInfo = new RaycastHit { collider = box, point = origin + way * enter, normal = normal };
			}
			return hitInfo.collider;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask = ~(1 << 2))
			=> Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
			=> Raycast(start, end - start, out _, (end - start).magnitude, layerMask);

		public static Collider[] OverlapSphere(Vector3 position, float radius) => All.Where(c =>
		{
			var nearest = new Vector3(Math.Clamp(position.x, c.min.x, c.max.x), Math.Clamp(position.y, c.min.y, c.max.y), Math.Clamp(position.z, c.min.z, c.max.z));
			return Vector3.Distance(nearest, position) <= radius;
		}).ToArray();

		public static void IgnoreCollision(Collider collider1, Collider collider2) => ignored.Add((collider1, collider2));

		internal static void Reset()
		{
			ignored.Clear();
			touching.Clear();
			inside.Clear();
		}

		/// <summary>The non-trigger boxes that stop a mover: not its own or its children's, nor ignored.</summary>
		internal static List<Collider> Solids(Collider mover) => All.Where(c => !c.isTrigger && !ignored.Contains((c, mover)) && !ignored.Contains((mover, c))
			&& !new[] { c.transform }.Concat(Ancestors(c.transform)).Contains(mover.transform)).ToList();

		static IEnumerable<Transform> Ancestors(Transform t)
		{
			for(t = t.parent; t; t = t.parent)
				yield return t;
		}

		/// <summary>Whether the two boxes overlap on every axis but the one given (-1: on every axis).</summary>
		internal static bool Across(Collider a, Collider b, int axis) => Enumerable.Range(0, 3)
			.All(i => i == axis || a.min[i] < b.max[i] - skin && a.max[i] > b.min[i] + skin);

		/// <summary>Moves the box along each axis in turn, up to the first solid box in its way; returns
		/// the boxes that stopped it and leaves in motion how far it went.</summary>
		internal static List<Collider> Sweep(Collider mover, ref Vector3 motion)
		{
			var stoppers = new List<Collider>();
			var solids = Solids(mover);
			for(int axis = 0; axis < 3; axis++)
			{
				float d = motion[axis];
				Collider stopper = null;
				foreach(var c in solids.Where(c => d != 0 && Across(mover, c, axis)))
					if(d > 0 && mover.max[axis] <= c.min[axis] + skin && mover.max[axis] + d > c.min[axis])
						(d, stopper) = (c.min[axis] - mover.max[axis], c);
					else if(d < 0 && mover.min[axis] >= c.max[axis] - skin && mover.min[axis] + d < c.max[axis])
						(d, stopper) = (c.max[axis] - mover.min[axis], c);
				var p = mover.transform.position;
				p[axis] += d;
				mover.transform.position = p;
				motion[axis] = d;
				if(stopper)
					stoppers.Add(stopper);
			}
			return stoppers;
		}

		/// <summary>Moves the rigidbodies under gravity, each stopping at what it hits, then tells of
		/// new contacts and of triggers entered and left.</summary>
		internal static void Step()
		{
			var contacts = new HashSet<(Collider, Collider)>();
			foreach(var body in Runner.objects.Select(go => go.GetComponent(typeof(Rigidbody))).OfType<Rigidbody>().Where(b => !b.isKinematic).ToList())
			{
				body.velocity.y -= 9.81f * Time.deltaTime;
				var motion = body.velocity * Time.deltaTime;
				if(!body.collider)
				{
					body.transform.position += motion;
					continue;
				}
				foreach(var c in Sweep(body.collider, ref motion))
				{
					contacts.Add((body.collider, c));
					body.velocity = Vector3.zero;
				}
			}
			foreach(var (a, b) in contacts.Except(touching))
			{
				a.SendMessage("OnCollisionEnter", null, SendMessageOptions.DontRequireReceiver);
				b.SendMessage("OnCollisionEnter", null, SendMessageOptions.DontRequireReceiver);
			}
			touching = contacts;

			var all = All;
			var overlaps = new HashSet<(Collider, Collider)>(
				from trigger in all where trigger.isTrigger
				from mover in all where mover != trigger && (mover is CharacterController || mover.rigidbody) && Across(trigger, mover, -1)
				select (trigger, mover));
			foreach(var (trigger, mover) in overlaps.Except(inside))
				Tell(trigger, mover, "OnTriggerEnter");
			foreach(var (trigger, mover) in inside.Except(overlaps).Where(p => p.Item1 && p.Item2))
				Tell(trigger, mover, "OnTriggerExit");
			inside = overlaps;
		}

		static void Tell(Collider a, Collider b, string message)
		{
			a.SendMessage(message, b, SendMessageOptions.DontRequireReceiver);
			b.SendMessage(message, a, SendMessageOptions.DontRequireReceiver);
		}
	}
}
