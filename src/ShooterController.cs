using UnityEngine;
using PathologicalGames;

/// <summary>
/// Aims a launcher that swings between -maxAngle and +maxAngle while aiming, and fires a pooled
/// ball when the finger lifts.
/// </summary>
public class ShooterController : MonoBehaviour {

	public PlayerManager playerMan;

	public bool isPlayerAim;
	public bool isPlayerShoot;

	//prefab of the ball
	private Transform playerBall;

	//maximum angle of rotation
	private float maxAngle;

	//the reference to the SHOOTER (!not the default arrow sign) 
	public Transform shooter;

	//the speed of the ball
	private float ballSpeed;

	//the prefab of SPECIAL ball
	public Transform specialSkill;

	//Controlling the player's position
	private Plane playerPlane;
	private Vector3 clickPost;
	private Transform playerModel;
	private Vector3 lookPosition;

	//Aiming Particle effect
	private GameObject aimingParticle;
	private AudioClip shootingSound;

	//check initialization status
	private bool isInit;

	//variable of balling skill
	public GameObject balling;
	
	/////////////////
	public float rotationSpeed;
	private float currentAngle; 
	private bool angleForward;

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable means a disabled launcher gets neither init
	/// nor finger-lift events.
	/// </summary>
	void OnEnable(){
		SceneManager.onInitialized += init;
		InputManager.onFingerLifted += playerLift;
	}

	void OnDisable(){
		SceneManager.onInitialized -= init;
		InputManager.onFingerLifted -= playerLift;
	}

	//initialization callbacks
	public void init(){
		playerBall = GameManager.ZplaySet.ProjectilePrefab;
		maxAngle = GameManager.ZplaySet.MaxShootAngle;
		ballSpeed = GameManager.ZplaySet.ProjectileSpeed;
		shootingSound = GameManager.ZplaySet.ShootSound;
		playerModel = GameManager.ZplayMan.playerModel.transform;
		aimingParticle = GameManager.ZplaySet.AimingParticle;
		isInit = true;
	}

	void Start(){
		GameManager.ZshootCont = this;
	}

	void Update () {
		// Nothing is shown or moved until init has run, because the settings fields are only
		// filled when SceneManager.onInitialized fires.
		if(isPlayerAim && isInit){
			if(!shooter.gameObject.activeSelf){
				shooter.gameObject.SetActive(true);
				if(aimingParticle!=null)
					aimingParticle.SetActive(true);
			}
			playerMove(0.0f);
		}
		else if(isInit && shooter.gameObject.activeSelf){
			shooter.gameObject.SetActive(false);
			if(aimingParticle!=null)
				aimingParticle.SetActive(false);
		}
	}


	//Control the shooter and player position
	private void playerMove(float direction){
		//move shooter and player
		if(isPlayerAim){
			// The limit is checked before the step is added, so the angle can overshoot by one
			// step. At rotationSpeed 60 and 30 fps each step is 2 degrees, so a maxAngle of 45 can
			// reach almost 47 before it turns back.
			if(angleForward){
				if(currentAngle < maxAngle){
					currentAngle += rotationSpeed*Time.deltaTime;
				}
				else{
					angleForward=false;
				}
			}
			else if(!angleForward){
				if(currentAngle > -maxAngle){
					currentAngle -= rotationSpeed*Time.deltaTime;
				}
				else{
					angleForward = true;
				} 
			}

			shooter.parent.localEulerAngles = new Vector3(0, currentAngle ,0);
			// Using the model's own height keeps LookAt a turn about the vertical axis, with no
			// tilt.
			lookPosition = new Vector3(shooter.position.x, playerModel.position.y, shooter.position.z);
			playerModel.LookAt(lookPosition);
		}
	}

	//Get the finger lift action. Shoot the ball out
	private void playerLift(Vector2 position){
		// Aiming and firing have separate flags; a lift only fires while isPlayerShoot is set.
		if(isPlayerShoot){
			shootBallOut();
		}
	}
	
	//Shoot the special ball
	private void shootSpecialOut(){
		Vector3 shooterForward  = shooter.forward;// calculate the forward vector
		Vector3 playerPost = new Vector3 (shooter.position.x ,0.5f, shooter.position.z);
		
		Transform ballspawn2 = PoolManager.Pools["GameSingleton"].Spawn(playerBall, playerPost, shooter.rotation);
		ballspawn2.GetComponent<Rigidbody>().velocity = shooterForward * ballSpeed;
		ballspawn2.GetComponent<Ballscript>().ballSpeed = ballSpeed;
		
		//player animation
		GameManager.ZplayMan.playerAnim.SetBool("Shooting", true);
		GameManager.ZsceneMan.StartShooting();
	}

	//Shoot the regular ball
	public void shootBallOut(){
		Vector3 shooterForward  = shooter.forward;// calculate the forward vector
		// The spawn height is always 0.5, whatever the shooter's height.
		Vector3 playerPost = new Vector3 (shooter.position.x ,0.5f, shooter.position.z);

		Transform ballspawn2 = PoolManager.Pools["GameSingleton"].Spawn(playerBall, playerPost, shooter.rotation);
		ballspawn2.GetComponent<Rigidbody>().velocity = shooterForward * ballSpeed * BBBSingleton.GlobalBallSpeed;

		//set your pose look at the forward
		playerModel.LookAt(shooter.forward);
		//player animation
		GameManager.ZplayMan.playerAnim.SetBool("Shooting", true);
		GameManager.ZsceneMan.StartShooting();

		GameManager.AudioPlay(shootingSound);


		//Remove the shooter
		shooter.parent.localEulerAngles = Vector3.zero;
		playerModel.localEulerAngles = Vector3.zero;

		//Reduce the life count
		GameManager.ZguiMan.lifeCounter.setLifeCount(GameManager.ZobjectMan.lifeLeft - 1);
	}

	/// <summary>
	/// Adds two balls at the first object tagged "Ball", turned 120 degrees each way about the
	/// vertical axis, at that ball's speed. With no ball in play it adds none.
	/// </summary>
	public void tripleBall() {
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		if (ball == null) return;
		Vector3 ballForward = ball.transform.forward;
		Vector3 leftForward = Quaternion.Euler(0, -120, 0) * ballForward;
		Quaternion rotation = Quaternion.LookRotation(leftForward);
		Transform ball2 = PoolManager.Pools["GameSingleton"].Spawn(playerBall, ball.transform.position, rotation);
		ball2.GetComponent<Rigidbody>().velocity = leftForward * ball.GetComponent<Ballscript>().ballSpeed;

		ballForward = ball.transform.forward;
		Vector3 rightForward = Quaternion.Euler(0, 120, 0) * ballForward;
		rotation = Quaternion.LookRotation(rightForward);
		Transform ball3 = PoolManager.Pools["GameSingleton"].Spawn(playerBall, ball.transform.position, rotation);
		ball3.GetComponent<Rigidbody>().velocity = rightForward * ball.GetComponent<Ballscript>().ballSpeed;
	}
}
