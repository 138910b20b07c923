using UnityEngine;

/// <summary>
/// Decides when an enemy acts: while playing, Timer counts down and at 0 the enemy shoots
/// (EnemyShoot) when it may, else starts moving (EnemyMove) when it is still.
/// </summary>
public class EnemyAI : MonoBehaviour {

	public bool isBoss;
	public bool isDead;

	//keeps moving while it shoots, and does not turn to its direction of travel
	public bool isShootWhenMove;
	public bool isMoving;
	public bool isShooting;

	//true while the shooter is ready; EnemyShoot clears it for the shot and its cooldown
	public bool useShoot = true;
	//turns to the target before each shot
	public bool autoAim;

	//the player, and the model's animator
	public Transform target;
	public Animator controller;

	//where a charge or spin sends it back to; LevelManager sets them on spawn
	public Vector3 spawningPoint;
	public Quaternion spawningRotate;

	//seconds to the next action, restarted from minTimer..maxTimer
	public float Timer;
	public float minTimer = 1f;
	public float maxTimer = 3f;

	private EnemyShoot shootCont;
	private EnemyMove moveCont;

	void Start () {
		init();
	}

	//A pooled enemy comes back alive, still and ready to shoot
	void OnSpawned () {
		init();
		isDead = false;
		isMoving = false;
		stopAllAttack();
	}

	void init () {
		target = GameManager.ZplayMan.transform;
		controller = GetComponentInChildren<Animator>();
		shootCont = GetComponent<EnemyShoot>();
		moveCont = GetComponent<EnemyMove>();
	}

	void Update () {
		if (SceneManager.GameState != GameManager.gameState.Playing || isDead) {
			return;
		}
		Timer -= Time.deltaTime;
		if (Timer <= 0) {
			if (useShoot && shootCont != null) {
				if (!isShootWhenMove) {
					shootCont.moveStopShoot(true);
				}
				//aiming restarts Timer itself
				shootCont.aiming();
			} else {
				if (!isMoving && moveCont != null) {
					moveCont.startMoving();
				}
				Timer = Random.Range(minTimer, maxTimer);
			}
		}
	}

	//Called by EnemyMove when a move is over
	public void resetMove () {
		isMoving = false;
	}

	//Back to where it was spawned, standing still
	public void respawnEnemy () {
		Rigidbody rigid = GetComponent<Rigidbody>();
		rigid.velocity = Vector3.zero;
		rigid.angularVelocity = Vector3.zero;
		transform.position = spawningPoint;
		transform.rotation = spawningRotate;
		resetMove();
	}

	//Breaks off a shot in progress (a weapon switch); the shooter is ready again at once
	public void stopAllAttack () {
		if (shootCont != null) {
			shootCont.StopAllCoroutines();
			shootCont.moveStopShoot(false);
			if (shootCont.chargingObject != null) {
				shootCont.chargingObject.SetActive(false);
			}
		}
		isShooting = false;
		useShoot = true;
	}
}
