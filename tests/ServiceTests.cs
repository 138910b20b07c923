/*
 * Tests that load menu and test scenes through the MenuTest helpers and check the results in
 * shared static state: engine log lines, audio play records, Play Games platform dictionaries,
 * store balances and the billing service flag. Each test drives the scene with text commands such
 * as "click X" or "send Obj Method", then asserts on what those commands left behind. Log and
 * audio checks count everything recorded since the test began, so expected counts depend on how
 * many scene loads and clicks came before them.
 */
using GooglePlayGames;
using MadLevelManager;
using Soomla.Store;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 10-13 (menu parts): ads, Google Play, social login, billing; job 31: pool examples.</summary>
public class ServiceTests : MenuTest
{
	/// <summary>
	/// Counts matching lines, not occurrences, so a line that contains the text twice still adds
	/// one.
	/// </summary>
	static int LogCount(string text) { return EngineHost.LogLines.FindAll(l => l.Contains(text)).Count; }

	/// <summary>
	/// Looked up again on every call rather than cached, so each assertion reads the component as
	/// it is at that moment.
	/// </summary>
	static GooglePlayIntegration PlayGames() { return BBBSingleton.instance.GetComponent<GooglePlayIntegration>(); }

	// Job 10
	[Fact]
	public void RewardVideoPlaysOnEverySixthMenuVisit()
	{
		// Integer division sets the expected total: visits 1 to 5 expect 0, visits 6 to 11 expect
		// 1, and visit 12 expects 2, so the ad must play on exactly the sixth and twelfth loads.
		for (int visit = 1; visit <= 12; visit++)
		{
			Load("MainMenu");
			Assert.Equal(visit / 6, LogCount("Ad shown: rewardVideoAds"));
		}
	}

	[Fact]
	public void AdsTestSceneShowsAdsAndOnlyAFinishedOnePays()
	{
		Load("AdsTest");
		// Loading the scene alone must already have shown two default ads.
		Assert.Equal(2, LogCount("Ad shown: default"));
		Run("send AdManager ActivateAdButtons");
		Assert.Equal("ACTIVATED", Find<Text>("TestText").text);
		Assert.True(Find<Button>("Button1").interactable && Find<Button>("Button2").interactable);
		Run("send AdManager ManualRewardAdStart");
		Assert.True(Logged("Ad shown: rewardedVideoZone"));
		// The rewarded ad finishes, so it pays one cocoa.
		Assert.Equal(1, Balance("currency_koko"));
		// Only the next ad result is set to Skipped, so the ad started below pays nothing and the
		// balance stays at 1.
		Advertisement.NextResult = ShowResult.Skipped;
		Run("send AdManager ManualAdStart");
		Assert.True(Logged("Ad shown: defaultZone"));
		Assert.Equal(1, Balance("currency_koko"));
	}

	// Job 11
	[Fact]
	public void GooglePlaySignsInOnTheFirstStartAndTheLoginButtonToggles()
	{
		Load("MainMenu");
		Assert.True(PlayGames().Authenticated);
		Assert.Equal(Color.white, Find<UISprite>("GoogleLogin").color);
		Run("click GoogleLogin");
		Assert.False(PlayGames().Authenticated);
		Assert.Equal(Color.gray, Find<UISprite>("GoogleLogin").color);
		// The count is cumulative over the whole test, so it includes beeps from the load and from
		// the click.
		Assert.Equal(3, AudioSource.playedAtPoint.FindAll(c => c == "UiBeep").Count);
		// After the reload the signed-out state remains and there is no automatic sign-in, which
		// shows sign-in happens only on the first start.
		Load("MainMenu");
		Assert.False(PlayGames().Authenticated);
		Assert.Equal(Color.gray, Find<UISprite>("GoogleLogin").color);
		Run("click GoogleLogin");
		Assert.True(PlayGames().Authenticated);
		Assert.Equal(Color.white, Find<UISprite>("GoogleLogin").color);
	}

	[Fact]
	public void AchievementsStepCountersAndUnlockMilestonesOnlyWhenSignedIn()
	{
		Load("MainMenu");
		PlayGames().ActivateAchievement(GooglePlayIntegration.AchievementNames.EnemiesDefeated);
		PlayGames().ActivateAchievement(GooglePlayIntegration.AchievementNames.BossDefeat2);
		PlayGamesPlatform play = PlayGamesPlatform.Instance;
		// One activation steps each of the three enemy tiers once.
		foreach (string tier in new[] { "1", "2", "3" })
			Assert.Equal(1, play.Steps["ACHIEVEMENT_ID_ENEMIES_" + tier]);
		Assert.Equal(100.0, play.Progress["ACHIEVEMENT_ID_BOSS_2"]);
		PlayGames().SignOut();
		// Signed out, the same call must not advance the first tier past 1.
		PlayGames().ActivateAchievement(GooglePlayIntegration.AchievementNames.EnemiesDefeated);
		Assert.Equal(1, play.Steps["ACHIEVEMENT_ID_ENEMIES_1"]);
	}

	[Fact]
	public void LeaderboardIsPostedAndTheScreensShowWhenSignedIn()
	{
		Load("MainMenu");
		Run("click AchievementsButton");
		Assert.True(Logged("Play Games: achievements shown"));
		PlayGames().CallGFunctions(GooglePlayIntegration.GFunctions.PostToLeaderboard);
		Assert.Equal(99999, PlayGamesPlatform.Instance.Scores["LEADERBOARD_ID"]);
		PlayGames().CallGFunctions(GooglePlayIntegration.GFunctions.ShowLeaderBoard);
		Assert.True(Logged("Play Games: leaderboard LEADERBOARD_ID shown"));
	}

	[Fact]
	public void NinetyStarsInAChapterUnlockItsStarAchievement()
	{
		// Every level in both chapters gets all three stars before the menu loads and evaluates
		// them.
		foreach (string chapter in new[] { "Chapter 1", "Chapter 2" })
			foreach (string level in MadLevel.GetAllLevelNames(MadLevel.Type.Level, chapter))
				foreach (string star in new[] { "star_1", "star_2", "star_3" })
					MadLevelProfile.SetLevelBoolean(level, star, true);
		MadLevelProfile.SetLevelBoolean("Level 1", "star_3", false); // chapter 1: 89 stars
		Load("MainMenu");
		// Only chapter 2 reaches the 90-star threshold, so only its achievement is unlocked and
		// chapter 1's is never reported.
		Assert.Equal(100.0, PlayGamesPlatform.Instance.Progress["ACHIEVEMENT_ID_STARS_2"]);
		Assert.False(PlayGamesPlatform.Instance.Progress.ContainsKey("ACHIEVEMENT_ID_STARS_1"));
	}

	// Job 12
	[Fact]
	public void SocialLoginGivesFiveCocoaReadsContactsAndSwapsTheButton()
	{
		Load("MainMenu");
		Assert.True(Logged("Profile: initialized"));
		Load("MainMenu"); // a second visit adds no handlers
		Run("click LoginButton");
		Assert.Equal(5, Balance("currency_koko"));
		// Exactly one contacts request is expected, which would not hold if the second load had
		// registered its handlers again.
		Assert.Single(EngineHost.LogLines.FindAll(l => l.Contains("get contacts for: 0")));
		Assert.False(Active("LoginButton"));
		Assert.True(Active("LoggedIn"));
		Assert.True(Active("ClickBlocker"));
		Assert.True(Active("CharacterShop"));
	}

	[Fact]
	public void InviteOnlyWhenLoggedIn()
	{
		Load("MainMenu");
		Run("click InviteButton");
		Assert.False(Logged("Invite:"));
		// Run executes its commands in order, logging in before the invite is sent.
		Run("click LoginButton", "click InviteButton");
		Assert.True(Logged("Invite: Let's play"));
	}

	// Job 13
	[Fact]
	public void BillingServiceRunsWhileTheShopsAreOpen()
	{
		Load("MainMenu");
		// The loop repeats the whole cycle, so the second showing checks that the service starts
		// again after being stopped once.
		for (int showing = 0; showing < 2; showing++)
		{
			// Opening the cocoa shop starts the service, and pressing the same button again closes
			// it and stops the service.
			Open("CocoaShopButton");
			Assert.True(SoomlaStore.IabServiceStarted);
			Open("CocoaShopButton");
			Assert.False(SoomlaStore.IabServiceStarted);
			Choose(showing == 0 ? 3 : 0); // character 4 each time
			Assert.True(SoomlaStore.IabServiceStarted);
			Open("CharShopClose");
			Assert.False(SoomlaStore.IabServiceStarted);
		}
	}

	// Job 31
	[Fact]
	public void PoolExamplesSpawnParticlesAndSounds()
	{
		Load("PoolTest");
		Run("wait 0.3");
		Assert.True(Active("WaitParticle(Clone)"));
		Assert.True(Active("SpawnParticle(Clone)"));
		AudioSource sound = Find<AudioSource>("SpawnSound(Clone)");
		Assert.Equal(new[] { "PoolSound" }, sound.played);
		// The pitch is allowed anywhere in the range, and the later check only needs it to differ
		// on the next play.
		Assert.InRange(sound.pitch, 0.7f, 1.4f);
		float pitch = sound.pitch;
		Run("wait 2.3");
		Assert.False(Active("WaitParticle(Clone)")); // died; the next one waits for the 3 s check
		Assert.Equal(2, sound.played.Count);
		Assert.NotEqual(pitch, sound.pitch);
		Run("wait 0.9");
		Assert.True(Active("WaitParticle(Clone)"));
	}
}
