/*
 * Moves the player sideways from input events, and can steer it automatically toward a target x
 * position. OnEnable subscribes to the scene and input events, and OnDisable removes them. init
 * must run before movement, because it copies speeds, sound and the move permission from
 * GameManager. Update picks a target while chasing the ball, FixedUpdate steers toward that
 * target, and playerMove applies every sideways step within a limit of ±8.
 */
using UnityEngine;

public class MovementController : MonoBehaviour {
	/// <summary>
	/// this script handles the player movement.
	/// player may move horizontally by using tap, swipe, or drag.
	/// this script also handles selection for aiming mode and cancel aim.
	/// </summary>
	public PlayerManager playerMan;
	public bool isPlayerMove; // toggle to enable or disable player movement
	public float moveSpeed;
	public Transform aimButton;
	public bool isAutoAim;
    [System.NonSerialized]
    public int controlType; //0 for mouse, 1 for touch screen, 2 for gyro
	private bool isMobileInput;
	private bool isAutoMove;

	private float targetPostX;
	private Vector2 tempPost;
	private float changeX;
	private bool canMove;

	private bool chasingBall;
	private AudioClip aimingSound;
	private float oriMoveSpeed;

	private GameObject ballInScene;
    
    //used in clickmovement
	private Vector2 endPost;
	private float startTime;
	private float endTime;
	private float clickMoveSpeed =1;

    //player boundary
    private float moveBoundary = 9;

	void OnEnable()
    {
		SceneManager.onInitialized += init;
		InputManager.onPlayerClicked += playerClick;
		InputManager.onMoveHorizontal += playerMove;
		InputManager.onFingerLifted += playerLift;
	}
	void OnDisable()
    {
		SceneManager.onInitialized -= init;
		InputManager.onPlayerClicked -= playerClick;
		InputManager.onMoveHorizontal -= playerMove;
		InputManager.onFingerLifted -= playerLift;
	}

    /// <summary>
    /// Also registers this instance in GameManager. oriMoveSpeed keeps the configured speed so it
    /// can be restored after a chase.
    /// </summary>
    public void init()
    {
        GameManager.ZmoveCont = this;
		moveSpeed = GameManager.ZplaySet.CharMoveSpeed;
		clickMoveSpeed = GameManager.ZplaySet.CharClickSpeed;
		aimingSound = GameManager.ZplaySet.AimingSound;
		oriMoveSpeed = moveSpeed;

		canMove = GameManager.ZplayMan.useMove;
    }

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {

		// The target is only picked up once the ball's z is at or below 0. Until then auto
		// movement is left as it was.
		if(chasingBall && ballInScene != null)
        {
			if(ballInScene.transform.position.z <= 0)
            {
				targetPostX = ballInScene.transform.position.x;
				isAutoMove = true;
                
			}
		}
	}

	void playerClick(Vector2 position)
    {
		// The squared screen distance is compared directly with clickRadius, so that value acts as
		// a squared pixel radius. It is read from an InputManager on this same object. Aiming
		// starts only in the Aiming state.
		if((Vector2.SqrMagnitude(position - (Vector2)Camera.main.WorldToScreenPoint(transform.position)) <= GetComponent<InputManager>().clickRadius) 
		   && SceneManager.GameState == GameManager.gameState.Aiming)
        {
			aimingShoot(); // activate aiming mode
		}
	}


	void playerMove(float direction)
    {
		if(isPlayerMove)
        {
			Vector3 lateralMovement = Vector3.right * direction * moveSpeed * Time.deltaTime;
            // && binds tighter than ||, so a step is allowed right while x < 8 or left while x >
            // -8. A direction of 0 fails both tests and only resets the Horizontal parameter.
            if(transform.position.x< 8 && direction >0 || transform.position.x > -8 && direction <0)
            {
			    transform.Translate(lateralMovement);
				if(GameManager.ZplayMan.playerAnim != null)
                {
					GameManager.ZplayMan.playerAnim.SetFloat("Horizontal", direction);
				}
            }
            else
            {
				if(GameManager.ZplayMan.playerAnim != null)
                {
					GameManager.ZplayMan.playerAnim.SetFloat("Horizontal", 0);
				}
            }
		}
	}
	void playerLift(Vector2 targetPost)
    {
		// Lifting the finger sends a zero step, which stops the walk animation.
		playerMove(0);
	}

	public void autoChaseBall(bool isChase)
    {
		if(isChase)
        {
			chasingBall = isChase;
			isPlayerMove = true;
			// Chase mode speeds movement up fifteen times; passing false puts back the speed saved
			// in init.
			moveSpeed *= 15;
			ballInScene = GameObject.FindGameObjectWithTag("Ball");
		}
        else
        {
			chasingBall = isChase;
			moveSpeed = oriMoveSpeed;
		}
	}
	

	void FixedUpdate()
    {
		//check if is possible to move
		if(isPlayerMove && canMove)
        {
			// Clamps the target to ±9 before steering.
			if(targetPostX > moveBoundary)
            {
				targetPostX = moveBoundary;
			}
			if(targetPostX < -moveBoundary)
            {
				targetPostX = -moveBoundary;
			}
			changeX = targetPostX - transform.position.x;
			if(isAutoMove)
            {
				// Steering stops within 0.5 units of the target. Example: target 5, x 0,
				// fixedDeltaTime 0.02, clickMoveSpeed 10 gives 5 × 0.02 × 10 = 1. That is clamped
				// to 1, passes the 0.8 slide test and is passed to playerMove as a full step.
				if(changeX >= 0.5f || changeX <= -0.5f)
                {
					changeX = changeX * Time.fixedDeltaTime * clickMoveSpeed;
					changeX = Mathf.Clamp(changeX, -1.0f, 1.0f);
                    if((changeX>0.8f || changeX< -0.8f) && GameManager.ZplayMan.playerAnim != null)
                    {
                        GameManager.ZplayMan.playerAnim.SetTrigger("Slide");
                    }
					// Inside FixedUpdate, Unity returns the fixed step as Time.deltaTime, so
					// playerMove scales by the physics rate here.
					playerMove(changeX);
				}
                else
                {
					if(isAutoMove)
                    {
						isAutoMove = false;
						playerMove(0);
					}
				}
			}
		}
	}

	public void aimingShoot()
    {
		GameManager.ZplayMan.aimingMode(false);
		// Stops auto movement so FixedUpdate no longer steers toward the old target once aiming
		// begins.
		isAutoMove = false;
		GameManager.AudioPlay(aimingSound);
	}
}
