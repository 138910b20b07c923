/*
 * Fires a timed volley of lightning strikes when PowerManager raises its special event,
 * subscribing only while the object is enabled. Each strike picks a random point above the play
 * area and capsule-casts straight down, damaging the first Blocker or Enemy it meets and placing a
 * pooled bullet effect there.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class HalilintarSpecial : MonoBehaviour 
{

	public float minX;
	public float maxX;
	public float homingRadius = 0.5f;
	public float minY;
	public float maxY;

	public int bulletCount;

	public Transform specialBullet;

	GameObject ballInScene;

	public AudioClip specialSound;

	TrailRenderer trailer;

	RaycastHit hit;

	void OnEnable () 
	{
		PowerManager.onSpecial += specialPower;
	}

	void OnDisable()
	{
		PowerManager.onSpecial -= specialPower;
	}

	// Use this for initialization
	void Start () 
	{
		trailer = GetComponent<TrailRenderer> ();
	}
	
	void specialPower()
	{
		StartCoroutine ("autoShootLightning");
	}
	
	/// <summary>
	/// Fires about bulletCount strikes, one every 0.2 seconds; for bulletCount 5 the limit is 1.0
	/// and strikes fire at times 0, 0.2, 0.4, 0.6 and 0.8.
	/// </summary>
	IEnumerator autoShootLightning()
	{
		float timer = 0f;
		float maxTimer = bulletCount * .2f;
		
		while(timer < maxTimer)
		{
			shootSpecialOut();
			timer += .2f;
			yield return new WaitForSeconds(.2f);
		}
		
		disablePower ();
	}
	
	void shootSpecialOut()
	{
		// The random point starts 20 units up, with minY and maxY bounding the Z coordinate, not
		// the height.
		Vector3 pos = new Vector3 (Random.Range (minX, maxX), 20f, Random.Range(minY, maxY));

		CharacterController controller = GetComponent<CharacterController> ();

        RaycastHit[] hits;

        Vector3 pt0 = pos;
		Vector3 pt1 = (pos - Vector3.up);

        // Sweeps a homingRadius-wide capsule 20 units down, so a strike can hit targets slightly
        // off the random point.
        hits = Physics.CapsuleCastAll(pt0, pt1, homingRadius, -Vector3.up, 20f);
        
        

        if (hits.Length > 0)
        {
            for(int i = 0; i < hits.Length; i++)
            {

                hit = hits[i];

                if ((hit.transform.CompareTag("Blocker") || hit.transform.CompareTag("Enemy")) )
                {
                    hit.transform.GetComponent<HealthManager>().takeDamage();

                    Transform tempBullet = PoolManager.Pools["GameSingleton"].Spawn(specialBullet, hit.transform.position, specialBullet.localRotation);

                    tempBullet.position = hit.transform.position;
                    break;
                }else if (i == hits.Length - 1)
                {
                    Transform tempBullet = PoolManager.Pools["GameSingleton"].Spawn(specialBullet, hit.transform.position, specialBullet.localRotation);

                    tempBullet.position = pos - (Vector3.up * 20f);

                }
            }
        }


		GameManager.AudioPlay (specialSound);
	
	}
	
	void disablePower()
	{
		// Also stops autoShootLightning itself and any volley started by a later special event.
		StopAllCoroutines ();
	}
}
