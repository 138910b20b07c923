/*
 * Drives the boot path of the game through the engine host. Each test loads a scene, advances
 * frames or typed commands, and then asserts on scene names, PlayerPrefs, BBBSingleton statics,
 * and UI or audio components found by name. GameTest's constructor resets the world before every
 * test, so values written with PlayerPrefs before Load are the only saved state the scene sees.
 * The cases cover the loader's logo sequence and its failure text, how saved settings reach the
 * singleton, the music and sound buttons, and the language switch.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1-4: splash, saved settings, music and sound, language.</summary>
public class BootTests : MenuTest
{
	// Job 1
	[Fact]
	public void SplashFadesEachLogoPairInAndOutThenLoadsTheSplashScreen()
	{
		Load("Loader");
		// Each of the three logo pairs is a background and a picture, found as Logo1BG and Logo1
		// through Logo3BG and Logo3. The brightest array keeps the highest red channel each
		// background reached.
		RawImage[] bgs = new RawImage[3], pictures = new RawImage[3];
		float[] brightest = new float[3];
		for (int i = 0; i < 3; i++)
		{
			bgs[i] = Find<RawImage>("Logo" + (i + 1) + "BG");
			pictures[i] = Find<RawImage>("Logo" + (i + 1));
		}
		// Steps one frame at a time until the loader scene is left, with Time.time 20 as a cap so
		// that a loader that never moves on still ends the loop and fails the scene check below.
		while (Application.loadedLevelName == "Loader" && Time.time < 20)
		{
			EngineHost.Step(1);
			for (int i = 0; i < 3; i++)
				if (bgs[i] != null && bgs[i].gameObject.activeSelf)
				{
					Assert.Equal(bgs[i].color, pictures[i].color);
					brightest[i] = Mathf.Max(brightest[i], bgs[i].color.r);
				}
		}
		// A red channel of at least 1 means every pair reached full brightness on some frame.
		// SplashScreen must then be loaded at between 5 and 8 seconds of game time.
		Assert.All(brightest, r => Assert.True(r >= 1f));
		Assert.Equal("SplashScreen", Application.loadedLevelName);
		Assert.InRange(Time.time, 5f, 8f);
	}

	[Fact]
	public void SplashShowsTheFailureTextWhenTheSplashScreenCannotBeLoaded()
	{
		// Registering SplashScreen with null makes its load fail. GameTest registers the scenes
		// only once per run, so the finally block registers them again for later tests.
		EngineHost.RegisterScene("SplashScreen", null);
		try
		{
			Load("Loader");
			// After 100 seconds the loader still shows its first message. Thirty more seconds
			// bring the failure text, while the loader scene stays loaded.
			Run("wait 100");
			Assert.Equal("Initializing the game", Find<Text>("LoadingText").text);
			Run("wait 30");
			Assert.StartsWith("Unable to initialize the game.", Find<Text>("LoadingText").text);
			Assert.Equal("Loader", Application.loadedLevelName);
		}
		finally { Scenes.RegisterAll(); }
	}

	// Job 2
	[Fact]
	public void SavedSettingsAreReadOnceAndTheSingletonOutlivesSceneLoads()
	{
		// Saved values are written before the first scene loads. muteSound is left unset and must
		// read as 0 in the array checked below.
		PlayerPrefs.SetInt("muteMusic", 1);
		PlayerPrefs.SetInt("chosenChar", 3);
		PlayerPrefs.SetInt("controlType", 2);
		PlayerPrefs.SetInt("currentChapter", 2);
		Load("SplashScreen");
		BBBSingleton first = BBBSingleton.instance;
		Load("MainMenu");
		// Loading MainMenu must keep the same instance and leave exactly one BBBSingleton in the
		// world.
		Assert.Same(first, BBBSingleton.instance);
		Assert.Single(Object.FindObjectsOfType<BBBSingleton>());
		Assert.Equal(new[] { 0, 1, 3, 2, 2 }, new[] { BBBSingleton.muteSound, BBBSingleton.muteMusic,
			BBBSingleton.chosenChar, BBBSingleton.controlType, BBBSingleton.currentChapter });
		// Character 3 shows as the CharAngin sprite, and muteMusic 1 leaves the music source at
		// volume 0.
		Assert.Equal("CharAngin", Find<UISprite>("CharPicture").spriteName);
		Assert.Equal(0f, Find<AudioSource>("MusicSource").volume);
	}

	[Fact]
	public void SavedCharacterZeroReadsAsOneAndResetWritesOnlyThePrefs()
	{
		// A saved character of 0 must read back as 1.
		PlayerPrefs.SetInt("chosenChar", 0);
		PlayerPrefs.SetInt("controlType", 2);
		Load("SplashScreen");
		Assert.Equal(1, BBBSingleton.chosenChar);
		// resetData must write controlType 1 to PlayerPrefs while the static field keeps the 2
		// read at start.
		BBBSingleton.resetData();
		Assert.Equal(1, PlayerPrefs.GetInt("controlType"));
		Assert.Equal(2, BBBSingleton.controlType);
	}

	[Fact]
	public void HighScoreKeepsTheBestOfTypesOneToThree()
	{
		// The later 400 does not replace the 500 already stored, and type 4 is outside the kept
		// range, so no key is written for it.
		BBBSingleton.checkHighScore(2, 500);
		BBBSingleton.checkHighScore(2, 400);
		BBBSingleton.checkHighScore(4, 900);
		Assert.Equal(500, PlayerPrefs.GetInt("highScore2"));
		Assert.False(PlayerPrefs.HasKey("highScore4"));
	}

	// Job 3
	[Fact]
	public void MenuMusicPlaysButtonsClickAndTheSoundButtonsMuteAndSave()
	{
		// MainMenu starts Song0 on MusicSource, and opening settings plays ButtonSound on
		// SoundSource. The played list holds clip names in play order.
		Load("MainMenu");
		AudioSource music = Find<AudioSource>("MusicSource"), sound = Find<AudioSource>("SoundSource");
		Assert.Equal("Song0", music.clip.name);
		Assert.True(music.isPlaying);
		Open("SettingsButton");
		Assert.Contains("ButtonSound", sound.played);
		// One click on each button mutes it: both prefs become 1, both buttons turn grey, and both
		// sources drop to volume 0.
		Run("click SoundButton", "click MusicButton");
		Assert.Equal(1, PlayerPrefs.GetInt("muteSound"));
		Assert.Equal(1, PlayerPrefs.GetInt("muteMusic"));
		Assert.Equal(Color.grey, Find<UISprite>("SoundButton").color);
		Assert.Equal(Color.grey, Find<UISprite>("MusicButton").color);
		Assert.Equal(0f, sound.volume);
		Assert.Equal(0f, music.volume);
	}

	[Fact]
	public void UnmutingMusicTintsWhiteAndRestartsTheSong()
	{
		PlayerPrefs.SetInt("muteMusic", 1);
		Load("MainMenu");
		AudioSource music = Find<AudioSource>("MusicSource");
		Open("SettingsButton");
		// Counting plays before the click shows that unmuting starts the song once more, on top of
		// restoring volume 1 and the white tint.
		int plays = music.played.Count;
		Run("click MusicButton");
		Assert.Equal(0, PlayerPrefs.GetInt("muteMusic"));
		Assert.Equal(Color.white, Find<UISprite>("MusicButton").color);
		Assert.Equal(1f, music.volume);
		Assert.Equal(plays + 1, music.played.Count);
	}

	[Fact]
	public void MenuToMenuKeepsTheSongPlaying()
	{
		Load("MainMenu");
		AudioSource music = Find<AudioSource>("MusicSource");
		int plays = music.played.Count;
		Load("LevelSelection");
		// The play count is unchanged across the load, so moving between menu scenes does not
		// restart the menu song.
		Assert.Equal(plays, music.played.Count);
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void BossLevelSongStartsWhenTheLevelIsInitialized()
	{
		Load("MainMenu");
		AudioSource music = Find<AudioSource>("MusicSource");
		// The level loads asynchronously. One second in, the menu song is still set; one second
		// later Song2 has replaced it and is playing.
		MadLevelManager.MadLevel.LoadLevelByNameAsync("Level 15");
		Run("wait 1");
		Assert.Equal("Song0", music.clip.name);
		Run("wait 1");
		Assert.Equal("Song2", music.clip.name);
		Assert.True(music.isPlaying);
	}

	// Job 4
	[Fact]
	public void LanguageButtonSwitchesTheElementNamesAndTheChoiceIsRestored()
	{
		Load("MainMenu");
		Assert.Equal("Lightning", Text("LabelPetir"));
		// LangMs switches all three element labels, and loading MainMenu again must bring that
		// choice back.
		Run("click LangMs");
		Assert.Equal(new[] { "Petir", "Tanah", "Angin" }, new[] { Text("LabelPetir"), Text("LabelTanah"), Text("LabelAngin") });
		Load("MainMenu");
		Assert.Equal("Petir", Text("LabelPetir"));
	}
}
