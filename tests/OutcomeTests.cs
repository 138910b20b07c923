/*
 * Drives levels to their end and checks what the outcome screens show and what is saved: stars,
 * completion, unlocks, rewards, continues, endless high scores, boosters and the win screen's
 * buttons. Each test starts a level through LevelTest's shared steps. It pushes play forward with
 * touches, sent messages and frame steps, then asserts on UI texts, profile values and store
 * balances. WinLevelOne and LoseAllLives bundle the two endings, so theories can vary only what
 * happens before them. Both need a level that has already begun and is aiming or playing.
 */
using System;
using GooglePlayGames;
using MadLevelManager;
using UnityEngine;
using Xunit;

/// <summary>Jobs 27-29 and the in-level parts of 9, 10 and 16: win, lose, endless, boosters, continues, win screen.</summary>
public class OutcomeTests : LevelTest
{
	/// <summary>
	/// Reads a saved star flag from the profile under the key "star_" plus the number, so
	/// Star("Level 1", 3) reads "star_3" of Level 1.
	/// </summary>
	static bool Star(string level, int n) { return MadLevelProfile.GetLevelBoolean(level, "star_" + n); }

	/// <summary>Shoots, kills the level's only enemy and waits for the tally's last star.</summary>
	static void WinLevelOne()
	{
		Shoot();
		// The ball is stopped aside so the win comes from the damage sent next, not from where the
		// ball happens to fly.
		ParkBall();
		Run("send Grunt(Clone) takeDamage 2");
		Until(() => Active("WinScreen"), 10);
		// Callers read star flags and reward texts right after this, so the tally must have
		// finished counting.
		Run("wait 5");
	}

	/// <summary>Loses ball after ball until the game over screen shows.</summary>
	static void LoseAllLives()
	{
		// Loops on the live life count rather than a fixed number, so it also works after a
		// booster or continue has changed lives; after a continue that set lifeLeft to 1, one pass
		// is enough.
		while (Objective.lifeLeft > 0)
		{
			// After a lost ball there is no ball until play is back at aiming; without this wait
			// LoseBall's Shoot would tap outside aiming, get no ball and hand Place a null.
			if (Ball() == null) Until(() => State == GameManager.gameState.Aiming, 3);
			LoseBall();
		}
		// The game over screen must appear within a second of the last loss, or Until fails the
		// test.
		Until(() => Active("GameOverScreen"), 1);
		EngineHost.Step(1);
	}

	// Job 27
	[Fact]
	public void WinningTalliesTheBonusesAndSavesThreeStars()
	{
		Begin("Level 1");
		Shoot();
		ParkBall();
		Run("send Grunt(Clone) takeDamage 2");
		// The coin drop is checked within a second, before the longer wait for the win screen.
		Until(() => Shown("Coin(Clone)"), 1);
		Until(() => Active("WinScreen"), 10);
		Assert.False(Active("GameplayScreen"));
		// Winning removes every blocker left on the field.
		Assert.Empty(GameObject.FindGameObjectsWithTag("Blocker"));
		Run("wait 5");
		Assert.Equal("Enemy Bonus : 1000", Text("TallyScore"));
		Assert.StartsWith("Time Bonus : ", Text("TallyTime"));
		int total = GameManager.ZguiMan.currectScore;
		// 31000 is the target score Level 1's objective screen shows, and three stars are
		// expected, so the total must reach it.
		Assert.True(total >= 31000);
		Assert.Equal("Total Score : " + total, Text("TallyTotal"));
		Assert.True(Active("Star1") && Active("Star2") && Active("Star3"));
		Assert.True(Star("Level 1", 1) && Star("Level 1", 2) && Star("Level 1", 3));
		Assert.True(MadLevelProfile.GetLevelBoolean("Level 1", "completed"));
		// Three card picks are offered; the cocoa-doubling test shows one pick lowering this to 2.
		Assert.Equal("3", Text("RewardMoves"));
		// The cocoa reward is the total over 10000 with integer division: a total of 31500 gives
		// 3.
		Assert.Equal((total / 10000).ToString(), Text("RewardCocoa"));
	}

	/// <summary>
	/// Star 1 comes with any win; star 2 follows time left and star 3 the total against the target
	/// after the bonuses. Two lost lives leave the total short of 31000, losing star 3; a clock at
	/// its limit loses star 2, but the total still reaches the target.
	/// </summary>
	[Theory]
	[InlineData(2, false, true, false)] // two lives short of the target score
	[InlineData(0, true, false, true)] // no time left
	public void StarsNeedTimeLeftAndTheTargetScoreAfterTheBonuses(int livesLost, bool outOfTime, bool star2, bool star3)
	{
		Begin("Level 1");
		for (int i = 0; i < livesLost; i++)
		{
			LoseBall();
			// A new ball is only shot from aiming, so the next loss waits for it.
			Until(() => State == GameManager.gameState.Aiming, 3);
		}
		// Puts the time counter at the objective's target time, which this row treats as no time
		// left.
		if (outOfTime) GameManager.ZsceneMan.timeCounter = Objective.targetTime;
		WinLevelOne();
		Assert.True(Star("Level 1", 1) && Active("Star1"));
		Assert.Equal(star2, Star("Level 1", 2));
		Assert.Equal(star3, Star("Level 1", 3));
		Assert.Equal(star3, Active("Star3"));
	}

	[Theory]
	[InlineData("Level 15", "ACHIEVEMENT_ID_LEVELS_15", true, true)]
	[InlineData("Level 30", "ACHIEVEMENT_ID_LEVELS_30", false, true)]
	[InlineData("Level 60", "ACHIEVEMENT_ID_LEVELS_60", true, false)]
	public void EveryFifteenthLevelWonGivesAnAchievementAndThirtyAndSixtyUnlockTheNextChapter(string level, string achievement, bool locked31, bool locked61)
	{
		// Both next chapters are locked first so the assertions see whether this win unlocked
		// them: Level 30 opens Level 31, Level 60 opens Level 61, and Level 15 opens neither.
		MadLevelProfile.SetLocked("Level 31", true);
		MadLevelProfile.SetLocked("Level 61", true);
		Begin(level);
		// The boss is killed by a message rather than by play, so the test only depends on what
		// the win does.
		Run("send Boss(Clone) takeDamage 20");
		Until(() => Active("WinScreen"), 10);
		// A progress of 100 means the achievement is reported as fully reached.
		Assert.Equal(100.0, PlayGamesPlatform.Instance.Progress[achievement]);
		Assert.Equal(locked31, MadLevelProfile.GetLevelBoolean("Level 31", "locked"));
		Assert.Equal(locked61, MadLevelProfile.GetLevelBoolean("Level 61", "locked"));
	}

	[Fact]
	public void DoubledCocoaIsCreditedOnceAndACardSpendsMoves()
	{
		Begin("Level 1");
		WinLevelOne();
		int cocoa = int.Parse(Text("RewardCocoa"));
		// Doubling is applied to the reward shown on the win screen, before anything is credited.
		Run("click CocoaDoubler");
		Assert.Equal("Success! Your cocoa earned now are doubled", Text("CocoaDoublerText"));
		Assert.Equal((2 * cocoa).ToString(), Text("RewardCocoa"));
		Find<RewardButton>("Card1").hiddenNumber = 2; // +1 cocoa, one move
		Run("click Card1", "click Card1"); // the second click finds the collider disabled
		Assert.Equal(Find<RewardButton>("Card1").hiddenName, Find<UISprite>("Card1").spriteName);
		Assert.False(Find<BoxCollider>("Card1").enabled);
		Assert.Equal("2", Text("RewardMoves"));
		Assert.Equal((2 * cocoa + 1).ToString(), Text("RewardCocoa")); // doubled once
		// takeCocoa is sent twice to prove the reward is credited once: with a shown reward of 3,
		// doubling gives 6, the card makes 7, and the balance ends at 7, not 14.
		Run("send RewardDeck takeCocoa", "send RewardDeck takeCocoa");
		Assert.Equal(2 * cocoa + 1, Balance("currency_koko"));
		// After 1.5 seconds the balance is still unchanged and the shown reward has been emptied,
		// so no later step credits it again.
		Run("wait 1.5");
		Assert.Equal(2 * cocoa + 1, Balance("currency_koko"));
		Assert.Equal("0", Text("RewardCocoa"));
	}

	// Job 28
	[Fact]
	public void LosingTheLastLifeShowsTheGameOverScreenWithItsContinues()
	{
		Begin("Level 16");
		LoseAllLives();
		Assert.False(Active("GameplayScreen"));
		Assert.Equal(GameManager.gameState.Uncontrollable, State);
		Assert.Contains("LoseJingle", Find<AudioSource>("SceneManager").played);
		Assert.True(Active("FreeContinue") && Active("AdsContinue"));
		// The first cocoa continue of a level costs 100; the doubling test shows it rising to 200
		// and 400.
		Assert.Equal("Use 100 Cocoa.", Text("CocoaContinueText"));
		Assert.Equal("0", Text("GameOverCocoa"));
		// Half a second lets the scene load finish before its name is checked.
		Run("click GameOverLeave", "wait 0.5");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	// Job 10
	[Fact]
	public void FinishedAdContinuesWithALife()
	{
		Begin("Level 16");
		LoseAllLives();
		Run("click AdsContinue");
		Assert.Equal("Success! \n Get 1 life", Text("AdsContinueText"));
		Assert.False(Active("GameOverScreen"));
		// A continue gives exactly one life, not the level's starting count.
		Assert.Equal(1, Objective.lifeLeft);
		Until(() => State == GameManager.gameState.Aiming, 3);
	}

	[Fact]
	public void FreeContinueIsGivenOnceALevel()
	{
		Begin("Level 16");
		LoseAllLives();
		Run("click FreeContinue");
		Assert.Equal(1, Objective.lifeLeft);
		// Losing that single life brings the game over screen back.
		LoseAllLives();
		Assert.False(Active("FreeContinue"));
		// Once the level's free continue is spent, the ads button refuses too, and the game over
		// screen stays.
		Run("click AdsContinue");
		Assert.Equal("No more free continue", Text("AdsContinueText"));
		Assert.True(Active("GameOverScreen"));
		Run("click GameOverLeave", "wait 0.5");
		// A new level restores both the free continue and the 100 cocoa cost, so both are kept per
		// level.
		Begin("Level 17");
		LoseAllLives();
		Assert.True(Active("FreeContinue"));
		Assert.Equal("Use 100 Cocoa.", Text("CocoaContinueText"));
	}

	[Fact]
	public void CocoaContinueCostDoublesAndABalanceEqualToTheCostOpensTheShop()
	{
		// 700 cocoa pays 100 and then 200, leaving 400, exactly the third cost.
		Begin("Level 16", 700);
		foreach (int cost in new[] { 100, 200 })
		{
			LoseAllLives();
			Assert.Equal("Use " + cost + " Cocoa.", Text("CocoaContinueText"));
			int balance = Balance("currency_koko");
			Run("click CocoaContinue");
			Assert.Equal(balance - cost, Balance("currency_koko"));
			Assert.Equal(1, Objective.lifeLeft);
		}
		LoseAllLives();
		Assert.Equal("Use 400 Cocoa.", Text("CocoaContinueText"));
		Assert.False(Active("FreeContinue")); // a continue was already had
		Assert.Equal("No more free continue", Text("FreeContinueText"));
		Run("click CocoaContinue");
		// The balance stays at 400: a balance equal to the cost does not pay it but opens the shop
		// instead.
		Assert.Equal(400, Balance("currency_koko"));
		Assert.True(Active("ShopScreen"));
		Run("click CloseShopButton");
		Assert.False(Active("ShopScreen"));
		// Closing the shop gives no continue, so lives stay at 0.
		Assert.Equal(0, Objective.lifeLeft);
	}

	// Job 29 (a cleared cycle also lets the next lost ball cost a life again)
	[Fact]
	public void EndlessShowsItsHighScoreAndAClearedCycleRestartsWithANewLayout()
	{
		// The stored high score of 2500 is what the objective screen's third line must show.
		PlayerPrefs.SetInt("highScore1", 2500);
		EngineHost.SeedRandom(1); // a layout with two enemies
		Enter("Endless 1");
		Assert.Equal(new[] { "Endless Mode", "Survive!", "Time Limit : 120 seconds.", "Highscore: 2500" },
			new[] { Text("LevelName"), Text("LevelObject"), Text("LevelObject2"), Text("LevelObject3") });
		Run("click StartButton");
		Until(() => State == GameManager.gameState.Aiming);
		Shoot();
		ParkBall();
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Assert.True(enemies.Length > 1);
		foreach (GameObject e in enemies) e.GetComponent<HealthManager>().takeDamage(99); // as two hits in one step: the cycle clears once
		// Endless cycles count from 1; killing every enemy advances to 2 and removes the enemies
		// before a new layout spawns.
		Until(() => Objective.endlessCycle == 2, 10);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
		Until(() => State == GameManager.gameState.Aiming, 5);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Enemy"));
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Blocker"));
		// A cleared endless cycle goes straight on, with neither the objective nor the win screen.
		Assert.False(Active("ObjectiveScreen") || Active("WinScreen"));
		LoseBall();
		// The ball lost after the clear costs a life, down to 2, while the cycle count stays at 2.
		Assert.Equal(2, Objective.lifeLeft);
		Assert.Equal(2, Objective.endlessCycle);
	}

	// Issues 7 and 11: the run ends while its score is still counting up; the menus play again
	[Theory]
	[InlineData(0)]
	[InlineData(1000000)]
	public void EndlessRunKeepsItsScoreAsHighScoreOnlyWhenBeaten(int stored)
	{
		// Rows use a stored score of 0, which any scoring run beats, and 1000000, which it does
		// not; the saved value must be the larger of the two.
		PlayerPrefs.SetInt("highScore1", stored);
		Begin("Endless 1");
		// With one life, LoseAllLives ends the run after a single ball.
		Objective.lifeLeft = 1;
		Shoot();
		ParkBall();
		// Breaking one blocker without a power-up gives the run a score above zero; blockers with
		// a power-up are skipped, and the loop stops at the first hit.
		foreach (GameObject b in GameObject.FindGameObjectsWithTag("Blocker"))
			if (!b.GetComponent<BlockerScript>().havePowerUp) { b.SendMessage("takeDamage", 9); break; }
		LoseAllLives();
		// 2.5 seconds let the score finish counting up after the run ended, before it is read and
		// compared.
		Run("wait 2.5");
		int score = GameManager.ZguiMan.currectScore;
		Assert.True(score > 0);
		Assert.Equal(Math.Max(stored, score), PlayerPrefs.GetInt("highScore1"));
		Run("click GameOverLeave", "wait 0.5");
		// Music plays again once the player is back in the menus.
		Assert.True(Find<AudioSource>("MusicSource").isPlaying);
		Enter("Endless 1");
		Assert.Equal("Highscore: " + Math.Max(stored, score), Text("LevelObject3"));
	}

	// Job 9
	[Fact]
	public void BoostersAreChosenAgainstTheShownBalanceAndChargedAtTheStart()
	{
		// Starts with 30 cocoa. Life costs 15 and Power 10; Bounce, 20 by the next test's total of
		// 45, cannot be paid from the 15 left and plays an error. Unticking Power gives its 10
		// back.
		Enter("Level 16", 30);
		Assert.Equal("30", Text("CocoaBalance"));
		Run("click BoosterLife");
		Assert.Equal("15", Text("CocoaBalance"));
		Assert.True(Active("BoosterLifeTick"));
		Run("click BoosterBounce");
		Assert.Contains("ErrorSound", Find<AudioSource>("SoundSource").played);
		Assert.False(Active("BoosterBounceTick"));
		Run("click BoosterPower");
		Assert.Equal("5", Text("CocoaBalance"));
		Run("click BoosterPower");
		Assert.Equal("15", Text("CocoaBalance"));
		Assert.False(Active("BoosterPowerTick"));
		// Choosing boosters only changes the shown balance; the store is charged the 15 for Life
		// when Start is clicked.
		Assert.Equal(30, Balance("currency_koko"));
		Run("click StartButton");
		Assert.Equal(15, Balance("currency_koko"));
		Until(() => State == GameManager.gameState.Aiming);
		Assert.Equal(5, Objective.lifeLeft);
		Assert.Equal("BOOSTER ACTIVATED!!", Text("PowerTextLabel"));
	}

	[Fact]
	public void EachBoosterTakesEffectOnceAtTheFirstAiming()
	{
		// 45 cocoa pays all three boosters, 15 + 10 + 20, leaving 0.
		Enter("Level 16", 45);
		Run("click BoosterLife", "click BoosterPower", "click BoosterBounce", "click StartButton");
		Assert.Equal(0, Balance("currency_koko"));
		Until(() => State == GameManager.gameState.Aiming);
		Assert.Equal(5, Objective.lifeLeft);
		Assert.Equal(1f, Find<UISlider>("PowerBar").value);
		Assert.Equal(2, GameManager.ZplayMan.kickCont.kickBonusMultiplier);
		LoseBall();
		Until(() => State == GameManager.gameState.Aiming, 3);
		// The next life starts at 4, not at a boosted 5, so the life booster applies only once.
		Assert.Equal(4, Objective.lifeLeft);
	}

	// Job 16
	[Theory]
	[InlineData("RetryButton", "Chapter1-Day", "Level 2")]
	[InlineData("NextButton", "Chapter1-Day", "Level 3")]
	[InlineData("LevelSelectButton", "LevelSelection", "LevelSelection")]
	[InlineData("MainMenuButton", "MainMenu", "MainMenu")]
	public void WinScreenButtonsLeadOn(string button, string scene, string level)
	{
		// Enter stops at the objective screen, and the win screen is opened directly, without
		// playing.
		Enter("Level 2");
		SceneManager before = GameManager.ZsceneMan;
		GameManager.ZguiMan.toggleGameWinScreen(true);
		Run("click " + button, "wait 0.5");
		Assert.True(before == null); // the level's objects are gone
		Assert.Equal(scene, Application.loadedLevelName);
		Assert.Equal(level, MadLevel.currentLevelName);
	}

	[Theory]
	[InlineData("Level 2", "Level 3")]
	[InlineData("Level 30", "LevelSelection")]
	public void SkipButtonGivesThreeStarsThenGoesOn(string level, string next)
	{
		// Level 31 is locked first so that only skipping Level 30, the chapter's last level, is
		// seen opening it; that skip leads to LevelSelection instead of a next level.
		MadLevelProfile.SetLocked("Level 31", true);
		Enter(level);
		GameManager.ZguiMan.toggleGameWinScreen(true);
		Run("click SkipButton", "wait 0.5");
		Assert.True(Star(level, 1) && Star(level, 2) && Star(level, 3));
		Assert.True(MadLevelProfile.GetLevelBoolean(level, "completed"));
		Assert.Equal(next, MadLevel.currentLevelName);
		Assert.Equal(level != "Level 30", MadLevelProfile.GetLevelBoolean("Level 31", "locked"));
	}
}
