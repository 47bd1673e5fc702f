/// <summary>
/// After Ragdoll_time seconds (10 by default), spawns the optional exit_particle at this position
/// and destroys the object. Until then, each collision plays the attached AudioSource if one
/// exists.
/// </summary>
[System.Serializable]
public class RagdollCleanup : UnityEngine.MonoBehaviour
{
    public float Ragdoll_time;

    public UnityEngine.Transform exit_particle;

    public RagdollCleanup() { Ragdoll_time = 10F; }

    public virtual System.Collections.IEnumerator Start()
    {
        yield return new UnityEngine.WaitForSeconds(Ragdoll_time);
        if (exit_particle)
            { UnityEngine.Object.Instantiate(exit_particle, transform.position, transform.rotation); }
        UnityEngine.Object.Destroy(gameObject);
        yield break;
    }

    public virtual void OnCollisionEnter()
    {
        if (audio)
            { audio.Play(); }
    }
}
