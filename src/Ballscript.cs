using UnityEngine;
using PathologicalGames;

/// <summary>
/// On every ball prefab (tag "Ball"). Damages what it hits, takes the player's kick and is lost
/// once it passes behind the player.
/// </summary>
public class Ballscript : MonoBehaviour {
	public enum BallType {
		EnemyBall,		// the ball the player shoots and kicks back
		SpecialBall		// a special projectile, never kicked
	}

	public BallType typeOfBall = BallType.EnemyBall;
	public float ballSpeed = 15f;
	public float kickSpeedMultiplier = 1.5f;

	//seconds the element power stays on after a kick
	public float powerTime = 1f;

	//the player stands at z -4, so a ball below this z is behind him
	public float lostZ = -6f;

	private Rigidbody rigid;
	private float startSpeed;

	void Awake () {
		rigid = GetComponent<Rigidbody>();
		startSpeed = ballSpeed;
	}

	//Pooled balls come back at their starting speed, without an old speed power-up
	void OnSpawned () {
		ballSpeed = startSpeed;
	}

	public void adjustBallSpeed(float multiplier) {
		ballSpeed *= multiplier;
		rigid.velocity *= multiplier;
	}

	//The kick: the element power on this ball reacts first (Tanah keeps the incoming velocity),
	//then the ball goes along dir, keeping any speed-up the power gave (Taufan)
	public void SpeedUpBall(Vector3 dir) {
		float speedBefore = rigid.velocity.magnitude;
		SendMessage("PowerUpBall2", SendMessageOptions.DontRequireReceiver);
		float boost = speedBefore > 0f ? rigid.velocity.magnitude / speedBefore : 1f;
		rigid.velocity = dir * ballSpeed * kickSpeedMultiplier * boost;
		Invoke("powerDown", powerTime);
	}

	void powerDown() {
		SendMessage("PowerDownBall2", SendMessageOptions.DontRequireReceiver);
	}

	void Update () {
		if (transform.position.z < lostZ) {
			PoolManager.Pools["GameSingleton"].Despawn(transform);
			//the despawned ball is inactive, so it is no longer counted
			GameManager.ZobjectMan.ballCount = GameObject.FindGameObjectsWithTag("Ball").Length;
			GameManager.ZobjectMan.checkBallCount();
		}
	}

	void OnCollisionEnter(Collision other) {
		if (other.transform.CompareTag("Blocker") || other.transform.CompareTag("Enemy")) {
			HealthManager healthMan = other.transform.GetComponent<HealthManager>();
			if (healthMan == null) {
				return;
			}
			//a raised EnemyShield deflects the hit
			if (healthMan.isShield) {
				healthMan.deflectedDamage();
			} else {
				healthMan.takeDamage();
			}
		}
	}
}
