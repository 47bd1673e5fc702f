[System.Serializable]
public class Animation_dummy : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform Character_model;

    public UnityEngine.Transform Spine1;

    public float run_speed;

    public float walk_speed;

    public Animation_dummy() { run_speed = 1.2F; walk_speed = 1.2F; }

    public virtual void Start()
    {
        // Walk, run and idle loop; jump is set to play a single time.
        Character_model.animation.wrapMode = UnityEngine.WrapMode.Loop;
        Character_model.animation["jump"].wrapMode = UnityEngine.WrapMode.Once;
        Character_model.animation["jump"].layer = 0;
        // Nothing plays until the first Update picks a clip.
        Character_model.animation.Stop();
    }

    public virtual void Update()
    {
        // Requires a CharacterController on the same object, because grounded state chooses
        // between jump and the ground clips.
        UnityEngine.CharacterController controller = ((UnityEngine.CharacterController)GetComponent(typeof(UnityEngine.CharacterController)));
        if (controller.isGrounded)
        {
            // Both tests mean an axis magnitude above 0.1. For example, Vertical 0.05 with
            // Horizontal -0.3 counts as moving.
            if (((UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxis("Vertical")) > 0.1F)) || (!(UnityEngine.Mathf.Abs(UnityEngine.Input.GetAxis("Horizontal")) <= 0.1F)))
            {
                // Holding Fire2 selects walk; otherwise any movement plays run.
                if (UnityEngine.Input.GetButton("Fire2"))
                {
                    Character_model.animation["walk"].speed = walk_speed;
                    Character_model.animation.CrossFade("walk");
                }
                else
                {
                    Character_model.animation["run"].speed = run_speed;
                    Character_model.animation.CrossFade("run");
                }
            }
            else
            {
                Character_model.animation.CrossFade("idle", 0.1F);
            }
        }
        else
        {
            // Any frame off the ground plays jump at half speed, whatever the input.
            Character_model.animation["jump"].speed = 0.5F;
            Character_model.animation.CrossFade("jump", 0.1F);
        }
    }
}
