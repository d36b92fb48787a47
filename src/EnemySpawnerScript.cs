/*
 * Spawns one enemy prefab, chosen by its name, on a random timer, and on stage 2 also in timed
 * bursts. Once SpawnCountdown runs out, Update starts SpawnEnemy, which sets Spawning, waits a
 * random delay and switches Spawn to "SpawnNow". Update's switch then places the enemy and clears
 * Spawning, so the next frame starts a new cycle. SpecialSpawn blocks a new burst until the
 * cooldown ends, and an Ultimate contact removes the spawner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnerScript : MonoBehaviour
{
    public GameObject Enemy;
    GameObject BufferExist;
    public string Spawn = "Wait";
    public bool Spawning;
    public bool SpecialSpawn;
    public string Enemyname;
    public int StageNumber;
    public int SpecialSpawnNumber;
    public int SpecialSpawnDelay;
    public int SpecialSpawnWait;
    int SpecialSpawnTime;
    public int SpecialSpawnCooldown;
    public float SpawnCountdown;
    public float SpecialSpawnCountdown;
    float SpawnDelay;
    // For regular enemies have Max and Min spawn values, For Special enemies spawn range is fixed like digging soldier and flying soldier
    public float MinSpawnDelay;
    public float MaxSpawnDelay;
    public float NoSpawnAreaMax;
    public float NoSpawnAreaMin;
    public float SpawnAreaMax;
    public float SpawnAreaMin;
    public bool BufferOnField;

    void Start()
    {
        // Update matches against this copied name. A prefab with any other name spawns nothing and
        // leaves Spawning set, which halts the regular cycle.
        Enemyname = Enemy.name;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Instantiated copies carry the "(Clone)" suffix, so this matches a spawned Ultimate;
        // destroying the spawner ends all its spawning.
        if (collision.gameObject.name == "Ultimate(Clone)")
        {
            Destroy(gameObject);
        }
    }

    IEnumerator SpawnEnemy()
    {
        Spawning = true;
        Spawn = "Wait";
        // With 2 and 5, the next enemy appears 2 to 5 s after the previous one. SpawnCountdown
        // only delays the first cycle, as nothing resets it.
        SpawnDelay = Random.Range(MinSpawnDelay, MaxSpawnDelay);
        yield return new WaitForSeconds(SpawnDelay);
        Spawn = "SpawnNow";

    }

    IEnumerator SpecialSpawnEnemy()
    {
        SpecialSpawn = true;
        InvokeRepeating("SpecialSpawnFunction", SpecialSpawnWait, SpecialSpawnDelay);
        // This is the burst length. For example, a wait of 2, a delay of 1 and a number of 3 give
        // 5 s, which covers the calls at 2, 3 and 4 s. CancelInvoke comes half a delay early, so
        // the call due at 5 s cannot slip in, and the cooldown makes up that half delay.
        SpecialSpawnTime = SpecialSpawnWait + SpecialSpawnDelay * SpecialSpawnNumber;
        yield return new WaitForSeconds(SpecialSpawnTime - SpecialSpawnDelay / 2f);
        CancelInvoke();
        yield return new WaitForSeconds(SpecialSpawnCooldown + SpecialSpawnDelay / 2f);
        // Example: wait 2, delay 1, number 3 and cooldown 4 give 4.5 s plus 4.5 s, so the next
        // burst may start 9 s after this one did.
        SpecialSpawn = false;
    }

    void SpecialSpawnFunction()
    {
        if (Enemyname != "EnemyDiggingSoldier")
        {
            Instantiate(Enemy, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
        }
        else
        {
            float XPos = Random.Range(SpawnAreaMin, SpawnAreaMax);
            if (XPos > NoSpawnAreaMin && XPos < NoSpawnAreaMax)
            {
                // Redraws until the position falls outside the open no-spawn interval; with area
                // -8 to 8 and gap -2 to 2, 1.3 is rejected and 5.1 kept.
                while (XPos > NoSpawnAreaMin && XPos < NoSpawnAreaMax)
                {
                    XPos = Random.Range(SpawnAreaMin, SpawnAreaMax);
                }
            }
            Instantiate(Enemy, new Vector3(XPos, transform.position.y, 0), Quaternion.identity);
        }
    }
    void Update()
     {
        float XPosition = Random.Range(SpawnAreaMin, SpawnAreaMax);
        // BufferOnField is cleared only when no BufferEnemy-tagged object is found, which lets the
        // next buffer soldier spawn.
        BufferExist = GameObject.FindGameObjectWithTag("BufferEnemy");
        if (BufferExist == null)
        {
            BufferOnField = false;
        }
        if (Spawning == false)
        {
            if (SpawnCountdown > 0)
            {
                SpawnCountdown -= Time.deltaTime;
            }
            else
            {
                // StartCoroutine runs up to the first yield at once, so Spawn is back to "Wait"
                // before the switch below and the same SpawnNow cannot spawn twice.
                StartCoroutine(SpawnEnemy());
            }
        }
        if(StageNumber == 2)
        {
            if(SpecialSpawn == false)
            {
                if(SpecialSpawnCountdown > 0)
                {
                    SpecialSpawnCountdown -= Time.deltaTime;
                }
                else
                {
                    StartCoroutine(SpecialSpawnEnemy());
                }
            }
        }
        switch (Spawn)
        {
            case "SpawnNow":

                switch (Enemyname)
                {
                    case "EnemySoldier":
                        Instantiate(Enemy, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                        Spawning = false;
                        break;

                    case "EnemyShieldSoldier":
                        Instantiate(Enemy, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                        Spawning = false;
                        break;

                    case "EnemyDiggingSoldier":
                        while (XPosition > NoSpawnAreaMin && XPosition < NoSpawnAreaMax)
                        {
                            XPosition = Random.Range(SpawnAreaMin, SpawnAreaMax);
                        }
                        Instantiate(Enemy, new Vector3(XPosition, transform.position.y, 0), Quaternion.identity);
                        Spawning = false;
                        break;

                    case "EnemyFlyingSoldier":
                        // The flying soldier takes the random value as its height, not its x.
                        Instantiate(Enemy, new Vector3(transform.position.x, XPosition, 0), Quaternion.identity);
                        Spawning = false;
                        break;

                    case "EnemyBufferSoldier":
                        // With a buffer already out, Spawning and SpawnNow stay set, so this check
                        // repeats every frame and the soldier appears as soon as the field is
                        // clear.
                        if(BufferOnField == false)
                        {
                            BufferOnField = true;
                            Instantiate(Enemy, new Vector3(transform.position.x, transform.position.y, 0), Quaternion.identity);
                            Spawning = false;
                        }                       
                        break;
                }
                break;
        }
    }
}
