/*
 * Spawns enemies from the "LevelDesign" pool when enraged. Depending on spawnAtLocation, it either
 * places one random enemy at each preset location or throws enemies with a velocity, one per
 * second, from a coroutine. enrageCounter is shared by these steps: it rises after every enrage,
 * so later enrages throw more enemies. throwSpawner freezes a thrown enemy's rotation, then
 * restoreConstraint puts the old constraints back two seconds later.
 */
using PathologicalGames;
using System.Collections;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public Transform[] spawnList;
    private Vector3 spawnDirection;
    public int spawnCount;
    public float spawnSpeed;
    /// <summary>
    /// Starts at 1 and grows by one per enrage. It sets how many enemies are thrown and shifts
    /// their sideways spawn offset.
    /// </summary>
    private int enrageCounter = 1;
    private RigidbodyConstraints tempConstraint;
    public bool lookAtPlayer;
    public Vector3[] spawnLocation;
    public bool spawnAtLocation;

    public void throwSpawner(int spawnNumber, Vector3 direction)
    {
        // The sideways offset works out to right * (1 - enrageCounter + spawnNumber). For example,
        // with counter 3 and spawnNumber 1 the enemy appears one unit to the left, above this
        // object.
        Transform enemy = PoolManager.Pools["LevelDesign"].Spawn(spawnList[spawnNumber], base.transform.position + base.transform.up + (base.transform.right - base.transform.right * (enrageCounter - spawnNumber)), base.transform.rotation);
        Rigidbody rigidbody = enemy.GetComponent<Rigidbody>();
        this.tempConstraint = rigidbody.constraints;
        rigidbody.constraints = (RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ);
        rigidbody.velocity = direction * this.spawnSpeed;
        enemy.GetComponent<HealthManager>().ignoreCounting = true;

        // The enum is passed by value, so each enemy gets its own constraints back even after the
        // next throw overwrites tempConstraint.
        StartCoroutine(restoreConstraint(rigidbody, this.tempConstraint));
    }
    IEnumerator restoreConstraint(Rigidbody body, RigidbodyConstraints constraint)
    {
        yield return new WaitForSeconds(2);
        body.constraints = constraint;
    }
    private void enrageLogic()
    {
        if (lookAtPlayer)
        {
            transform.LookAt(GetComponent<EnemyAI>().target.position);
        }

        if (spawnAtLocation)
        {
            for (int i = 0; i < spawnLocation.Length; i++)
            {
                // Each location gets one random enemy, raised four units along this object's up
                // axis.
                Transform enemy = PoolManager.Pools["LevelDesign"].Spawn(spawnList[Random.Range(0, spawnList.Length)],spawnLocation[i] + (base.transform.up*4), base.transform.rotation);
                enemy.LookAt(this.GetComponent<EnemyAI>().target.position);
                enemy.GetComponent<HealthManager>().ignoreCounting = true;
            }
        }
        else
        {
            StartCoroutine("throwingEnemy");
           
        }

        enrageCounter++;
    }

    IEnumerator throwingEnemy()
    {
        // The limit is re-read on every pass. By the first throw, enrageLogic has already
        // incremented it, so a first enrage throws two enemies.
        for (int i = 0; i < enrageCounter; i++)
        {
            yield return new WaitForSeconds(1);
            // Integer Random.Range(0, 2) returns only 0 or 1, so only the first two spawnList
            // entries are thrown.
            throwSpawner(Random.Range(0, 2), transform.forward + transform.right * Random.Range(-1.0f, 1.0f) + transform.up * 1.0f);
        }
    }
}
