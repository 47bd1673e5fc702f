// The engine's stand-in (see README): physics, written from what src/ calls. Its rules come with
// the next step; until then nothing is hit and nothing moves.
namespace UnityEngine
{
	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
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

	public class Collider : Component
	{
		public bool isTrigger;
		public Rigidbody attachedRigidbody => rigidbody;
	}

	public class CharacterController : Collider
	{
		public bool isGrounded => false;
		public void Move(Vector3 motion) => transform.position += motion;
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
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius) { }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask = ~(1 << 2))
		{
			hitInfo = default;
			return false;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask = ~(1 << 2))
			=> Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask);

		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) => false;
		public static Collider[] OverlapSphere(Vector3 position, float radius) => new Collider[0];
		public static void IgnoreCollision(Collider collider1, Collider collider2) { }
		internal static void Step() { }
		internal static void Reset() { }
	}
}
