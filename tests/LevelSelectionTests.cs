/*
 * Checks the level selection scene: chapter paging with its background and tweens, star counts,
 * the unlock and reset tools, and the buttons that lead from the splash into a chapter. Background
 * reads the shown texture's name, and Locked reads a level's locked flag from the level profile,
 * which tests also write directly before acting. Paging starts on chapter 1 at panel x 0, and each
 * chapter lies 800 units further left.
 */
using MadLevelManager;
using UnityEngine;
using Xunit;

/// <summary>Jobs 14-16 (menu parts): chapters, progress tools, navigation buttons.</summary>
public class LevelSelectionTests : MenuTest
{
	static string Background() { return Find<UITexture>("Background").mainTexture.name; }

	static bool Locked(string level) { return MadLevelProfile.GetLevelBoolean(level, "locked"); }

	// Job 14
	[Fact]
	public void ChapterArrowPagesTheChaptersAndReplaysTheBackgroundAndChapterTweens()
	{
		Load("LevelSelection");
		Assert.Equal("BGChapter1", Background());
		// After paging right, the panel targets x -800 and the background is BGChapter2 but black,
		// with Chapter2 100 below its rest. Two seconds later the panel has arrived, the
		// background is white and Chapter2 is in place.
		Run("wait 1", "send SpringLogic springRight");
		SpringPanel panel = Find<SpringPanel>("ChapterPanel");
		Assert.Equal(new Vector3(-800, 0, 0), panel.target);
		Assert.Equal("BGChapter2", Background());
		Assert.Equal(Color.black, Find<UITexture>("Background").color);
		Assert.Equal(new Vector3(800, -100, 0), Find<Transform>("Chapter2").localPosition);
		Run("wait 2");
		Assert.Equal(-800f, panel.transform.localPosition.x, 1);
		Assert.Equal(Color.white, Find<UITexture>("Background").color);
		Assert.Equal(new Vector3(800, 0, 0), Find<Transform>("Chapter2").localPosition);
	}

	[Fact]
	public void ChapterArrowsWrapBothWays()
	{
		Load("LevelSelection");
		// Left from the first chapter wraps to the third at -1600, and right from there wraps back
		// to 0.
		Run("send SpringLogic springLeft");
		Assert.Equal(new Vector3(-1600, 0, 0), Find<SpringPanel>("ChapterPanel").target);
		Assert.Equal("BGChapter3", Background());
		Run("send SpringLogic springRight");
		Assert.Equal(Vector3.zero, Find<SpringPanel>("ChapterPanel").target);
		Assert.Equal("BGChapter1", Background());
	}

	[Fact]
	public void ChapterStarsCountAvailableAndAcquired()
	{
		// Three stars are set by hand in chapter 1. Each chapter must offer 90, and the labels
		// read acquired/available.
		MadLevelProfile.SetLevelBoolean("Level 1", "star_1", true);
		MadLevelProfile.SetLevelBoolean("Level 30", "star_2", true);
		MadLevelProfile.SetLevelBoolean("Level 30", "star_3", true);
		Assert.Equal(90, ChapterSelector.CountAvailableStars("Chapter 1"));
		Assert.Equal(3, ChapterSelector.CountAcquiredStars("Chapter 1"));
		Assert.Equal(0, ChapterSelector.CountAcquiredStars("Chapter 2"));
		Load("LevelSelection");
		Assert.Equal(new[] { "3/90", "0/90" }, new[] { Text("Stars1"), Text("Stars2") });
	}

	// Job 15
	[Fact]
	public void UnlockChapterUnlocksOnlyThatChapterThenReloads()
	{
		Load("LevelSelection");
		// Both later chapters are locked first, so only chapter 2's first level must open. The
		// reload returns to chapter 1.
		MadLevelProfile.SetLocked("Level 31", true);
		MadLevelProfile.SetLocked("Level 61", true);
		Run("send SpringLogic springRight", "tap UnlockChapter2", "wait 0.1");
		Assert.False(Locked("Level 31"));
		Assert.True(Locked("Level 61"));
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal("BGChapter1", Background());
	}

	[Fact]
	public void UnlockAllAndResetRewriteTheWholeProfile()
	{
		Load("LevelSelection");
		MadLevelProfile.SetLocked("Level 90", true);
		MadLevelProfile.SetLocked("Endless 3", true);
		MadLevelProfile.SetLevelBoolean("Level 5", "star_1", true);
		// Unlocking everything clears the locks but keeps the stars. Resetting clears the stars
		// and removes the locked key from PlayerPrefs.
		Run("tap UnlockAll", "wait 0.1");
		Assert.False(Locked("Level 90") || Locked("Endless 3"));
		Assert.True(MadLevelProfile.GetLevelBoolean("Level 5", "star_1"));
		Run("tap ResetProgress", "wait 0.1");
		Assert.False(MadLevelProfile.GetLevelBoolean("Level 5", "star_1"));
		Assert.False(PlayerPrefs.HasKey("MadLevelProfile|Level 90|locked"));
	}

	[Fact]
	public void SelectionButtonReloadsLevelSelection()
	{
		Load("LevelSelection");
		Run("send SpringLogic springRight", "tap SelectionButton", "wait 0.1");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal("BGChapter1", Background());
	}

	// Job 16
	[Fact]
	public void ButtonsLeadFromTheSplashThroughTheMenusIntoAChapter()
	{
		Load("SplashScreen");
		// Tap to start changes scene after a delay: the splash is still loaded at 0.1 seconds and
		// the main menu by 0.4.
		Run("click TapToStart", "wait 0.1");
		Assert.Equal("SplashScreen", Application.loadedLevelName);
		Run("wait 0.3");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("click PlayButton", "wait 0.4");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Run("click MainMenuButton", "wait 0.4");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Run("click PlayButton", "wait 0.4", "click PlayChapter2", "wait 0.4");
		Assert.Equal("Chapter2-Day", Application.loadedLevelName);
		Assert.Equal("Level 31", MadLevel.currentLevelName);
		// The path has five clicks, and each must play ButtonSound once.
		Assert.Equal(5, Find<AudioSource>("SoundSource").played.FindAll(c => c == "ButtonSound").Count);
	}
}
