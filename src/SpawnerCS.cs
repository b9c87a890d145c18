/*
 * Keeps pre-made, inactive pools of cop enemies and, while a chase is running, activates one on
 * the navmesh at a fixed distance around the player every 0.73 seconds. Start builds three
 * shuffled lists from the three enemyType prefabs, then schedules StartSpawning with
 * InvokeRepeating. StartSpawning checks the player and GameManager state. CircleSpawn then picks a
 * random point through CheckNavmesh, which leaves its result in the shared checkedPos field, and
 * takes an inactive cop from the list that matches the current wave. A cop is in use while it is
 * active and is free again once something deactivates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpawnerCS : MonoBehaviour
{
    GameObject[] spawnit;
    public GameObject[] enemyType;
    /// <summary>
    /// Reordered by Shuffle when randomSpawn is on.
    /// </summary>
    public List<Transform> myList = new List<Transform>();
    private Transform player;
    private int closestSpawnpoint = 0;
    /// <summary>
    /// Seconds before the first spawn attempt and between attempts, as passed to InvokeRepeating.
    /// </summary>
    private float delay = 0.73f;
    /// <summary>
    /// Pool sizes: Start instantiates 10 light, 16 medium and 8 heavy objects, 34 in total, and
    /// none are created later, so at most 34 cops from this spawner can be active at once.
    /// </summary>
    private int maxLightCops = 10;
    private int maxMediumCops = 16;
    private int maxHeavyCops = 8;
    public float heightOffset = 0.6f;
    public bool lookAtPlayer = true;
    private List<GameObject> pooledObjects;
    /// <summary>
    /// mediumCops holds the light and medium objects (26), heavyCops holds the heavy ones plus
    /// those same 26 (34), and allCops holds both lists (60 entries), so each light or medium
    /// object sits in allCops twice; the lists share objects rather than copies.
    /// </summary>
    private List<GameObject> mediumCops, heavyCops, allCops;
    /// <summary>
    /// Written by CheckNavmesh and read right after by CircleSpawn; Vector3.zero after a failed
    /// sample.
    /// </summary>
    private Vector3 checkedPos = Vector3.zero;

    public bool randomSpawn = false;

    void Start()
    {
        // In freeride mode the whole spawner object is destroyed before any pool is built.
        if (GameManager.Instance.isOmegaMan())
        {
            MyDebug.Log("Remove cop spawner because of the freeride mode");
            Destroy(this.gameObject);
            return;
        }

        // Start reads enemyType[0], [1] and [2] below, so at least three prefabs must be assigned.
        if (enemyType.Length < 3)
        {
            MyDebug.Log("<color=#FF0000FF>WARNING: enemy types not set up correctly.</color>");
        }

        // Pool all our cop objects first
        mediumCops = new List<GameObject>();
        // Light cops come from enemyType[1] and go into mediumCops alongside the medium ones from
        // enemyType[0].
        for (int i = 0; i < maxLightCops; i++)
        {
            GameObject myCop;
            myCop = Instantiate(enemyType[1]);
            // Pooled objects start inactive, and the pool methods treat inactive as free.
            myCop.SetActive(false);
            myCop.name = "LIGHT_" + i;
            mediumCops.Add(myCop);
        }

        for (int i = 0; i < maxMediumCops; i++)
        {
            GameObject myCop;
            myCop = Instantiate(enemyType[0]);
            myCop.SetActive(false);
            myCop.name = "MEDIUM_" + i;
            mediumCops.Add(myCop);
        }

        heavyCops = new List<GameObject>();
        for (int i = 0; i < maxHeavyCops; i++)
        {
            GameObject myCop;
            myCop = Instantiate(enemyType[2]);
            myCop.SetActive(false);
            myCop.name = "HEAVY_" + i;
            heavyCops.Add(myCop);
        }

        // The heavy list also receives every light and medium object, so from wave 15 on heavy and
        // lighter cops are drawn together.
        for (int i = 0; i < mediumCops.Count; i++)
        {
            heavyCops.Add(mediumCops[i]);

        }

        // shuffle
        for (int i = 0; i < mediumCops.Count; i++)
        {
            // Fisher–Yates shuffle: Random.Range with int arguments excludes the upper bound, so
            // each position swaps with itself or a later entry.
            GameObject temp = mediumCops[i];
            int randomIndex = UnityEngine.Random.Range(i, mediumCops.Count);
            mediumCops[i] = mediumCops[randomIndex];
            mediumCops[randomIndex] = temp;
        }

        for (int i = 0; i < heavyCops.Count; i++)
        {
            GameObject temp = heavyCops[i];
            int randomIndex = UnityEngine.Random.Range(i, heavyCops.Count);
            heavyCops[i] = heavyCops[randomIndex];
            heavyCops[randomIndex] = temp;
        }

        // new list of both types
        allCops = new List<GameObject>();
        for (int i = 0; i < mediumCops.Count; i++)
        {
            allCops.Add(mediumCops[i]);
        }

        for (int i = 0; i < heavyCops.Count; i++)
        {
            allCops.Add(heavyCops[i]);
        }

        // shuffle
        for (int i = 0; i < allCops.Count; i++)
        {
            GameObject temp = allCops[i];
            int randomIndex = UnityEngine.Random.Range(i, allCops.Count);
            allCops[i] = allCops[randomIndex];
            allCops[randomIndex] = temp;
        }

        // When randomSpawn is set, myList is shuffled once here and again on every tick by
        // RandomSpawn.
        if (randomSpawn)
        {
            Shuffle();
        }

        // Calls StartSpawning by name every 0.73 seconds, the first time 0.73 seconds from now.
        InvokeRepeating("StartSpawning", delay, delay);
    }

    private void StartSpawning()
    {
        // The player is looked up by tag until one is found and then cached; on a hit FindWithTag
        // is called twice.
        if (!player && GameObject.FindWithTag("Player") != null)
        {
            player = GameObject.FindWithTag("Player").transform;
        }

        // Nothing spawns without a player, after game over, outside a chase, or once the
        // GameManager's enemy cap is hit.
        if (!player || GameManager.Instance.isGameOver() || !GameManager.Instance.getChaseStatus() || GameManager.Instance.maxEnemyCountReached())
        {
            return;
        }

        if (randomSpawn)
        {
            RandomSpawn();
        }
        else
        {
            CircleSpawn();
        }
    }

    private void CircleSpawn()
    {
        // circle spawn
        if (CheckNavmesh(player.position, 69f))
        {
            // Points from the spawn point toward the player, for the facing below.
            Vector3 dir = player.position - checkedPos;
            GameObject newEnemy = null;

            // Waves 0–14 draw from the light/medium pool, 15–29 from the heavy list, and 30 and up
            // from allCops; for example, wave 20 goes to poolHeavyCop.
            if (GameManager.Instance.getCurrentWave() < 15)
            {
                newEnemy = poolStandardCop();
            }
            else if (GameManager.Instance.getCurrentWave() < 30)
            {
                newEnemy = poolHeavyCop();
            }
            else
            {
                // any type
                newEnemy = poolAnyCop();
            }

            // Every object in the chosen list is active, so this tick spawns nothing.
            if (newEnemy == null)
            {
                return;
            }

            // checkedPos already carries heightOffset from CheckNavmesh.
            newEnemy.transform.position = checkedPos;
            if (lookAtPlayer)
            {
                // Faces the cop toward the player, with this spawner's up axis as the up
                // direction.
                newEnemy.transform.rotation = Quaternion.LookRotation(dir, transform.up);
            }
            // Activating marks the object as taken: the pool methods return the first inactive
            // entry, so without this the same object would be handed out again on the next tick.
            newEnemy.SetActive(true); // force activate
        }
    }

    /// <summary>
    /// Reorders myList and resets closestSpawnpoint to 0; this method activates no cop.
    /// </summary>
    private void RandomSpawn()
    {
        // list shuffle
        Shuffle();
        closestSpawnpoint = 0;
    }

    void Shuffle()
    {
        for (int i = 0; i < myList.Count; i++)
        {
            Transform temp = myList[i];
            int randomIndex = UnityEngine.Random.Range(i, myList.Count);
            myList[i] = myList[randomIndex];
            myList[randomIndex] = temp;
        }
    }

    private bool CheckNavmesh(Vector3 origin, float dist)
    {
        // Sample within the circle
        Vector3 randDir = UnityEngine.Random.insideUnitCircle.normalized * dist;
        origin.x += randDir.x;
        origin.z += randDir.y;

        // Check for nearest point on navmesh to agent, within onMeshThreshold
        UnityEngine.AI.NavMeshHit hit;
        float onMeshThreshold = 8f;
        // The query point is raised by half the search radius, 4 units, so SamplePosition can find
        // mesh somewhat above or below the player's height within 8 units; area mask -1 includes
        // every navmesh area.
        origin.y += onMeshThreshold / 2f;
        if (UnityEngine.AI.NavMesh.SamplePosition(origin, out hit, onMeshThreshold, -1))
        {
            // Continuing the example, a hit at (79, 0.1, 5) with heightOffset 0.6 yields
            // checkedPos (79, 0.7, 5).
            checkedPos = hit.position;
            checkedPos.y += heightOffset;
            return true;
        }
        else
        {
            checkedPos = Vector3.zero;
            return false;
        }
    }

    /// <summary>
    /// Searches in shuffled order and returns the first inactive object without activating it, or
    /// null when all are in use; poolHeavyCop and poolAnyCop work the same way over their own
    /// lists.
    /// </summary>
    public GameObject poolStandardCop()
    {
        for (int i = 0; i < mediumCops.Count; i++)
        {
            if (!mediumCops[i].activeInHierarchy)
            {
                if (mediumCops[i].GetComponent<Rigidbody>())
                {
                    // reset physics
                    Rigidbody rb = mediumCops[i].GetComponent<Rigidbody>();
                    rb.isKinematic = true;
                    rb.isKinematic = false;
                }
                return mediumCops[i];
            }
        }
        return null;
    }

    public GameObject poolHeavyCop()
    {
        for (int i = 0; i < heavyCops.Count; i++)
        {
            if (!heavyCops[i].activeInHierarchy)
            {
                if (heavyCops[i].GetComponent<Rigidbody>())
                {
                    // reset physics
                    Rigidbody rb = heavyCops[i].GetComponent<Rigidbody>();
                    rb.isKinematic = true;
                    rb.isKinematic = false;
                }
                return heavyCops[i];
            }
        }
        return null;
    }

    public GameObject poolAnyCop()
    {
        for (int i = 0; i < allCops.Count; i++)
        {
            if (!allCops[i].activeInHierarchy)
            {
                if (allCops[i].GetComponent<Rigidbody>())
                {
                    // reset physics
                    Rigidbody rb = allCops[i].GetComponent<Rigidbody>();
                    rb.isKinematic = true;
                    rb.isKinematic = false;
                }
                return allCops[i];
            }
        }
        return null;
    }
}
