/*
 * Lets the player kick nearby enemy balls when the finger is lifted. On each release, if
 * isPlayerKick is set and no cooldown is running, every tagged enemy ball within range is pushed
 * forward and earns power and an achievement. Each kicked ball then ignores the kicker's collider
 * for one second while the cooldown runs. init takes the kick sound and the double-bounce bonus
 * from the game settings after scene initialisation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PathologicalGames;

public class KickerController : MonoBehaviour {
    private GooglePlayIntegration intergrate;

    public PlayerManager playerMan;
	public bool isPlayerKick = false;
	public float kickDistance = 25;
	public ParticleSystem effect;
	public Collider KickTrigger;
	public GameObject[] ballsInScene;
    public AudioClip KickSound;
    /// <summary>
    /// init sets this to 2 when doubleBounce is on, doubling the 10 power granted per kick.
    /// </summary>
    public int kickBonusMultiplier = 1;
	
	private GameObject kickEffect;
	private bool kickCooldown = false;
	
	private void OnEnable(){
        SceneManager.onInitialized += init;
        InputManager.onFingerLifted += checkKick;
	}
	
	private void OnDisable(){
        SceneManager.onInitialized -= init;
        InputManager.onFingerLifted -= checkKick;
	}
	
	private void Start () {
        GameManager.ZkickCont = this;
        intergrate = BBBSingleton.instance.GetComponent<GooglePlayIntegration>();
	}

    public void init () {
        KickSound = GameManager.ZplaySet.KickSound;
        if (GameManager.ZobjectMan.doubleBounce) {
            kickBonusMultiplier = 2;
        }
    }
	
	IEnumerator kickCoolingDown (GameObject ball) {
		// The ball passes through the kicker during the one-second cooldown; collision comes back
		// only if the ball is still active.
		Physics.IgnoreCollision (ball.GetComponent<Collider> (), GetComponent<Collider> ());
		yield return new WaitForSeconds (1);
        kickCooldown = false;
		if (ball.gameObject.activeSelf) {
			Physics.IgnoreCollision (ball.GetComponent<Collider> (), GetComponent<Collider> (), false);
		}
	}
	
	private void checkKick (Vector2 clickPost) {
		if (isPlayerKick && !kickCooldown) {
			straightKick ();
		}
	}
	
	private void straightKick () {
		ballsInScene = GameObject.FindGameObjectsWithTag ("Ball");
		for (int i = 0; i < ballsInScene.Length; i++) {
			GameObject ball = ballsInScene [i];
			Ballscript ballTemp = ball.GetComponent<Ballscript> ();
			// kickDistance is compared with a squared distance, so 25 is a radius of 5 units.
			if (Vector3.SqrMagnitude (ball.transform.position - transform.position) <= kickDistance) {
				if (ballTemp.typeOfBall == Ballscript.BallType.EnemyBall) {
					Vector3 kickVector = Vector3.Normalize (ball.transform.position - transform.position);
					kickVector.y = 0;
					// The direction is flattened, its sideways part clamped to ±0.5 and its
					// forward part kept at least 0.5, so kicks always go forward: (−0.6, 0, −0.8)
					// becomes (−0.5, 0, 0.5).
					if (kickVector.x > 0.5f) {
						kickVector.x = 0.5f;
					}
					if (kickVector.x < -0.5f) {
						kickVector.x = -0.5f;
					}
					if (kickVector.z < 0.5f) {
						kickVector.z = 0.5f;
					}
					ballTemp.SpeedUpBall (kickVector);
					Transform endEffect = PoolManager.Pools["GameSingleton"].Spawn (effect.transform);
					endEffect.position = transform.position;
					GameManager.ZplayMan.playerAnim.SetTrigger ("Kick");
					GameManager.ZplayMan.powerMan.addPower (10 * kickBonusMultiplier);
                    GameManager.AudioPlay(KickSound);
                    // The flag is only checked in checkKick, so other balls in range during the
                    // same pass are kicked too, each starting its own cooldown coroutine.
                    kickCooldown = true;
                    
                    intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Bounces);
					StartCoroutine ("kickCoolingDown", ball);
				}
			}
		}
	}
}
