/// <summary>
/// When a Player-tagged collider enters, sends RemoveKeys to that object and then destroys itself,
/// so it acts a single time.
/// </summary>
[System.Serializable]
public class KeyRemove : UnityEngine.MonoBehaviour
{
    public KeyRemove() { }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.gameObject.SendMessage("RemoveKeys");
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
