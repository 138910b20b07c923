/*
 * Tests the special power and the in-level screens: filling the power bar, the double tap that
 * fires each character's special, the return to aiming afterwards, pausing, and the hero's marker
 * and shadow. Power is filled by sending addPower to the player, and specials are fired by two
 * quick taps on the hero.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 25-26: special power, game screens.</summary>
public class ScreenTests : LevelTest
{
	static UISlider PowerBar() { return Find<UISlider>("PowerBar"); }

	/// <summary>
	/// Two taps on the hero in consecutive frames, which the game reads as a double tap.
	/// </summary>
	static void DoubleTap() { Tap(); Tap(); }

	// Job 25
	[Fact]
	public void KicksFillThePowerAndADoubleTapAtFullPowerFiresTheSpecial()
	{
		Begin("Level 1");
		Transform ball = Shoot();
		// 50 plus one kick's 10 fills the 60-point bar to 1.
		Run("send Player addPower 50", "wait 0.5");
		Place(ball, Player.position + new Vector3(0, 0, 2), new Vector3(0, 0, -8));
		Tap();
		Assert.Equal(1f, PowerBar().value);
		Assert.True(Active("FullEnergyParticle"));
		ParkBall();
		Run("wait 0.5");
		DoubleTap();
		Assert.True(Shown("LightningShot(Clone)"));
		Assert.Equal(0f, PowerBar().value);
		Assert.False(Active("FullEnergyParticle"));
		Assert.Equal(1, Achieved("ACHIEVEMENT_ID_SKILLS_1"));
	}

	[Theory]
	[InlineData(2, "EarthWall(Clone)")]
	[InlineData(3, "WindShot(Clone)")]
	[InlineData(4, null)]
	[InlineData(5, "QuakeWall(Clone)")]
	[InlineData(6, "CycloneShot(Clone)")]
	public void EachCharacterFiresItsOwnSpecial(int character, string shot)
	{
		PlayerPrefs.SetInt("chosenChar", character);
		Begin("Level 1");
		Shoot();
		ParkBall();
		Run("send Player addPower 60", "wait 0.5");
		DoubleTap();
		if (shot != null) Assert.True(Shown(shot));
		else
		{
			Run("wait 1.7"); // eight bolts at random places, each with its sound, after the special's own
			// Nine plays: the special's own sound plus eight bolts.
			Assert.Equal(9, Find<AudioSource>("SoundSource").played.FindAll(c => c == "HalilintarSpecial").Count);
		}
	}

	[Fact]
	public void SpecialNeedsFullPowerWhilePlaying()
	{
		Begin("Level 1");
		Run("send Player addPower 60");
		Vector2 hero = OnScreen(Player.position);
		Touch(TouchPhase.Began, hero);
		Touch(TouchPhase.Began, hero); // a double tap while aiming
		Assert.Equal(1f, PowerBar().value);
		Touch(TouchPhase.Ended, hero);
		ParkBall();
		// 60 - 10 leaves 50/60, short of full, so the double tap fires nothing.
		Run("send Player addPower -10", "wait 0.5");
		DoubleTap();
		Assert.Equal(50f / 60f, PowerBar().value, 3);
		Assert.False(Shown("LightningShot(Clone)"));
		Run("send Player addPower 10", "wait 0.5");
		DoubleTap();
		Assert.True(Shown("LightningShot(Clone)"));
	}

	[Theory]
	[InlineData(2, 1f)]
	[InlineData(3, 1.1f)] // after its three to five gusts
	[InlineData(6, 5.2f)] // when its cyclone goes
	public void SpecialEndingWithNoBallLeftReturnsToAiming(int character, float seconds)
	{
		PlayerPrefs.SetInt("chosenChar", character);
		Begin("Level 1");
		Shoot();
		ParkBall();
		Run("send Player addPower 60", "wait 0.5");
		DoubleTap();
		// With every ball cleared, play stays in Playing while the special runs and returns to
		// aiming only when it ends.
		Run("send SceneManager ClearScreen");
		Assert.Equal(GameManager.gameState.Playing, State);
		Run("wait 0.5");
		Assert.Equal(GameManager.gameState.Playing, State);
		EngineHost.RunSeconds(seconds - 0.5f);
		Assert.False(Shown("EarthWall(Clone)"));
		Assert.Equal(GameManager.gameState.Aiming, State);
	}

	// Job 26
	[Fact]
	public void PauseHidesTheScreensAndStopsPlayAndResumeBringsThemBack()
	{
		Begin("Level 1");
		Transform ball = Shoot();
		AudioSource music = Find<AudioSource>("MusicSource");
		Run("click PauseButton");
		Assert.True(Active("PauseScreen"));
		Assert.False(Active("GameplayScreen"));
		Assert.Equal(GameManager.gameState.Paused, State);
		Assert.False(music.isPlaying);
		Vector3 at = ball.position;
		Run("wait 1.5");
		// While paused, the ball does not move at all.
		Assert.Equal(at, ball.position);
		Run("click ResumeButton");
		Assert.False(Active("PauseScreen"));
		Assert.True(Active("GameplayScreen"));
		Assert.Equal(GameManager.gameState.Playing, State);
		Assert.True(music.isPlaying);
		Run("wait 0.1");
		Assert.NotEqual(at, ball.position);
	}

	[Fact]
	public void MarkerAndShadowFollowTheHeroAndTheSpinnersMarkerKeepsItsFacing()
	{
		Begin("Level 2");
		Touch(TouchPhase.Began, OnScreen(new Vector3(5, 0, -4)));
		Run("wait 1");
		Vector3 hero = Player.position;
		// The marker follows the hero at 40 UI units per world unit, lifted by 50: a hero at x = 5
		// puts the marker at x = 200.
		Near(new Vector3(hero.x * 40, hero.z * 40 + 50, 0), Find<Transform>("PlayerMarker").localPosition);
		Near(new Vector3(hero.x, 0.05f, hero.z), Find<Transform>("PlayerShadow").position);
		Run("send Spinner(Clone) aiming", "wait 1.5");
		Assert.NotEqual(0f, Find<Transform>("Spinner(Clone)").eulerAngles.y);
		// The spinner turns while its marker keeps facing 0.
		Assert.Equal(0f, Find<Transform>("Marker").eulerAngles.y, 3);
	}
}
