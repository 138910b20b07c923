/*
 * When the special event fires, slows the tagged ball, then fires 3 to 5 pooled projectiles from
 * it, one every 0.2 seconds, each aimed in a random horizontal direction and despawned after 2
 * seconds; afterwards it ends special mode.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class AnginSpecial : MonoBehaviour {
	private Transform cloneBall;
	public Transform specialProjectile;

	void OnEnable(){
		PowerManager.onSpecial += specialPower;
	}

	void OnDisable(){
		PowerManager.onSpecial -= specialPower;
	}

	void specialPower(){
		StartCoroutine("TornadoPower");
	}

	IEnumerator TornadoPower () {
		Transform ball = GameObject.FindGameObjectWithTag("Ball").transform;
		ball.GetComponent<Ballscript>().adjustBallSpeed(0.5f);

		// The integer overload of Random.Range excludes its upper bound, so the count is 3, 4 or
		// 5.
		int ballCount  = Random.Range(3,6);

		for(int i=0;i<ballCount;i++){
			float randomAngle = Random.Range(-180f,180f);

			Vector3 direction = ball.forward;
			// Turning about the y axis only keeps every shot in the ball's horizontal plane.
			Vector3 newDirection = Quaternion.Euler(0, randomAngle, 0) * direction;
			Quaternion Brotation = Quaternion.LookRotation(newDirection);

			//spawn clone ball
			cloneBall = PoolManager.Pools["GameSingleton"].Spawn(specialProjectile
			                                                     ,ball.transform.position
			                                                     ,Brotation
			                                                     );

			//set power cloneBall
			cloneBall.GetComponent<Rigidbody>().velocity = newDirection * 30;
			PoolManager.Pools["GameSingleton"].Despawn(cloneBall, 2f);

			yield return new WaitForSeconds (0.2f);
		}
		disablePower();
	}

	void disablePower(){
		GameManager.ZplayMan.specialMode(false);
	}
}
