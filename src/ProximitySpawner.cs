/// <summary>
/// Spawns one enemy, with an optional entrance effect, the first frame Player is within
/// activation_dist. It spawns at spawnPoint if that is set, otherwise at the spawner's own
/// transform, and then destroys itself.
/// </summary>
[System.Serializable]
public class ProximitySpawner : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform Player;

    private bool activated;

    public UnityEngine.Transform entrance_particle;

    public UnityEngine.Transform enemy_entity;

    public int activation_dist;

    public UnityEngine.Transform spawnPoint;

    public ProximitySpawner() { activation_dist = 5; }

    public virtual void Update()
    {
        // With no Player, the distance stays 0, which is below the default activation_dist of 5,
        // so the spawn happens on the first Update.
        float distancee = 0;
        if (Player)
            { distancee = UnityEngine.Vector3.Distance(Player.position, transform.position); }
        if ((distancee < activation_dist) && !activated)
        {
            activated = true;
            if (!(spawnPoint))
            {
                if (entrance_particle)
                    { UnityEngine.Object.Instantiate(entrance_particle, transform.position, transform.rotation); }
                UnityEngine.Object.Instantiate(enemy_entity, transform.position, transform.rotation);
            }
            else
            {
                if (entrance_particle)
                    { UnityEngine.Object.Instantiate(entrance_particle, spawnPoint.position, spawnPoint.rotation); }
                UnityEngine.Object.Instantiate(enemy_entity, spawnPoint.position, spawnPoint.rotation);
            }
        }
        // Destroyed in the same frame it spawns, so it fires only once.
        if (activated)
            { UnityEngine.Object.Destroy(gameObject); }
    }
}
