/*
 * Owns the player's character and sets its control flags for each phase. Start spawns the
 * character chosen in BBBSingleton, and init, run on SceneManager.onInitialized, gathers the
 * sibling controllers. The mode methods then set move, aim, shoot and kick flags on them.
 * disableInput saves the flags before clearing them, and enableInput restores that saved set,
 * which stunning and the win sequence rely on.
 */
using UnityEngine;
using System.Collections;

public class PlayerManager : MonoBehaviour {
	public enum playerState{
		WarmUp = 0,
		StartReady = 1,
		Aiming = 2,
		Kicking = 3,
		Playing = 4,
	};
	public playerState playState;
	public delegate void OnStateChanged ();
	public event OnStateChanged onStateChanged;
	int currentPlayer;

	public GameObject[] playerList;
	public GameObject playerModel;//player instanced gameobject

	public SceneManager sceneMan;
	public Animator playerAnim;

	public PlayerSetting playSetting;
	public HealthManager healthMan;
	public PowerManager powerMan;
	public MovementController moveCont;
	public ShooterController shootCont;
	public KickerController kickCont;
	public int controlType;
	public bool useMove = true;
	public bool useKick = true;
	public bool useSpecial = true;
	public int maxBall = 1;
	bool tempMove,tempAim,tempKick,tempShoot;
	bool tempDied;
	bool isStunned;

	void OnEnable()
	{
		SceneManager.onInitialized += init;
	}
	
	void OnDisable()
	{
		SceneManager.onInitialized -= init;
	}
	// Use this for initialization
	void Start () {
		GameManager.ZplayMan = this;
		initPlayer ();
	}
	
	public void initPlayer(){
		currentPlayer = BBBSingleton.chosenChar;
		// chosenChar is 1-based, so character 1 uses playerList[0].
		playerModel = (GameObject) Instantiate(playerList[currentPlayer-1],Vector3.zero,Quaternion.identity);
		playerModel.transform.SetParent(transform);
		playerModel.transform.localPosition = new Vector3(0,-0.5f,0);
	}
	public void changePlayerState(int stateNumber){
		if(onStateChanged != null){
			
		}
	}

	public void init(){
		// playerModel must already exist from initPlayer for the Animator lookup below.
		playSetting = GetComponentInChildren<PlayerSetting>();//get player setting
		playerAnim = playerModel.transform.GetComponentInChildren<Animator>();
		healthMan = transform.GetComponent<HealthManager>();//reach HealthManager component
		healthMan.init();
		powerMan = transform.GetComponent<PowerManager>();
		moveCont = transform.GetComponent<MovementController>();
		shootCont = transform.GetComponent<ShooterController>();
		kickCont = transform.GetComponent<KickerController>();
		controlType = BBBSingleton.controlType; // get player preference
		moveCont.controlType = controlType;//set player movement preference
		
	}
	
	/// <summary>
	/// A new stun restarts the timer rather than stacking. Animation speed is 3.5 divided by the
	/// duration, e.g. 2 for a 1.75 s stun; a zero duration leaves the speed unchanged.
	/// </summary>
	public void stunPlayer(float timer){
		StopCoroutine("stunning");
		StartCoroutine("stunning",timer);
		playerAnim.SetBool("Stunned",true);
		if(timer > 0){
			playerAnim.SetFloat("AnimationSpeed",3.5f/timer);
		}else{
		}
	}
	IEnumerator stunning(float timer){
		// A stun that replaces a running one keeps the flags saved before the first.
		if(!isStunned){
			disableInput();
		}
		isStunned = true;
		yield return new WaitForSeconds(timer);
		isStunned = false;
		enableInput();
		playerAnim.SetBool("Stunned",false);
	}
	/// <summary>
	/// Each call overwrites the saved flags with the current ones before clearing all four.
	/// </summary>
	public void disableInput(){
		tempMove = moveCont.isPlayerMove;
		tempKick = kickCont.isPlayerKick;
		tempAim = shootCont.isPlayerAim;
		tempShoot = shootCont.isPlayerShoot;
		shootCont.isPlayerAim= false;
		shootCont.isPlayerShoot = false;
		kickCont.isPlayerKick = false;
		moveCont.isPlayerMove = false;

	}
	public void enableInput(){
		moveCont.isPlayerMove = tempMove;
		shootCont.isPlayerAim = tempAim;
		shootCont.isPlayerShoot = tempShoot;
		kickCont.isPlayerKick = tempKick;
	}

	/// <summary>
	/// Entering aiming plays Revive after a death, refills health and allows only movement per
	/// useMove; leaving it enables aim and shoot and stops movement.
	/// </summary>
	public void aimingMode(bool isAiming){
		if(isAiming == true){
			if(tempDied == true){
				playerAnim.SetTrigger("Revive");	
				tempDied = false;
			}
			healthMan.restoreHealth();//hp fill up every new round
			moveCont.isPlayerMove= useMove;
			shootCont.isPlayerAim = false;//cancel aiming
			shootCont.isPlayerShoot = false;//allow shoot ball first
			kickCont.isPlayerKick = false;
		}
		else{
			moveCont.isPlayerMove= false;//cancel move
			shootCont.isPlayerAim = true;
			shootCont.isPlayerShoot = true;	
			kickCont.isPlayerKick = false;
		}

	}
	/// <summary>
	/// Shooting leaves only kick enabled, then after 0.5 s revertShooting restores movement and
	/// kick per useMove and useKick.
	/// </summary>
	public void shootingMode(bool isShooting){
		if(isShooting == true){
			moveCont.isPlayerMove= false;
			shootCont.isPlayerAim = false;
			shootCont.isPlayerShoot = false;
			kickCont.isPlayerKick = useKick;
			Invoke("revertShooting",0.5f);
		}
		else{
			moveCont.isPlayerMove= useMove;//true move
			shootCont.isPlayerAim = false;
			shootCont.isPlayerShoot = false;
			kickCont.isPlayerKick = useKick;

		}
	}
	public void revertShooting(){
		shootingMode(false);
	}
	public void kick(bool isKicking){
		if(isKicking == true){
			moveCont.isPlayerMove= false;
			shootCont.isPlayerAim = false;
			shootCont.isPlayerShoot = false;
			kickCont.isPlayerKick = useKick;
		}else{
		}
	}
	/// <summary>
	/// Ending a special returns to aiming only when no ball remains in play.
	/// </summary>
	public void specialMode(bool isSpecial){
		if(isSpecial == true){
			shootCont.isPlayerAim = false;
			shootCont.isPlayerShoot = false;
			GameManager.AudioPlay(powerMan.specialSound);
		}
		else{
			GameObject ballInScene = GameObject.FindGameObjectWithTag("Ball");
			if(ballInScene == null){
				GameManager.ZsceneMan.StartAiming();
			}
		}
	}
	public void invertSpecial(){
		GameObject[] ballInScene = GameObject.FindGameObjectsWithTag("Ball");
		if(ballInScene.Length > 0){
			specialMode(false);
		}else{
			specialMode(false);
		}
	}
	void damageTaken(){
		GameManager.ZplayMan.playerAnim.SetTrigger("TakeDamage");
	}
	/// <summary>
	/// tempDied stops a second life loss while already dead; isFallDown tells checkBallCount this
	/// life is already taken.
	/// </summary>
	void isDying(){
		if(tempDied == false){
		dying (true);
		Debug.Log ("dying coz lose life");
		GameManager.ZobjectMan.isFallDown = true;
		GameManager.ZobjectMan.checkPlayerLife();
		}
	}
	/// <summary>
	/// Moves the player to a fixed spot, clears all control flags and sets tempDied so the next
	/// aimingMode plays Revive.
	/// </summary>
	public void dying(bool isDying){
		transform.localPosition = new Vector3(1f,0.75f,-4);
		moveCont.isPlayerMove= false;
		shootCont.isPlayerAim = false;
		shootCont.isPlayerShoot = false;
		kickCont.isPlayerKick = false;
		playerAnim.SetTrigger("Dying");
		tempDied = true;
	}
	public void ending(){
	}
}
