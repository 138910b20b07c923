/*
 * On each onSpecial event, launches a pooled projectile from the player toward the first object
 * tagged Ball, then despawns it and ends special mode five seconds later.
 */
using UnityEngine;
using PathologicalGames;

public class TaufanSpecial : MonoBehaviour {

	private Transform cloneBall;

	public Transform specialProjectile;

	void OnEnable ()
	{
		PowerManager.onSpecial += specialPower;
	}
	
	void OnDisable ()
	{
		PowerManager.onSpecial -= specialPower;
	}

	void specialPower()
	{
		cloneBall = PoolManager.Pools["GameSingleton"].Spawn(specialProjectile, 
		                                                     GameManager.ZplayMan.transform.position, 
		                                                     specialProjectile.rotation);

		Transform ball = GameObject.FindGameObjectWithTag("Ball").transform;
	
		Vector3 power = ball.position - GameManager.ZplayMan.transform.position;

		// Speed grows with distance rather than being fixed: a ball 2 units away gives a speed of
		// 60.
		cloneBall.GetComponent<Rigidbody>().velocity = power * 30.0f;
		// The projectile returns to the pool after 5 seconds, whatever it has hit, and special
		// mode ends then.
		PoolManager.Pools["GameSingleton"].Despawn(cloneBall, 5.0f);
		Invoke("disablePower", 5.0f);
	}

	void disablePower()
	{
		GameManager.ZplayMan.specialMode(false);
	}
}
