/*
 * Drives the level flow through the shared GameState. Start registers the scene and, if
 * onInitialized has listeners, calls StartInitialization after 1.5 s; that method broadcasts the
 * event. finishInitialization either plays the intro or aims at once, then starts a one-second
 * tick. Later calls move the game to Aiming, Playing on a shot and Uncontrollable on death, with
 * changes announced through gameStateChange.
 */
using UnityEngine;
using System.Collections;

using BBBCamera;
using BBBLevel;
using BBBManager;
using BBBObjective;
using BBBInput;
using BBB.Audio;

public class SceneManager : MonoBehaviour
{
	public bool useTutorial;
	public Camera mainCamera;

	public delegate void OnInitialization();
	public static event OnInitialization onInitialized;

	public delegate void OnFinished();
	public static event OnFinished onFinished;

	/// <summary>
	/// This field is static and shared by all scripts. Assigning it directly raises no
	/// gameStateChange; changeGameState sets it and raises the event.
	/// </summary>
	public static GameManager.gameState GameState;

	public delegate void OnGameStateChanged();
	public static event OnGameStateChanged gameStateChange;

	public delegate void MainGameLooped();
	public static event MainGameLooped mGameLoop;


	public PlayerManager playerMan;
	public CollectableManager collectMan;
	public ObjectiveManager objectMan;

	public Animator camAnim;
	public int comboCount;
	public float timeCounter;
	/// <summary>
	/// Keeps the state from before a pause so PauseGame(false) can restore it.
	/// </summary>
	GameManager.gameState temp;
	public AudioClip readySound;

	public bool isSceneReady;
	/// <summary>
	/// Ensures checkBoosterLogic runs only on the first StartAiming of this scene, not again after
	/// a continue.
	/// </summary>
	bool boosterUsed;

	void OnEnable()
	{

	}
	void OnDisable()
	{
	}

	// Use this for initialization
	void Start()
	{
		GameManager.ZaudioMan = BBBSingleton.instance.GetComponent<BBBAudioManager>();

		GameManager.ZsceneMan = this;
		BBBSingleton.retryCount = 1;
		GameState = GameManager.gameState.Paused;
		camAnim = GetComponent<Transform>().GetComponent<Animator>();
		// StartInitialization calls onInitialized without a null check, so it is scheduled only
		// when a listener exists. With none, the scene stays Paused.
		if(onInitialized!=null)
		{
			Time.timeScale = 1.0f;
			Invoke("StartInitialization",1.5f);
		}
	}

	public void StartInitialization()
	{
		changeGameState(GameManager.gameState.Initialization);
        // Restores the physics step that StartDying lowers to 0.01.
        Time.fixedDeltaTime = 0.02f;
        GameManager.GlobalSpeed = 1.0f;

        mainCamera = GetComponent<Transform>().GetComponentInChildren<Camera>(); 
		
		if (GameManager.ZguiMan.fader != null)
		{
			GameManager.ZguiMan.fader.toggleFader(0.0f);
		}
		
		onInitialized();
		timeCounter = 0f;
		isSceneReady = true;
	}

	public void finishInitialization()
	{
		// On the first cycle this plays the camera intro and shows the tutorial or objective
		// screen. On later cycles it enables input and starts aiming at once.
		if (GameManager.ZobjectMan.endlessCycle == 1)
		{
			camAnim.SetTrigger("Initialize");
			GameManager.ZplayMan.playerAnim.SetTrigger("Ready");
			if(useTutorial)
			{
				GameManager.ZguiMan.tutorialScreen.SetActive(true);
			}
			else
			{
				GameManager.ZguiMan.objectiveScreen.SetActive(true);
			}
		}
		else
		{
            GameManager.ZplayMan.enableInput();
            StartAiming();
		}
		
		if (onFinished != null)
		{
			onFinished();
		}
		
		// start main game loop
		StopAllCoroutines();
		StartCoroutine("MainGameLoop");
	}

	/// <summary>
	/// Each pass waits one scaled second and then restarts itself, so timeCounter counts seconds
	/// spent in Playing or Dramatic. While Time.timeScale is 0, the wait stalls.
	/// </summary>
	IEnumerator MainGameLoop()
	{
		if (GameState == GameManager.gameState.Playing || GameState == GameManager.gameState.Dramatic)
		{
		    if(mGameLoop!=null)
	        {
		    	mGameLoop();	
	        }
			timeCounter++;
		}
		yield return new WaitForSeconds(1);
		StartCoroutine("MainGameLoop");
    }

	void delayedWin()
	{
		GameManager.ZguiMan.toggleGamePlayScreen(false);
		GameManager.ZguiMan.toggleGameWinScreen(true);
		GetComponent<AudioSource>().PlayOneShot(GameManager.ZplaySet.WinSound);
	}

	/// <summary>
	/// The int is cast without a range check, so 5 becomes Dramatic.
	/// </summary>
	public static void changeGameState(int stateNumber)
	{
		GameState = (GameManager.gameState)stateNumber;
		if (gameStateChange != null)
		{
			gameStateChange();
		}
	}

	public static void changeGameState(GameManager.gameState state)
	{
		GameState = state;
		if (gameStateChange != null)
		{
			gameStateChange();

		}
	}

	public void PauseGame(bool isPaused)
	{
        GameManager.ZguiMan.togglePausedScreen(isPaused);
                
		if (isPaused)
		{
			// Example: pausing during Aiming stores Aiming, sets Paused and stops time. Unpausing
			// restores Aiming and broadcasts it again.
			temp = GameState;
			changeGameState(GameManager.gameState.Paused);
			Time.timeScale = 0.0f;
			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().BGMSource.Pause();
        }
		else
		{
			GameState = temp;
			changeGameState(GameState);
			Time.timeScale = 1.0f;
			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().BGMSource.UnPause();
        }
	}

	public void continueGame()
	{
        // retryCount counts this level's continues; Start sets it back to 1.
        BBBSingleton.retryCount+=1;
		BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().BGMSource.UnPause();
		Time.timeScale = 1.0f;
		GameManager.ZobjectMan.adjustLifeCounter(1);
		GameManager.ZguiMan.clearAllScreen();
        startCamera();
    }

    public void startCamera()
    {
        GameManager.AudioPlay(readySound);
        camAnim.SetTrigger("StartPan");
        Invoke("StartAiming", 2f);
    }

	public void StartAiming()
	{
		if(!boosterUsed)
		{
			GameManager.ZobjectMan.checkBoosterLogic();
			boosterUsed = true;
		}
		GameManager.ZinputMan.readPlayerInput = true;
		changeGameState(GameManager.gameState.Aiming);
		GameState = GameManager.gameState.Aiming;
		GameManager.ZplayMan.playerAnim.SetTrigger("Playing");
		comboCount = 0;
		GameManager.ZplayMan.aimingMode(true);
		GameManager.ZguiMan.toggleGamePlayScreen(true);

	}

		public void StartShooting()
	{
		GameManager.ZplayMan.playerAnim.SetTrigger("Attack");
		GameManager.ZplayMan.shootingMode(true);
		changeGameState(GameManager.gameState.Playing);
	}

	public void StartDying()
	{
        objectMan.ClearScreen();
		changeGameState(GameManager.gameState.Uncontrollable);
		Time.fixedDeltaTime = 0.01f;
		camAnim.SetTrigger(AnimatorTrigger.Dying);
		
		GameManager.ZguiMan.toggleGamePlayScreen(false);
		GameManager.ZguiMan.toggleGameOverScreen(true);
        BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().BGMSource.Pause();
		GetComponent<AudioSource>().PlayOneShot(GameManager.ZplaySet.LoseSound);
    }

}
