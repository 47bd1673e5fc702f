/// <summary>
/// Opens a door by playing a clip forward on Level_model when a Player- or Enemy-tagged collider
/// enters this trigger, and closes it by playing the same clip backward when one leaves. The
/// door_activated flag is shared between the two handlers, so a close happens only after an open. A
/// nonzero keyNumber makes a Player need the matching hasKeyN flag on its CollectKeys component. An
/// Enemy skips that lookup, so a keyed door opens for it only if PlayerHasKey is still true from a
/// Player's earlier entry. With noClose set, the door opens once and never closes.
/// </summary>
[System.Serializable]
public class AnimatedDoor : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform Level_model;

    private bool door_activated;

    public string AnimationName;

    public float AnimationSpeed;

    public UnityEngine.AudioClip AnimationSound;

    public int keyNumber;

    private bool PlayerHasKey;

    public bool noClose;

    public AnimatedDoor()
    {
        AnimationName = "open";
        AnimationSpeed = 0.5F;
    }

    /// <summary>
    /// Once stops the clip at its end rather than looping, so the door stays open or closed between
    /// plays.
    /// </summary>
    public virtual void Start() { Level_model.animation.wrapMode = UnityEngine.WrapMode.Once; }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy"))
        {
            if (keyNumber != 0 && other.gameObject.CompareTag("Player"))
            {
                
                // Reset on every Player entry so a key lost since the last visit no longer counts.
                PlayerHasKey = false;
                CollectKeys component = ((CollectKeys)other.gameObject.GetComponent(typeof(CollectKeys)));
                if (keyNumber == 1 && component.hasKey1)
                    { PlayerHasKey = true; }
                if (keyNumber == 2 && component.hasKey2)
                    { PlayerHasKey = true; }
                if (keyNumber == 3 && component.hasKey3)
                    { PlayerHasKey = true; }
                if (keyNumber == 4 && component.hasKey4)
                    { PlayerHasKey = true; }
                if (keyNumber == 5 && component.hasKey5)
                    { PlayerHasKey = true; }
            }
            
            // Example: keyNumber 2 with hasKey2 true passes the key test; with noClose set and
            // door_activated already true, the open is skipped.
            if ((keyNumber == 0 || PlayerHasKey) && (!noClose || !door_activated))
            {
                door_activated = true;
                Level_model.animation[AnimationName].speed = AnimationSpeed;
                // Rewinding to 0 restarts the open from the first frame, even if a close was still
                // playing.
                Level_model.animation[AnimationName].time = 0;
                Level_model.animation.Play(AnimationName);
                if (AnimationSound)
                    { audio.PlayOneShot(AnimationSound); }
            }
        }
    }

    public virtual void OnTriggerExit(UnityEngine.Collider other)
    {
        if (!noClose)
        {
            if (other.gameObject.CompareTag("Player") || other.gameObject.CompareTag("Enemy"))
            {
                if (door_activated)
                {
                    
                    door_activated = false;
                    Level_model.animation[AnimationName].speed = -AnimationSpeed;
                    // Starting at the clip's length with negative speed plays it in reverse, from
                    // the open pose back to closed.
                    Level_model.animation[AnimationName].time = Level_model.animation[AnimationName].length;
                    Level_model.animation.Play(AnimationName);
                    if (AnimationSound)
                        { audio.PlayOneShot(AnimationSound); }
                }
            }
        }
    }
}
