/*
 * While enabled, listens to PowerManager.onSpecial and answers each event by starting GempaPower.
 * GempaPower spawns pooled copies of tembokTanah in three waves 0.1 s apart, and every copy moves
 * along this object's forward at tembokSpeed.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class GempaSpecial : MonoBehaviour {
   public Transform tembokTanah;
    public float tembokSpeed;
    /// <summary>
    /// Overwritten on each spawn, so these fields only ever point to the most recent copies.
    /// </summary>
    Transform tembokCopy;
    Transform tembokCopy2;

    void OnEnable()
    {
        PowerManager.onSpecial += specialPower;
    }

    void OnDisable()
    {
        // Unsubscribing here mirrors OnEnable, so a disabled object stops receiving the static
        // event.
        PowerManager.onSpecial -= specialPower;
    }

    // Use this for initialization
    void Start () {
        
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void specialPower()
    {
        StartCoroutine("GempaPower");
    }

    IEnumerator GempaPower() {
        // Wave 0 spawns one copy in the centre. Wave i > 0 spawns a pair offset sideways by
        // ±0.5·i: ±0.5 in wave 1 and ±1.0 in wave 2, giving five copies in all.
        for (int i = 0; i < 3; i++)
        {
            if (i == 0)
            {
                tembokCopy = PoolManager.Pools["GameSingleton"].Spawn(tembokTanah, transform.position + transform.forward, Quaternion.identity);
                tembokCopy.GetComponent<Rigidbody>().velocity = transform.forward * tembokSpeed;
            }
            else
            {
                tembokCopy = PoolManager.Pools["GameSingleton"].Spawn(tembokTanah, transform.position + transform.forward + transform.right * -0.5f * i, Quaternion.identity);
                tembokCopy.GetComponent<Rigidbody>().velocity = transform.forward * tembokSpeed;
                tembokCopy2 = PoolManager.Pools["GameSingleton"].Spawn(tembokTanah, transform.position + transform.forward + transform.right * 0.5f * i, Quaternion.identity);
                tembokCopy2.GetComponent<Rigidbody>().velocity = transform.forward * tembokSpeed;
            }

            yield return new WaitForSeconds(0.1f);
        }

    }
}
