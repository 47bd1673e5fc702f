/// <summary>
/// Plays the attached AudioSource on every collision, when one exists.
/// </summary>
[System.Serializable]
public class CollisionSound : UnityEngine.MonoBehaviour
{
    public CollisionSound() { }

    public virtual void OnCollisionEnter()
    {
        if (audio)
            { audio.Play(); }
    }
}
