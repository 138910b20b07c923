/*
 * Provides the shared steps for driving a level as the player does, and tests the core play:
 * start, aiming and shooting, moving, kicking, ball hits and lives. Enter loads a level through
 * MadLevel and waits for its first screen, and Begin goes on to aiming. Touch, Tap and Shoot feed
 * touches at the hero's screen point, one frame each. Ball, Place, ParkBall and LoseBall move the
 * ball directly by position and velocity, so tests can stage hits and losses without aiming. Until
 * is the common wait: it steps frames up to a time limit and then asserts its condition.
 */
using System;
using GooglePlayGames;
using MadLevelManager;
using Soomla.Store;
using UnityEngine;
using Xunit;

/// <summary>The level tests' shared steps: entering a level as the player does, touches, the ball.</summary>
public abstract class LevelTest : MenuTest
{
	protected static GameManager.gameState State { get { return SceneManager.GameState; } }

	protected static ObjectiveManager Objective { get { return GameManager.ZobjectMan; } }

	protected static Transform Player { get { return GameManager.ZplayMan.transform; } }

	/// <summary>Runs frames until done holds (at most `seconds`), then asserts it.</summary>
	protected static void Until(Func<bool> done, float seconds = 10f)
	{
		// Time is counted in frame times: with a frame time of 0.02, ten seconds allow at most 500
		// steps, and the loop stops as soon as done holds.
		for (float t = 0; !done() && t < seconds; t += EngineHost.FrameTime) EngineHost.Step(1);
		// Checked once more after the loop so a timeout fails the test instead of letting it go
		// on.
		Assert.True(done());
	}

	/// <summary>Loads a level through MadLevel (giving cocoa once the store is up) and waits for its first screen.</summary>
	protected static void Enter(string level, int cocoa = 0)
	{
		MadLevel.LoadLevelByNameAsync(level);
		EngineHost.Step(2);
		// Cocoa is only given when asked for, after the two frames; the default of 0 gives
		// nothing.
		if (cocoa > 0) StoreInventory.GiveItem("currency_koko", cocoa);
		// Levels with a tutorial show it first, while others go straight to the objective screen.
		Until(() => Active("ObjectiveScreen") || Active("TutorialScreen"));
		EngineHost.Step(1);
	}

	/// <summary>Enters a level, leaves the tutorial, starts and waits for aiming.</summary>
	protected static void Begin(string level, int cocoa = 0)
	{
		Enter(level, cocoa);
		// Only a level that shows a tutorial needs it dismissed before Start can be clicked.
		if (Active("TutorialScreen")) Run("click TutorialNext");
		Run("click StartButton");
		Until(() => State == GameManager.gameState.Aiming);
	}

	/// <summary>
	/// WorldToScreenPoint returns a Vector3; converting it to a Vector2 drops the depth.
	/// </summary>
	protected static Vector2 OnScreen(Vector3 world) { return Camera.main.WorldToScreenPoint(world); }

	protected static void Touch(TouchPhase phase, Vector2 at)
	{
		EngineHost.SetTouch(phase, at);
		// Each touch phase is held for exactly one frame.
		EngineHost.Step(1);
	}

	/// <summary>A finger put on the hero and lifted the next frame.</summary>
	protected static void Tap()
	{
		Vector2 hero = OnScreen(Player.position);
		Touch(TouchPhase.Began, hero);
		// Lifting on the hero shoots while aiming; during play the same lift kicks a ball near the
		// hero.
		Touch(TouchPhase.Ended, hero);
	}

	/// <summary>Aims and shoots with a tap on the hero; returns the ball.</summary>
	protected static Transform Shoot()
	{
		Tap();
		// Null when the tap did not shoot, for example outside aiming.
		return Ball();
	}

	protected static Transform Ball()
	{
		GameObject ball = GameObject.FindGameObjectWithTag("Ball");
		return ball != null ? ball.transform : null;
	}

	protected static Rigidbody Body(Transform t) { return t.GetComponent<Rigidbody>(); }

	protected static void Place(Transform body, Vector3 at, Vector3 velocity)
	{
		body.position = at;
		Body(body).velocity = velocity;
	}

	/// <summary>The ball waits aside, so play goes on without it.</summary>
	protected static void ParkBall() { Place(Ball(), new Vector3(9, 0.5f, 0), Vector3.zero); }

	/// <summary>Sends the ball in play, or a new one shot, behind the hero.</summary>
	protected static void LoseBall()
	{
		// When no ball is in play, a new one is shot first. At z = -7 the ball is behind the hero,
		// and one frame later it counts as lost.
		Place(Ball() ?? Shoot(), new Vector3(0, 0.5f, -7), Vector3.zero);
		EngineHost.Step(1);
	}

	protected static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Assert.True(Vector3.Distance(expected, actual) <= within, "expected " + expected + ", got " + actual);
	}

	/// <summary>Whether an active object of that name is in the scene (spawned and not despawned).</summary>
	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	protected static HealthManager Health(string name) { return Find<HealthManager>(name); }

	protected static int Achieved(string id)
	{
		int steps;
		// An achievement never reported reads as 0 steps.
		return PlayGamesPlatform.Instance.Steps.TryGetValue(id, out steps) ? steps : 0;
	}
}

/// <summary>Jobs 17-21: level start, aim and shoot, move, kick, ball and damage.</summary>
public class PlayTests : LevelTest
{
	// Job 17
	[Fact]
	public void LevelStartSpawnsTheLayoutFillsTheObjectiveAndStartsAfterTheTutorial()
	{
		Load("Chapter1-Day");
		// Loading the scene directly shows the fader fully black before any level is entered.
		Assert.Equal(1f, Find<UISprite>("BlackFader").alpha); // black until SceneManager's fade starts
		Enter("Level 1");
		// By the time Enter returns, the fade has gone clear.
		Assert.InRange(Find<UISprite>("BlackFader").alpha, 0f, 0.01f);
		Assert.Equal(new[] { "Level 1", "Enemy Left : 1", "Time Limit : 120 seconds.", "Target Score : 31000" },
			new[] { Text("LevelName"), Text("LevelObject"), Text("LevelObject2"), Text("LevelObject3") });
		Assert.Equal(10, GameObject.FindGameObjectsWithTag("Blocker").Length);
		Assert.Equal(new Vector3(-7.5f, 2, 2.5f), Find<Transform>("BonusBlocker(Clone)").position);
		Assert.True(Shown("Grunt(Clone)"));
		Assert.Equal("Touch left or right to move.", Text("TutorialText"));
		Run("send TutorialScreen switchRight");
		Assert.Equal("TutorialShoot", Find<UISprite>("TutorialImage").spriteName);
		// Two lefts from the second page go past the first page to the kick page, so the pages
		// wrap around.
		Run("send TutorialScreen switchLeft", "send TutorialScreen switchLeft");
		Assert.Equal("Lift your finger near the ball to kick it.", Text("TutorialText"));
		Run("click TutorialNext", "click StartButton");
		Assert.False(Active("ObjectiveScreen"));
		Until(() => State == GameManager.gameState.Aiming);
		Assert.True(Active("GameplayScreen"));
		Assert.Equal("120", Text("TimeLabel"));
		Assert.True(Active("Life3") && !Active("Life4"));
	}

	[Fact]
	public void LayoutWithItsOnlyBlockerAfterItsEnemyMakesThatBlockerTheBonusOne()
	{
		// The level is loaded without waiting so its layout can be changed two frames in, before
		// the tutorial screen shows.
		MadLevel.LoadLevelByNameAsync("Level 1");
		EngineHost.Step(2);
		Transform layout = GameManager.ZlevelMan.levelDesignGroup[0], spare = GameManager.ZlevelMan.levelDesignGroup[1];
		// Runs backwards because SetParent takes a child out of the layout and shifts the indices
		// after it.
		for (int i = layout.childCount - 1; i >= 0; i--)
			if (layout.GetChild(i).GetComponent<BlockerScript>() != null) layout.GetChild(i).SetParent(spare);
		// The spare group's last child comes in after the enemy, making it the layout's only
		// blocker.
		spare.GetChild(spare.childCount - 1).SetParent(layout);
		Assert.NotNull(layout.GetChild(0).GetComponent<EnemyAI>());
		Until(() => Active("TutorialScreen"));
		GameObject[] blockers = GameObject.FindGameObjectsWithTag("Blocker");
		Assert.Equal("BonusBlocker(Clone)", Assert.Single(blockers).name);
	}

	// Job 18
	[Fact]
	public void FingerOnTheHeroAimsWithinTheCharactersAngleAndTheLiftShoots()
	{
		Begin("Level 1");
		Vector2 hero = OnScreen(Player.position);
		Touch(TouchPhase.Began, hero);
		// One more frame lets the aim start before the shooter is checked.
		EngineHost.Step(1);
		Assert.True(Active("Shooter") && Active("AimingParticle"));
		Transform pivot = Find<Transform>("ShooterPivot");
		float widest = 0;
		// 150 frames let the aim swing reach its widest; angles above 180 are folded, so 315
		// counts as 45.
		for (int i = 0; i < 150; i++)
		{
			EngineHost.Step(1);
			float y = pivot.localEulerAngles.y;
			widest = Mathf.Max(widest, y > 180 ? 360 - y : y);
		}
		Assert.InRange(widest, 45f, 47f); // 45 degrees, overshooting by at most one step
		Touch(TouchPhase.Ended, hero);
		EngineHost.Step(1);
		Assert.Equal(GameManager.gameState.Playing, State);
		Assert.False(Active("Shooter"));
		// The shot leaves at a speed of 12, checked to two decimals.
		Assert.Equal(12f, Body(Ball()).velocity.magnitude, 2);
		Run("wait 1.1");
		Assert.True(Active("Life2") && !Active("Life3"));
	}

	// Job 19
	[Fact]
	public void HeroSteersTowardTheHeldFinger()
	{
		Begin("Level 1");
		Touch(TouchPhase.Began, OnScreen(new Vector3(5, 0, -4)));
		Run("wait 1");
		// After one second the hero is near x = 5 but may not have fully arrived.
		Assert.InRange(Player.position.x, 3.5f, 5f);
		Touch(TouchPhase.Began, OnScreen(new Vector3(-3, 0, -4)));
		Run("wait 1.5");
		Assert.InRange(Player.position.x, -3f, -1.5f);
	}

	[Fact]
	public void HeroStopsAtTheSide()
	{
		Begin("Level 1");
		// A touch far to the right holds the hero against the side, which stops it near x = 8.
		Touch(TouchPhase.Began, new Vector2(1279, 200));
		Run("wait 2");
		Assert.InRange(Player.position.x, 7.9f, 8.4f);
	}

	[Fact]
	public void ButtonModeArrowsMoveTheHeroWhileHeld()
	{
		Begin("Level 1");
		Run("send GUI switchToButton");
		Assert.True(Active("ButtonMode"));
		// Holding right for half a second moves the hero 4 to 6 units.
		Run("send GUI rightButtonDown true", "wait 0.5", "send GUI rightButtonDown false");
		float x = Player.position.x;
		Assert.InRange(x, 4f, 6f);
		Run("wait 0.5");
		// An exact match shows the hero stops as soon as the button is released.
		Assert.Equal(x, Player.position.x);
	}

	[Fact]
	public void AutoChaseRunsUnderTheReturningBall()
	{
		Begin("Level 1");
		Transform ball = Shoot();
		Run("send Player autoChaseBall true");
		// The stopped ball at x = 5 gives the chasing hero a target to run under.
		Place(ball, new Vector3(5, 0.5f, 0), Vector3.zero);
		Run("wait 1");
		Assert.InRange(Player.position.x, 4.4f, 5.6f);
		GameManager.ZplayMan.playerAnim = null; // a hero without an animator chases too
		Place(ball, new Vector3(-5, 0.5f, 0), Vector3.zero);
		Run("wait 1");
		Assert.InRange(Player.position.x, -5.6f, -4.4f);
	}

	// Job 20
	[Fact]
	public void LiftNearTheBallKicksItForwardAndFiresItsPower()
	{
		Begin("Level 1");
		Transform ball = Shoot();
		Run("wait 0.5");
		// The ball is put just ahead of the hero, moving back toward it, within kicking reach.
		Place(ball, Player.position + new Vector3(1, 0, 2), new Vector3(0, 0, -8));
		Tap();
		Assert.True(Body(ball).velocity.z > 5);
		Assert.True(ball.Find("PowerEffect").gameObject.activeSelf);
		Assert.Equal(1, PetirPower.chargePower);
		// One kick fills 10 of the bar's 60, about 0.167, checked to three decimals.
		Assert.Equal(10f / 60f, Find<UISlider>("PowerBar").value, 3);
		Assert.True(Shown("KickEffect(Clone)"));
		Assert.Contains("Kick", GameManager.ZplayMan.playerAnim.triggers);
		Assert.Contains("PetirKick", Find<AudioSource>("SoundSource").played);
		Assert.Equal(1, Achieved("ACHIEVEMENT_ID_BOUNCES_1"));
		Run("wait 1");
		// The power effect wears off within a second.
		Assert.False(ball.Find("PowerEffect").gameObject.activeSelf);
	}

	[Fact]
	public void KickReachesOnlyAnEnemyBallInRangeAfterTheCooldown()
	{
		Begin("Level 1");
		Transform ball = Shoot();
		Run("wait 0.5");
		Vector3 near = Player.position + new Vector3(0, 0, 2), back = new Vector3(0, 0, -1);
		// At 5.5 ahead the ball is out of reach, so the tap leaves its velocity untouched.
		Place(ball, Player.position + new Vector3(0, 0, 5.5f), back);
		Tap();
		Assert.Equal(back, Body(ball).velocity);
		// A special ball is not kicked even within reach.
		ball.GetComponent<Ballscript>().typeOfBall = Ballscript.BallType.SpecialBall;
		Place(ball, near, back);
		Tap();
		Assert.Equal(back, Body(ball).velocity);
		ball.GetComponent<Ballscript>().typeOfBall = Ballscript.BallType.EnemyBall;
		Place(ball, near, back);
		Tap();
		Assert.True(Body(ball).velocity.z > 0);
		Run("wait 0.5");
		// Half a second after a kick is still inside the cooldown, so this tap does nothing.
		Place(ball, near, back);
		Tap();
		Assert.Equal(back, Body(ball).velocity);
		Run("wait 0.5");
		Place(ball, near, back);
		// A full second after the kick, the next kick works again.
		Tap();
		Assert.True(Body(ball).velocity.z > 0);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(2)]
	[InlineData(3)]
	[InlineData(4)]
	[InlineData(5)]
	[InlineData(6)]
	public void KickedBallFiresTheCharactersElementPower(int character)
	{
		PlayerPrefs.SetInt("chosenChar", character);
		Begin("Level 1");
		Transform ball = Shoot();
		Run("wait 0.5");
		Place(ball, Player.position + new Vector3(1, 0, 2), new Vector3(0, 0, -8));
		Tap();
		Vector3 kicked = ball.position;
		Ballscript b = ball.GetComponent<Ballscript>();
		float kick = b.ballSpeed * b.kickSpeedMultiplier, speed = Body(ball).velocity.magnitude; // kick: at most, along a unit vector
		// One more frame lets the element power act on the kicked ball.
		EngineHost.Step(1);
		switch (character)
		{
			case 1: Assert.Equal(1, PetirPower.chargePower); break;
			case 2: // carried by the hero, then thrown forward
				// Moving the hero one unit right moves the ball by the same amount, showing it is
				// carried.
				Player.position += Vector3.right; EngineHost.Step(1); Near(kicked + Vector3.right, ball.position);
				Until(() => !ball.Find("PowerEffect").gameObject.activeSelf, 2);
				Assert.True(Body(ball).velocity.z > 0); break;
			case 3: Assert.True(Body(ball).velocity.x < 0); break; // drawn toward the hero
			case 4: Assert.True(Shown("ThunderShot(Clone)")); break;
			// This power slows the kick to 90 to 100 percent of its most, and then raises a wall.
			case 5: Assert.InRange(speed, 0.9f * kick, kick); Run("wait 1"); Assert.True(Shown("EarthWall(Clone)")); break;
			// This power keeps the collider on and applies the kick multiplier a second time.
			case 6: Assert.True(ball.GetComponent<BoxCollider>().enabled); Assert.InRange(speed, 0.9f * kick * b.kickSpeedMultiplier, kick * b.kickSpeedMultiplier); break;
		}
	}

	// Job 21
	[Fact]
	public void BallBreaksACrateForScoreAndHurtsAnEnemy()
	{
		Begin("Level 1");
		Transform ball = Shoot();
		// The ball starts just short of the enemy, moving forward; one hit leaves the Grunt with 1
		// life, and the kill elsewhere takes 2 damage.
		Place(ball, new Vector3(0, 0.5f, 5.2f), new Vector3(0, 0, 8));
		Run("wait 0.2");
		Assert.Equal(1, Health("Grunt(Clone)").lifeLeft);
		Assert.Contains("EnemyHurt", Find<AudioSource>("SceneManager").played);
		Transform crate = Find<Transform>("Crate(Clone)");
		// Set at the crate's x and aimed straight at it, so the break comes within 0.2 seconds.
		Place(ball, new Vector3(crate.position.x, 0.5f, 1.2f), new Vector3(0, 0, 8));
		Run("wait 0.2");
		Assert.False(crate.gameObject.activeSelf);
		// Breaking the crate bounces the ball back toward the hero.
		Assert.True(Body(ball).velocity.z < 0);
		Assert.Equal("100", Text("ScorePopupText"));
		Assert.Equal(1, Achieved("ACHIEVEMENT_ID_BOXES_1"));
		// The ball is parked so the score label can count up to 100 over two seconds.
		Place(ball, new Vector3(9, 0.5f, 0), Vector3.zero);
		Run("wait 2");
		Assert.Equal("100", Text("ScoreLabel"));
	}

	[Fact]
	public void LostBallCostsALifeAndPlayResumesAtAiming()
	{
		Begin("Level 1");
		LoseBall();
		Assert.Null(Ball());
		Assert.Equal(2, Objective.lifeLeft);
		Assert.Equal(GameManager.gameState.Uncontrollable, State);
		// Play goes back to aiming about two seconds after the loss.
		Run("wait 2.1");
		Assert.Equal(GameManager.gameState.Aiming, State);
	}

	[Fact]
	public void HeroIsInvincibleAfterAHitAndItsDeathCostsALife()
	{
		Begin("Level 1");
		// Invincibility makes the second hit of 3 do nothing: the bar reads 1 - 0.3 = 0.7, so full
		// health is 10.
		Run("send Player takeDamage 3", "send Player takeDamage 3");
		Assert.Equal(0.7f, Find<UISlider>("LifeBar").value, 3);
		// Once invincibility wears off, 7 more damage empties the remaining 7 and the hero dies.
		Run("wait 1", "send Player takeDamage 7");
		Assert.Contains("Dying", GameManager.ZplayMan.playerAnim.triggers);
		Assert.Equal(2, Objective.lifeLeft);
		Run("wait 2.1");
		Assert.Equal(GameManager.gameState.Aiming, State);
		// The next life starts with a full bar.
		Assert.Equal(1f, Find<UISlider>("LifeBar").value);
	}
}
