/// <summary>
/// Destroys its GameObject effect_length seconds after Start (0.5 by default), with Start run as a
/// coroutine so the wait needs no per-frame code.
/// </summary>
[System.Serializable]
public class DelayedDestroy : UnityEngine.MonoBehaviour
{
    public float effect_length;

    public DelayedDestroy() { effect_length = 0.5F; }

    public virtual System.Collections.IEnumerator Start()
    {
        yield return new UnityEngine.WaitForSeconds(effect_length);
        UnityEngine.Object.Destroy(gameObject);
        yield break;
    }
}
