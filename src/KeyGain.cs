/// <summary>
/// When a Player-tagged collider enters the trigger, sends GainKey with keyNo to that object and
/// destroys this pickup, so it is collected once.
/// </summary>
[System.Serializable]
public class KeyGain : UnityEngine.MonoBehaviour
{
    public int keyNo;

    public KeyGain() { keyNo = 1; }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.CompareTag("Player"))
        {
            print("Collected Key");
            other.gameObject.SendMessage("GainKey", keyNo);
            UnityEngine.Object.Destroy(gameObject);
        }
    }
}
