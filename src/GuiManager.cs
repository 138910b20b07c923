/*
 * Runs the in-game UI: it switches between the screens in ScreenList, shows pooled pop-up text for
 * power-ups and scores, counts the displayed score up in steps, and turns on-screen button presses
 * into calls on GameManager.ZinputMan. Start registers this object as GameManager.ZguiMan and
 * hides every screen. BBBSingleton.controlType picks the input mode: 2 shows the button panel and
 * enables held-arrow polling in Update, any other value hides it. The screen toggles assume a
 * fixed order in ScreenList: game over, win, gameplay, pause, shop.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

public class GuiManager : MonoBehaviour 
{

	public BlackFader fader;
	public GameObject tutorialScreen;
	public GameObject objectiveScreen;
	public UILabel levelName;
	public UILabel levelObject;
	public UILabel levelObject2;
	public UILabel levelObject3;
	public GameObject scorePrefab;
	public GameObject powerupText;
	public SceneManager sceneMan;

	public int currectScore;	
	public int totalScore;

	public UISlider powerbar;
	public UISlider lifebar;
	public UILabel lifeLabel;

	public LifeCounter lifeCounter;

	public UILabel scoreLabel;
	public UILabel scoreLabel2;
	public ScoreCounter sCounter;
	
	public GameObject[] ScreenList;

	public GameObject ButtonMode;

	/// <summary>
	/// Remembers, by ScreenList index, which screens were open when the game was paused so they can
	/// be reopened on resume; its five slots match the five screens.
	/// </summary>
	private GameObject[] tempList;

	private int score;

    private bool useButton;
    public bool buttonUp;

    private bool leftDown;
    private bool rightDown;

    public bool buttonDown = true;

    private void Start()
    {
		sceneMan = GameObject.Find ("SceneManager").GetComponent<SceneManager>();
		GameManager.ZguiMan = this;
        scoreLabel.text = currectScore.ToString();
        scoreLabel2.text = currectScore.ToString();
		tempList = new GameObject[5];
		fader.gameObject.SetActive(true);
		displayControlButton();
		clearAllScreen();
		fader.gameObject.SetActive(true);
	}

	public void switchToButton()
	{
		BBBSingleton.controlType = 2;
		displayControlButton();
	}
	public void switchToTouch()
	{
		BBBSingleton.controlType = 1;
		displayControlButton();
	}
	public void displayControlButton()
	{
		// Any controlType other than 2 counts as touch mode and hides the button panel.
		if (BBBSingleton.controlType != 2) 
		{
			ButtonMode.SetActive (false);
		} 
		else 
		{
			useButton = true;

            ButtonMode.SetActive (true);
		}
		// ZinputMan may not be registered yet on the first call from Start, so the input manager
		// is told about the change only once it exists.
		if(GameManager.ZinputMan != null)
		{
			GameManager.ZinputMan.changeInputType();
		}
	}

	/// <summary>
	/// Pausing hides every open screen and stores it in tempList at the same index; resuming
	/// reopens each stored screen and clears its slot, so a second resume does nothing. The pause
	/// screen at index 3 is then shown or hidden to match.
	/// </summary>
	public void togglePausedScreen(bool toggle)
	{
        if (toggle)
        {
            for (int i = 0; i < ScreenList.Length; i++)
            {
                if (ScreenList[i].activeSelf == true)
                {
                    tempList[i] = ScreenList[i];
                    tempList[i].SetActive(false);
                }
            }
		}
		else
		{
			for( int i = 0; i < tempList.Length; i++)
            {
                if (tempList[i] != null)
                {
                   tempList[i].SetActive(true);
					tempList[i] = null;
                }
            }
        }
		ScreenList [3].SetActive (toggle);
	}

	public void toggleGameOverScreen(bool toggle)
	{
		ScreenList [0].SetActive (toggle);
	}

	public void toggleGameWinScreen(bool toggle)
	{
		ScreenList [1].SetActive (toggle);
	}

	public void toggleGamePlayScreen(bool toggle)
	{
		ScreenList [2].SetActive (toggle);
	}

	public void toggleGameShopScreen(bool toggle)
	{
		ScreenList [4].SetActive (toggle);
	}

	public void showPowerText(string desc)
	{
		// Each pop-up is taken from the UIPool pool and returned to it one second later instead of
		// being destroyed.
		Transform temp = PoolManager.Pools["UIPool"].Spawn(powerupText, transform);
		
		temp.localPosition = Vector3.zero;
		temp.GetComponentInChildren<UILabel>().text = desc;

		PoolManager.Pools["UIPool"].Despawn(temp, 1f);
	}

    public void showScore(int count, Vector3 spawnPos)
    {

        Transform temp = PoolManager.Pools["UIPool"].Spawn(scorePrefab, Vector3.zero, Quaternion.identity, transform);

        // The despawn is delayed by one second, so setting the position and text below still
        // affects the visible pop-up.
        PoolManager.Pools["UIPool"].Despawn(temp, 1f);
        
        
        temp.localPosition = spawnPos;
        Debug.Log(temp.localPosition);
        // Each count is worth 100 points, e.g. count 2 adds 200 to totalScore and starts the
        // counter animation with 200.
        score = count * 100;
        totalScore += score;
        temp.GetComponentInChildren<UILabel>().text = score.ToString();

        temp.gameObject.SetActive(true);

        StartCoroutine("calculateScore", score);

    }

    /// <summary>
    /// Adds the points to currectScore in about sixths, one step every 0.3 seconds, pulsing the
    /// label each time. For 200 the step is 33: six steps bring the remainder to 2, and a seventh
    /// adds those 2, so the label reaches its final value after seven updates.
    /// </summary>
    IEnumerator calculateScore(int temp)
    {
        int step = temp / 6;
        while (temp > 0)
        {
            if (temp >= step)
            {
                currectScore += step;
                temp -= step;
            }
            else
            {
                currectScore += temp;
                temp = 0;
            }
            scoreLabel.text = currectScore.ToString();

            scoreLabel.transform.GetComponent<TweenScale>().ResetToBeginning();
            scoreLabel.transform.GetComponent<TweenScale>().PlayForward();

            yield return new WaitForSeconds(.3f);
        }
    }

	public void clearAllScreen()
	{
		for(int i = 0; i < ScreenList.Length; i++)
		{
			ScreenList[i].SetActive(false);
		}
	}

    void Update()
    {

        // While exactly one arrow button is held the matching press is sent every frame; holding
        // both sends neither. Releases are sent once from leftButtonDown and rightButtonDown.
        if (useButton)
        {
            if (leftDown && !rightDown)
            {
                GameManager.ZinputMan.leftArrowPressed(true);
            }
            else if (rightDown && !leftDown)
            {
                GameManager.ZinputMan.rightArrowPressed(true);
            }
        }
    }

	public void specialDown()
	{
		GameManager.ZinputMan.specialButtonDown();
	}
	public void specialUp()
	{
		GameManager.ZinputMan.specialButtonUp();
	}
  
	public void shootDown()
	{
        GameManager.ZinputMan.bothButtonDown();
	}

    public void shootUp()
    {
        GameManager.ZinputMan.bothButtonUp();
    }

    /// <summary>
    /// Stores the held state for Update; only the release is forwarded immediately, since presses
    /// are repeated each frame by Update.
    /// </summary>
    public void leftButtonDown(bool isDown)
    {
        leftDown = isDown;

        if (!isDown)
        {
            GameManager.ZinputMan.leftArrowPressed(false);
        }
    }

    public void rightButtonDown(bool isDown)
    {
        rightDown = isDown;

        if (!isDown)
        {
            GameManager.ZinputMan.rightArrowPressed(false);
        }
    }
}
