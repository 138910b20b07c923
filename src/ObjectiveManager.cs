/*
 * Tracks one level's win and loss conditions. Start reads the level's comma-separated arguments
 * into a target score, time limit and running level number, and the SceneManager.onInitialized
 * event then fills the objective labels. During play, checkPlayerLife either respawns the player
 * or starts dying, and checkEnemyCount starts the bonusMode coroutine. bonusMode clears enemies
 * and blockers, then countScore and delayedWin either run the countingScore tally that awards up
 * to three stars and cocoa, or, in endless mode, raise the cycle and restart the level. The
 * isWinning and isLosing flags keep each outcome from starting twice.
 */
using UnityEngine;
using System.Collections;

public class ObjectiveManager : MonoBehaviour {
	/// <summary>
	/// Booster flags read by checkBoosterLogic and StartReplaying; haveDisruptor makes each kill in
	/// checkEnemyCount also lower enemyLeft.
	/// </summary>
	public bool extraLife,maxPower,doubleBounce,haveDisruptor;
	public string levelDescription;
	public string objectDescription;
	public enum BBBGameType{
		TutorialMoving = 1 ,
		TutorialAiming = 2,
		TutorialBounce = 3,
		NormalGame = 4,
		BossBattle = 5,
		EndlessMode = 6,
		BossRush = 7,
		Minigame = 9,
	};
	public BBBGameType currentGameType;
	public int ballCount;
	public AudioClip winSound;
	/// <summary>
	/// targetScore1 holds the first argument, a level index or -1 to -3 for endless; targetScore2
	/// is the star-3 threshold, or the saved highscore in endless.
	/// </summary>
	public int ObjectiveType,objectLeft,enemyLeft,targetScore1,targetScore2;
	public int lifeLeft = 3;
	public float targetTime;
	public bool isCounting;
	SceneManager sceneMan;
	ScoreCounter sCounter;
	[SerializeField]
	string[] argueList;
	int enemyCounter,enemyKilled;
	public int levelRealNumber;
	bool endlessMode;
	public int endlessCycle = 1;//set which endless cycle of the boss, limit to 15
	/// <summary>
	/// Starts as the negative first argument; updateObjective then maps -1, -2 and -3 to 1, 2 and
	/// 3, the matching highScore key.
	/// </summary>
	int highScoreType;
	public AudioClip star1Sound;
	public AudioClip star2Sound;
	public AudioClip star3Sound;
	public AudioClip countingSound;
	/// <summary>
	/// isWinning blocks a second bonusMode; isLosing blocks a second death until adjustLifeCounter
	/// adds lives from zero.
	/// </summary>
	bool isWinning,isLosing;
	int enemyStartCount;
	/// <summary>
	/// Set by PlayerManager.isDying so checkBallCount does not take a second life for the same
	/// fall; StartReplaying clears it.
	/// </summary>
	public bool isFallDown;
	GooglePlayIntegration intergrate;
	void OnEnable()
	{
		SceneManager.onInitialized += init;//start update objective after init
	}
	
	void OnDisable()
	{
		SceneManager.onInitialized -= init;
	}
	// Use this for initialization
	void Start () {
		intergrate = BBBSingleton.instance.GetComponent<GooglePlayIntegration>();
		sceneMan = transform.GetComponent<SceneManager>();
		sceneMan.objectMan = this;
		GameManager.ZobjectMan = this;
		
		// Expects at least three comma-separated integers, e.g. "5,120,30000" gives targetScore1
		// 5, targetTime 120 and targetScore2 30000; int.Parse throws on a non-numeric entry.
		if (MadLevelManager.MadLevel.arguments != null && MadLevelManager.MadLevel.arguments != string.Empty)
		{
			argueList = MadLevelManager.MadLevel.arguments.Split(',');

			if (argueList[0] != null)
			{
				targetScore1 = int.Parse(argueList[0]);
				if (targetScore1 <= -1){
					endlessMode = true;
					highScoreType = targetScore1;
				}
				
			}
			if (argueList[1] != null)
			{
				// Parsed as an int but stored as a float, and also seeds the static
				// TimeCounter.secondLeft.
				targetTime = int.Parse(argueList[1]);
				TimeCounter.secondLeft = targetTime;
			}
			if (argueList[2] != null)
			{
				targetScore2 = int.Parse(argueList[2]);
			}
		}
		string pageName = MadLevelManager.MadLevel.currentGroupName;
		string chapterName = Application.loadedLevelName;
		// Builds a running level number: each chapter adds 30 and its Night scene adds 15, so
		// "Chapter 2" in Chapter2-Night with first argument 7 gives 52; other group names leave it
		// unchanged.
		switch (pageName){
		case"Chapter 1":
			levelRealNumber = targetScore1;
			if(chapterName == "Chapter1-Night"){
				levelRealNumber +=15;
			}
			break;
		case "Chapter 2":
			levelRealNumber = targetScore1+30;			
			if(chapterName == "Chapter2-Night"){
				levelRealNumber +=15;
			}
			break;
		case "Chapter 3":
			levelRealNumber = targetScore1+60;	
			if(chapterName == "Chapter3-Night"){
				levelRealNumber +=15;
			}
			break;
		}
	}

	void init(){
		updateObjective();
	}
	/// <summary>
	/// Zero tagged balls costs a life and zero tagged enemies starts bonusMode, each skipped once a
	/// win is under way.
	/// </summary>
	void objectiveChecker(){
		GameObject[] ballInScene = GameObject.FindGameObjectsWithTag("Ball");
		ballCount = ballInScene.Length;
		if(ballCount <= 0 && isWinning == false){
			checkPlayerLife();
		}
		GameObject[] enemyInScene = GameObject.FindGameObjectsWithTag("Enemy");//get all enemy
		enemyLeft = enemyInScene.Length;
		if(enemyLeft <= 0 && isWinning == false){

			isWinning = true;
			StartCoroutine("bonusMode");

		}
	}
	/// <summary>
	/// A positive enemyLeft makes a NormalGame with enemyCounter equal to it; zero makes a
	/// BossBattle with enemyCounter fixed at 20, which later code reads as the boss marker.
	/// </summary>
	public void updateObjective(){
		if(endlessMode == false){
			string cLevelName = MadLevelManager.MadLevel.currentLevelName;
			GameManager.ZguiMan.levelName.text = cLevelName;
			if(enemyLeft > 0){
				GameManager.ZguiMan.levelObject.text = "Enemy Left : " + enemyLeft.ToString();
				enemyCounter = enemyLeft;
				currentGameType = BBBGameType.NormalGame;
			}else{
				GameManager.ZguiMan.levelObject.text = "Defeat the boss.";
				enemyCounter = 20;
				currentGameType = BBBGameType.BossBattle;
			}
			GameManager.ZguiMan.levelObject2.text = "Time Limit : " + targetTime.ToString() + " seconds.";
			GameManager.ZguiMan.levelObject3.text = "Target Score : " + targetScore2.ToString();
			GameManager.ZguiMan.lifeCounter.setLifeCount(lifeLeft); // show life counter
			// sCounter is assigned only here, so countingScore needs a non-endless updateObjective
			// to have run first.
			sCounter = GameManager.ZguiMan.sCounter;
		}else{
			GameManager.ZguiMan.levelName.text = "Endless Mode";
			GameManager.ZguiMan.levelObject.text = "Survive!";
			GameManager.ZguiMan.levelObject2.text = "Time Limit : " + targetTime.ToString() + " seconds.";
			// Each endless variant shows its own saved best; other negative values keep the
			// argument's targetScore2.
			switch (targetScore1){
			case -1:
				targetScore2 = PlayerPrefs.GetInt("highScore1",0);
				highScoreType = 1;
				break;
			case -2:
				targetScore2 = PlayerPrefs.GetInt("highScore2",0);
				highScoreType = 2;
				break;
			case -3:
				targetScore2 = PlayerPrefs.GetInt("highScore3",0);
				highScoreType = 3;
				break;
			}
			
			GameManager.ZguiMan.levelObject3.text = "Highscore: " + targetScore2.ToString();
			currentGameType = BBBGameType.EndlessMode;
		}
	}

	/// <summary>
	/// Adds two lives (capped at 5 by adjustLifeCounter), 60 power and a kick multiplier of 2,
	/// showing the banner if any booster is set.
	/// </summary>
	public void checkBoosterLogic(){
		if(extraLife == true){
			GameManager.ZobjectMan.adjustLifeCounter(2);
			Debug.Log("booster life called");
		}
		if(maxPower == true){
			GameManager.ZplayMan.powerMan.addPower(60); // to increase max power
			Debug.Log("booster power called");
		}
		if(doubleBounce == true){
			GameManager.ZplayMan.kickCont.kickBonusMultiplier = 2;
			Debug.Log("booster bounce called");
		}
		if(extraLife == true || maxPower == true || doubleBounce == true){
			GameManager.ZguiMan.showPowerText("BOOSTER ACTIVATED!!");
		}
	}

	public void checkBallCount(){
		// A win or loss in progress, or a fall already handled by isDying, skips the life loss.
		if(ballCount <= 0 && isWinning == false && isLosing == false && isFallDown == false){
			Debug.Log("ball is gone");
			checkPlayerLife();
		}
	}
	/// <summary>
	/// Adds lives capped at 5, clearing isLosing when reviving from zero. While Playing or Aiming
	/// the display shows one fewer, since one life is in use: 3 plus 2 while Aiming shows 4.
	/// </summary>
	public void adjustLifeCounter(int lifeCount){
		if(lifeLeft == 0 && isLosing == true){
			isLosing = false;
		}
		lifeLeft += lifeCount;
		if(lifeLeft > 5){
			lifeLeft = 5;
		}
		if(SceneManager.GameState == GameManager.gameState.Playing || SceneManager.GameState == GameManager.gameState.Aiming){
			GameManager.ZguiMan.lifeCounter.setLifeCount(lifeLeft - 1);
		}else{
			GameManager.ZguiMan.lifeCounter.setLifeCount(lifeLeft);
		}
	}
	public void updateLifeIndicator(){
		GameManager.ZguiMan.lifeCounter.setLifeCount(lifeLeft);
	}
	/// <summary>
	/// At zero lives it plays the death animation, saves the endless highscore and calls StartDying
	/// after 0.5 s; otherwise it freezes control, clears balls and re-aims after 2 s.
	/// </summary>
	public void checkPlayerLife(){
		Debug.Log("reduce life");
		lifeLeft--;
		GameManager.ZguiMan.lifeCounter.setLifeCount(lifeLeft);
		if(lifeLeft <= 0 && isLosing == false)
		{
			GameManager.ZplayMan.dying(true);
			if(endlessMode){
				BBBSingleton.checkHighScore(highScoreType, GameManager.ZguiMan.totalScore);
			}
			isLosing = true;
			Invoke("StartDying",0.5f);
		}else 
		if(lifeLeft > 0){
			SceneManager.changeGameState(GameManager.gameState.Uncontrollable);
			ClearScreen();
			Invoke("StartReplaying",2);

		}//have life
	}
	void StartReplaying(){
		GameManager.ZobjectMan.isFallDown = false;
		if(maxPower == true){
			GameManager.ZplayMan.powerMan.addPower(60); // to increase max power
		}
		GameManager.ZsceneMan.StartAiming();
	}
	/// <summary>
	/// Called per kill; bonusMode starts once, when enemyLeft is at most 1 or kills reach
	/// enemyCounter.
	/// </summary>
	public void checkEnemyCount(){
		enemyKilled++;
		if(haveDisruptor == true){
			enemyLeft--;
		}

		
		if(enemyLeft <= 1 && isWinning == false){
				isWinning = true;
				StartCoroutine("bonusMode");
		}else if(enemyKilled >= enemyCounter && isWinning == false){
			isWinning = true;
			StartCoroutine("bonusMode");
		}
	}

	/// <summary>
	/// Time scale is forced back to 1 so the WaitForSeconds delays below run at normal pace;
	/// enemies vanish at once, blockers 0.1 s apart after their bonusDrop.
	/// </summary>
	IEnumerator bonusMode(){
		ClearScreen();//clear screen first
		Time.timeScale =1f;
		GameObject[] enemyInScene = GameObject.FindGameObjectsWithTag("Enemy");
		
		if(enemyInScene.Length >= 1){
			for (int i= 0; i < enemyInScene.Length;i++){
				GameObject enemy = enemyInScene[i];
				
				if(enemy != null){
					PathologicalGames.PoolManager.Pools["LevelDesign"].Despawn(enemy.transform);	
				}
			}
		}	
		GameObject[] boxesInScene = GameObject.FindGameObjectsWithTag("Blocker");
		if(boxesInScene.Length >= 1){

			for (int i= 0; i < boxesInScene.Length;i++){
				GameObject blocker = boxesInScene[i];
				yield return new WaitForSeconds(0.1f);
				if(blocker != null){
					blocker.GetComponent<BlockerScript>().bonusDrop();
					PathologicalGames.PoolManager.Pools["LevelDesign"].Despawn(blocker.transform);	
				}
			}
			yield return new WaitForSeconds(3);
		}
		
		countScore ();
	}
	/// <summary>
	/// Locks input and state, puts the player at a fixed win spot and calls delayedWin after 2 s;
	/// only normal levels play the win camera, animation and sound.
	/// </summary>
	public void countScore(){
		GameManager.ZplayMan.disableInput();
		Time.timeScale =1f;
		GameManager.ZplayMan.transform.localPosition = new Vector3(0f,0.75f,-4);
		SceneManager.GameState = GameManager.gameState.Uncontrollable;
		Invoke("delayedWin",2);
		if(endlessMode == false){
			sceneMan.camAnim.SetTrigger("WinPan");
			GameManager.ZplayMan.playerAnim.SetTrigger("Win");
			GameManager.AudioPlay(winSound);//play winning sound
		}
		
	}

	/// <summary>
	/// Endless mode loops: the cycle rises, isWinning resets so the next round can win, and the
	/// level restarts.
	/// </summary>
	void delayedWin(){
		if(endlessMode == false){
			BBBSingleton.instance.lastLevelStar = 0;//reset star count
			StartCoroutine("countingScore");
		}else{
			endlessCycle++;
			isWinning = false;
			GameManager.ZlevelMan.restartLevel();
			
		}
	}
	/// <summary>
	/// Sets stars before the tally: no enemies left, time left, and a projected score reaching
	/// targetScore2. The projection adds 1000 per enemy destroyed (20 for a boss), 10 per second
	/// and 10000 per life: score 5000, 8 of 10 enemies, 30 s and 2 lives give 33300, so cocoa is 3
	/// by integer division.
	/// </summary>
	void speedCount(){
		if(enemyLeft <= 0){
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_1",true);
			MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName,true);
			BBBSingleton.instance.lastLevelStar +=1;
		}
		if(targetTime - GameManager.ZsceneMan.timeCounter > 0){
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_2",true);
			BBBSingleton.instance.lastLevelStar +=1;
		}
		int tempScore = GameManager.ZguiMan.currectScore + ((enemyCounter == 20 ? enemyCounter : enemyCounter - enemyLeft) *1000) + 
			((int) (targetTime - GameManager.ZsceneMan.timeCounter) * 10) + (lifeLeft * 10000);
		if(tempScore >= targetScore2){
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_3",true);
			BBBSingleton.instance.lastLevelStar +=1;
		}
		int cocoaCount = tempScore / 10000;
		BBBSingleton.instance.baseCocoaCount = cocoaCount;
	}
	/// <summary>
	/// Animates the enemy, time and life bonuses into currectScore with sounds and tweens, showing
	/// each star as earned; achievements and star data are set first.
	/// </summary>
	IEnumerator countingScore(){
		checkWinLogic();
		speedCount();
		GameManager.ZguiMan.toggleGamePlayScreen(false);
		ClearScreen();
		sCounter.scoreLabel.text = string.Empty;
		sCounter.timeLabel.text = string.Empty;
		sCounter.scoringCounter.GetComponent<TweenScale>().ResetToBeginning();
		sCounter.scoringCounter.GetComponent<TweenScale>().PlayForward();
		sCounter.scoringCounter.text = "Total Score : " + GameManager.ZguiMan.currectScore.ToString();
		GameManager.ZguiMan.toggleGameWinScreen(true);
		string enemyDisplay = string.Empty;
		if(enemyCounter == 20){
			enemyDisplay = "Boss";
		}
		else
		{
			// enemyCounter becomes the number destroyed, which the bonus loop and the score
			// addition below use.
			enemyCounter-= enemyLeft;
			enemyDisplay = enemyCounter.ToString();
		}
		sCounter.scoreLabel.text = "Enemy destroyed : " + enemyDisplay;
		BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.PlayOneShot(countingSound);
		sCounter.scoreLabel.GetComponent<TweenScale>().ResetToBeginning();
		sCounter.scoreLabel.GetComponent<TweenScale>().PlayForward();
		yield return new WaitForSeconds(1);
		for(int i= 0;i < enemyCounter;i++){
			
			sCounter.scoreLabel.text = "Enemy Bonus : " + (i+1) * 1000;
			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.PlayOneShot(countingSound);
			sCounter.scoreLabel.GetComponent<TweenScale>().ResetToBeginning();
			sCounter.scoreLabel.GetComponent<TweenScale>().PlayForward();
			yield return new WaitForSeconds(0.2f);
		}
		GameManager.ZguiMan.currectScore +=(enemyCounter *1000);
		sCounter.scoringCounter.GetComponent<TweenScale>().ResetToBeginning();
		sCounter.scoringCounter.GetComponent<TweenScale>().PlayForward();
		sCounter.scoringCounter.text = "Total Score : " + GameManager.ZguiMan.currectScore.ToString();

		if(enemyLeft == 0){
			//win
			Debug.Log("win");
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_1",true);
			MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName,true);
			sCounter.displayStar(1);
			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.PlayOneShot(star1Sound);
		}
		yield return new WaitForSeconds(0.5f);
		float timeBonus = targetTime - GameManager.ZsceneMan.timeCounter;
		float currentTime = 0;
		sCounter.timeLabel.text = "Time Left : " + (int) timeBonus;
		// Counts up in 20 steps of timeBonus/20, 0.05 s apart; with no time left the loop and the
		// time bonus are skipped.
		while (currentTime < timeBonus)
		{
			yield return new WaitForSeconds(0.05f);
			currentTime+=(timeBonus/20);
			sCounter.timeLabel.text = "Time Bonus : " + (int) currentTime * 10;
			sCounter.timeLabel.GetComponent<TweenScale>().ResetToBeginning();
			sCounter.timeLabel.GetComponent<TweenScale>().PlayForward();
			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.PlayOneShot(countingSound);
		}
		if(timeBonus > 0){
			GameManager.ZguiMan.currectScore +=((int) timeBonus) * 10;
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_2",true);
			sCounter.displayStar(2);
			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.PlayOneShot(star2Sound);
		}
		yield return new WaitForSeconds(0.2f);
		sCounter.scoringCounter.text = "Life Bonus : " + lifeLeft + " x 10000";
		yield return new WaitForSeconds(0.5f);
		for(int i= lifeLeft;i > 0;i--){
			GameManager.ZguiMan.currectScore += 10000;
			sCounter.scoringCounter.GetComponent<TweenScale>().ResetToBeginning();
			sCounter.scoringCounter.GetComponent<TweenScale>().PlayForward();
			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.PlayOneShot(countingSound);
			sCounter.scoringCounter.text = "Total Score : " + GameManager.ZguiMan.currectScore.ToString();
			yield return new WaitForSeconds(0.2f);
		}
		// Star 3 compares the final running score, after all bonuses, with targetScore2.
		if(GameManager.ZguiMan.currectScore >= targetScore2){
			MadLevelManager.MadLevelProfile.SetLevelBoolean(MadLevelManager.MadLevel.currentLevelName,"star_3",true);
			sCounter.displayStar(3);
			BBBSingleton.instance.transform.GetComponent<BBBAudioManager>().Asource.PlayOneShot(star3Sound);
		}
	}

	public void StartDying(){
		sceneMan.StartDying ();
	}
	public void ClearScreen(){
		//clear all activate
		
		GameObject[] bulletInScene = GameObject.FindGameObjectsWithTag("Bullet");
		foreach (GameObject bullet in bulletInScene) {
			PathologicalGames.PoolManager.Pools["GameSingleton"].Despawn(bullet.transform);		
		}	
		GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
		for (int i = 0; i < balls.Length; i++) {
			PathologicalGames.PoolManager.Pools["GameSingleton"].Despawn(balls[i].transform);
		}
	}

	/// <summary>
	/// Grants the milestone achievement for the running level number; levels 30 and 60 also unlock
	/// the next chapter's first level.
	/// </summary>
	public void checkWinLogic(){
		switch (levelRealNumber){
		case 15:
			intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Levels15);
			break;
		case 30:
			intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Levels30);
			MadLevelManager.MadLevelProfile.SetLocked("Level 31",false);
			break;
		case 45:
			intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Levels45);			
			break;
		case 60:
			intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Levels60);		
			MadLevelManager.MadLevelProfile.SetLocked("Level 61",false);			
			break;
		case 75:
			intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Levels75);
			break;	
		case 90:
			intergrate.ActivateAchievement(GooglePlayIntegration.AchievementNames.Levels90);
			break;										
		}
	}
}
