/// <summary>
/// When this CharacterController hits a non-kinematic rigidbody, sets the body's velocity to the
/// horizontal part of the move direction times pushPower.
/// </summary>
[System.Serializable]
public class RigidbodyPusher : UnityEngine.MonoBehaviour
{
    public float pushPower;

    public RigidbodyPusher() { pushPower = 2F; }

    public virtual void OnControllerColliderHit(UnityEngine.ControllerColliderHit hit)
    {
        UnityEngine.Rigidbody body = ((UnityEngine.Rigidbody)System.Convert.ChangeType(hit.collider.attachedRigidbody, typeof(UnityEngine.Rigidbody)));
        if (!(UnityEngine.Object.ReferenceEquals(body, null)) && !body.isKinematic)
        {
            // Hits from a mostly downward move are ignored, such as moveDirection.y of -1 when
            // landing on the body.
            if (hit.moveDirection.y >= -0.3F)
            {
                // The vertical part is dropped so the push stays horizontal. Example: move (1,
                // 0.2, 0) with pushPower 2 gives velocity (2, 0, 0).
                UnityEngine.Vector3 pushDir = new UnityEngine.Vector3(hit.moveDirection.x, 0, hit.moveDirection.z);
                // The body's velocity is replaced, not added to.
                body.velocity = pushDir * pushPower;
            }
        }
    }
}
