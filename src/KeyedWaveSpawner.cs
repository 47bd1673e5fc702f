/// <summary>
/// Runs one timed enemy wave when the Player comes within activation_dist. It runs only while the
/// player holds every key flagged by needsKeyN on CollectKeys and WaveControl.Wave equals
/// waveNumber. Update checks these gates each frame and starts the SpawnEnemies coroutine once. The
/// coroutine tells the player how many enemies to expect, waits, spawns at each assigned point in
/// turn, optionally grants a key and sets finished. Update then destroys the spawner. Player must
/// be assigned, because the key and wave lookups read components from it.
/// </summary>
[System.Serializable]
public class KeyedWaveSpawner : UnityEngine.MonoBehaviour
{
    public UnityEngine.Transform Player;

    private bool activated;

    private bool finished;

    public UnityEngine.Transform entrance_particle;

    public UnityEngine.Transform enemy_entity;

    public UnityEngine.Transform enemy_entity6;

    public int activation_dist;

    public UnityEngine.Transform spawnPoint1;

    public UnityEngine.Transform spawnPoint2;

    public UnityEngine.Transform spawnPoint3;

    public UnityEngine.Transform spawnPoint4;

    public UnityEngine.Transform spawnPoint5;

    public UnityEngine.Transform spawnPoint6;

    public int GiveKey;

    public float WaitFirstSpawn;

    public float WaitBetweenSpawns;

    /// <summary>
    /// Sent to the player unchanged; it is not counted from the spawn points that are set.
    /// </summary>
    public int EnemysInWave;

    public bool needsKey1;

    public bool needsKey2;

    public bool needsKey3;

    public bool needsKey4;

    public bool needsKey5;

    public int waveNumber;

    public KeyedWaveSpawner()
    {
        activation_dist = 5;
        WaitFirstSpawn = 20F;
        WaitBetweenSpawns = 5F;
        EnemysInWave = 1;
    }

    public virtual System.Collections.IEnumerator SpawnEnemies()
    {
        // Sent before the first wait, so the player learns the count as soon as the wave triggers.
        Player.gameObject.SendMessage("SetNumberEnemies", EnemysInWave);
        
        yield return new UnityEngine.WaitForSeconds(WaitFirstSpawn);
        
        // Unset points are skipped along with their wait. Example: with only points 1 and 3 set
        // and default timings, the key arrives 20 + 5 + 5 = 30 seconds after triggering.
        if (spawnPoint1)
        {
            if (entrance_particle)
                { UnityEngine.Object.Instantiate(entrance_particle, spawnPoint1.position, spawnPoint1.rotation); }
            UnityEngine.Object.Instantiate(enemy_entity, spawnPoint1.position, spawnPoint1.rotation);
            yield return new UnityEngine.WaitForSeconds(WaitBetweenSpawns);
        }
        if (spawnPoint2)
        {
            if (entrance_particle)
                { UnityEngine.Object.Instantiate(entrance_particle, spawnPoint2.position, spawnPoint2.rotation); }
            UnityEngine.Object.Instantiate(enemy_entity, spawnPoint2.position, spawnPoint2.rotation);
            yield return new UnityEngine.WaitForSeconds(WaitBetweenSpawns);
        }
        if (spawnPoint3)
        {
            if (entrance_particle)
                { UnityEngine.Object.Instantiate(entrance_particle, spawnPoint3.position, spawnPoint3.rotation); }
            UnityEngine.Object.Instantiate(enemy_entity, spawnPoint3.position, spawnPoint3.rotation);
            yield return new UnityEngine.WaitForSeconds(WaitBetweenSpawns);
        }
        if (spawnPoint4)
        {
            if (entrance_particle)
                { UnityEngine.Object.Instantiate(entrance_particle, spawnPoint4.position, spawnPoint4.rotation); }
            UnityEngine.Object.Instantiate(enemy_entity, spawnPoint4.position, spawnPoint4.rotation);
            yield return new UnityEngine.WaitForSeconds(WaitBetweenSpawns);
        }
        if (spawnPoint5)
        {
            if (entrance_particle)
                { UnityEngine.Object.Instantiate(entrance_particle, spawnPoint5.position, spawnPoint5.rotation); }
            UnityEngine.Object.Instantiate(enemy_entity, spawnPoint5.position, spawnPoint5.rotation);
            yield return new UnityEngine.WaitForSeconds(WaitBetweenSpawns);
        }
        if (spawnPoint6)
        {
            if (entrance_particle)
                { UnityEngine.Object.Instantiate(entrance_particle, spawnPoint6.position, spawnPoint6.rotation); }
            // The sixth point spawns enemy_entity6 instead of enemy_entity.
            UnityEngine.Object.Instantiate(enemy_entity6, spawnPoint6.position, spawnPoint6.rotation);
            yield return new UnityEngine.WaitForSeconds(WaitBetweenSpawns);
        }
        // A GiveKey of 0 means the wave grants no key.
        if (GiveKey != 0)
            { Player.gameObject.SendMessage("GainKey", GiveKey); }
        
        // Update reads this flag to destroy the spawner.
        finished = true;
    }

    public virtual void Update()
    {
        float distancee = 0;
        if (Player)
            { distancee = UnityEngine.Vector3.Distance(Player.position, transform.position); }
        CollectKeys KeyControl = ((CollectKeys)Player.GetComponent("CollectKeys"));
        // Any flagged key the player lacks ends the frame here. Example: needsKey2 set and hasKey2
        // false returns. These returns come before the finished check, so the spawner is destroyed
        // only on a frame where every gate passes.
        if ((needsKey1 && !KeyControl.hasKey1) || (needsKey2 && !KeyControl.hasKey2) || (needsKey3 && !KeyControl.hasKey3) || (needsKey4 && !KeyControl.hasKey4) || (needsKey5 && !KeyControl.hasKey5))
            { return; }
        WaveControl Wave = ((WaveControl)Player.GetComponent("WaveControl"));
        if (waveNumber != Wave.Wave)
            { return; }
        // activated keeps the coroutine from being started again on later frames.
        if ((distancee < activation_dist) && !activated)
        {
            activated = true;
            StartCoroutine(SpawnEnemies());
        }
        if (finished)
            { UnityEngine.Object.Destroy(gameObject); }
    }
}
