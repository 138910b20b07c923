/*
 * Connects the game to Google Play Games for sign-in, achievements and a leaderboard. Callers can
 * pick an action through the GFunctions enum via CallGFunctions or call the public methods
 * directly, for example from UI buttons. Sign-in activates PlayGamesPlatform as Unity's
 * Social.Active, and most later calls go through Social or PlayGamesPlatform.Instance.
 * Achievement, board and show calls check the Authenticated property first, except
 * PostToLeaderBoard and the test achievement methods. The only state shared between calls is the
 * in-progress sign-in flag, the one-time auto-login flag and the numOfKills score.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using GooglePlayGames.BasicApi.Multiplayer;
using UnityEngine.SocialPlatforms;

public class GooglePlayIntegration : MonoBehaviour {

	#region InspectorVariables

	public AudioClip UiBeepFx;
	public GameObject signinButton;
	public GameObject signinMessage;

	#endregion InspectorVariables
	#region MemberVariables
	/// <summary>
	/// True from the moment Authenticate is requested until its callback runs, so repeated LogIn
	/// calls during that time are ignored.
	/// </summary>
	bool mAuthenticating = false;
	/// <summary>
	/// Static, so it outlives this component: only the first Start in the running process triggers
	/// an automatic login, not later scene loads or new instances.
	/// </summary>
	static bool sAutoAuthenticate = true;
	#endregion MemberVariables
	#region UnityMethods

	#endregion UnityMethods

	/// <summary>
	/// Maps an enum value to the matching method and returns the same value unchanged. TEST has no
	/// case, so passing it does nothing.
	/// </summary>
	public GFunctions CallGFunctions (GFunctions funct)
	{
		switch (funct) 
		{
		case GFunctions.LogIn:
			LogIn();
            break;
		case GFunctions.UnlockAchievement:
			UnlockAchievement();
			break;
		case GFunctions.IncrementAchievement:
			IncrementAchievement();
			break;
		case GFunctions.ShowAchievements:
			ShowAchievements();
			break;
		case GFunctions.PostToLeaderboard:
			PostToLeaderBoard();
			break;
		case GFunctions.ShowLeaderBoard:
			ShowLeaderboard();
			break;

      }
      return funct;
    }

    /// <summary>
    /// Value sent by PostToLeaderBoard as the score; RecordClickEvents adds one to it each call.
    /// </summary>
    public int numOfKills = 99999;

	public enum AchievementNames
	{
        EnemiesDefeated,
        BoxesDestroyed,
        CoinsCollected,
        Bounces,
        SkillsUsed,
        Powerups,
        Levels15,
        Levels30,
        Levels45,
        Levels60,
        Levels75,
        Levels90,
        BossDefeat1,
        BossDefeat2,
        BossDefeat3,
        Stars1,
        Stars2,
        Stars3
    }

	/// <summary>
	/// Does nothing unless the player is signed in. Counter categories (enemies, boxes, coins,
	/// bounces, skills, power-ups) add 1 to each of three tiered incremental achievements at once,
	/// so a single event advances all tiers together. Level, boss and star milestones are reported
	/// as 100 percent progress, which unlocks them outright. All success callbacks are empty, so
	/// failures are not reported.
	/// </summary>
	public void ActivateAchievement(AchievementNames achiv)
	{
		if (Authenticated)
		{
            switch (achiv)
            {
                case AchievementNames.EnemiesDefeated:
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ENEMIES_1", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ENEMIES_2", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ENEMIES_3", 1, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.BoxesDestroyed:
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_BOXES_1", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_BOXES_2", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_BOXES_3", 1, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.CoinsCollected:
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_COINS_1", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_COINS_2", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_COINS_3", 1, (bool success) =>
                    {
                    });
                    break;

                case AchievementNames.Bounces:
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_BOUNCES_1", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_BOUNCES_2", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_BOUNCES_3", 1, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.SkillsUsed:
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_SKILLS_1", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_SKILLS_2", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_SKILLS_3", 1, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.Powerups:
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_POWERUPS_1", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_POWERUPS_2", 1, (bool success) =>
                    {
                    });
                    GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_POWERUPS_3", 1, (bool success) =>
                    {
                    });
                    break;

                case AchievementNames.Levels15:
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVELS_15", 100.0f, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.Levels30:
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVELS_30", 100.0f, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.Levels45:
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVELS_45", 100.0f, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.Levels60:
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVELS_60", 100.0f, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.Levels75:
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVELS_75", 100.0f, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.Levels90:
                    Social.ReportProgress("ACHIEVEMENT_ID_LEVELS_90", 100.0f, (bool success) =>
                    {
                    });
                    break;

                case AchievementNames.BossDefeat1:
                    Social.ReportProgress("ACHIEVEMENT_ID_BOSS_1", 100.0f, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.BossDefeat2:
                    Social.ReportProgress("ACHIEVEMENT_ID_BOSS_2", 100.0f, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.BossDefeat3:
                    Social.ReportProgress("ACHIEVEMENT_ID_BOSS_3", 100.0f, (bool success) =>
                    {
                    });
                    break;

                case AchievementNames.Stars1:
                    Social.ReportProgress("ACHIEVEMENT_ID_STARS_1", 100.0f, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.Stars2:
                    Social.ReportProgress("ACHIEVEMENT_ID_STARS_2", 100.0f, (bool success) =>
                    {
                    });
                    break;
                case AchievementNames.Stars3:
                    Social.ReportProgress("ACHIEVEMENT_ID_STARS_3", 100.0f, (bool success) =>
                        {
                    });
                    break;

                // Reached only for an integer cast to the enum that matches none of its named
                // values.
                default:
                    Debug.Log("ERROR: Achievement not found");
                    break;
            }

        }
	}

	#region Callbacks
	
	void Start()
	{
		// Clears the flag right after the first login attempt, so returning to this scene does not
		// prompt again.
		if(sAutoAuthenticate)
		{
			CallGFunctions(GFunctions.LogIn);
			sAutoAuthenticate = false;
		}
	}
	
	void Update()
	{
			
	}
	
	#region Authentication
	/// <summary>
	/// Toggles sign-in: when signed in it signs out, otherwise it configures and activates the Play
	/// Games platform and starts authentication. The result arrives later through the Authenticate
	/// callback, so callers must not assume they are signed in when this returns.
	/// </summary>
	public void LogIn()
	{
		//Ignores the call while authentication is in progress
		if (Authenticating) return;

        Beep();

		//If signed in, signout
		if(Authenticated)
		{
			// A second beep here means a sign-out plays the beep twice.
			Beep();
			SignOut();
		} 
		else //If not, sign in
		{
			if (Authenticated || mAuthenticating) 
			{
				Debug.LogWarning("Ignoring repeated call to Authenticate().  @@@@@@");
				return;
			}
			
			// Create client configuration
			GooglePlayGames.BasicApi.PlayGamesClientConfiguration config = new GooglePlayGames.BasicApi.PlayGamesClientConfiguration.Builder().Build();
			
			// Initialize and activate the platform
			GooglePlayGames.PlayGamesPlatform.InitializeInstance(config);
			// Activate makes PlayGamesPlatform the Social.Active platform, which Authenticated,
			// SignOut and the Social calls below depend on.
			GooglePlayGames.PlayGamesPlatform.Activate();
			
			
			// Authenticate
			mAuthenticating = true;
			Social.localUser.Authenticate((bool success) => 
			                              {
				// Cleared on success or failure, so a failed attempt can be retried with another
				// LogIn call.
				mAuthenticating = false;
				
				if (success) 
				{
					Debug.Log("Login successful!");
				} 
				else 
				{
					Debug.LogWarning("Failed to sign in with Google Play Games.");
				}
			});
		}
	}

	public bool Authenticating 
	{
		get { return mAuthenticating; }
	}

	public bool Authenticated
	{
		// Reads whatever platform is currently Social.Active, so before Activate has run this
		// reports the default platform's user.
		get { return UnityEngine.Social.Active.localUser.authenticated; }
	}

	/// <summary>
	/// Requires that Activate has already run, because the cast of Social.Active to
	/// PlayGamesPlatform fails otherwise.
	/// </summary>
	public void SignOut()
	{
		//Signs out
		((GooglePlayGames.PlayGamesPlatform)Social.Active).SignOut();
	}
	#endregion Authentication
	
	#region Achievements
	// put these following functions behind a button
	// to test UI
	public void RevealAchievement()
	{
		// Reporting 0 percent progress reveals a hidden achievement without unlocking it.
		Social.ReportProgress("ACHIEVEMENT_ID_STANDARD", 0.0f, (bool success) => 
		                      {
			Debug.Log("Reveal Achievement " + success);
		} );
	}
	
	public void UnlockAchievement()
	{                              
		Social.ReportProgress("ACHIEVEMENT_ID_STANDARD", 100.0f, (bool success) => 
		                      {
			Debug.Log("Unlock Achievement " + success);
		} );
	}
	
	public void IncrementAchievement()
	{                              
		// Adds one step to the first enemies tier only; the result is ignored.
		GooglePlayGames.PlayGamesPlatform.Instance.IncrementAchievement("ACHIEVEMENT_ID_ENEMIES_1", 1, (bool success) => 
		                                                                {
		});
	}
	#endregion Achievements
	
	#region Leaderboard
	/// <summary>
	/// Beeps even when the player is not signed in, in which case no UI opens.
	/// </summary>
	public void ShowAchievements()
	{
        Beep();

        if (Authenticated)
        {
            Social.ShowAchievementsUI();
        }
	}
	
	public void PostToLeaderBoard()					
	{ 
        Beep();

        // Posts numOfKills without checking Authenticated; the callback logs whether the post
        // succeeded.
        Social.ReportScore(numOfKills, "LEADERBOARD_ID", (bool success) => 
		                   {
			Debug.Log("Post to LeaderBoard " + success);
		} );
		
	}
	
	public void ShowLeaderboard()
	{
        Beep();

        if (Authenticated)
        {
            // Opens the UI for this one board rather than the list of all boards.
            GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI("LEADERBOARD_ID");
        }
	}
	#endregion Leaderboard

    public void RecordClickEvents()
    {
        numOfKills++;

        Beep();
    }

    void Beep()
    {
        // Plays the clip once at the world origin through a temporary audio source, so several
        // beeps can overlap.
        AudioSource.PlayClipAtPoint(UiBeepFx, Vector3.zero);
    }
    #endregion Callbacks

    public enum GFunctions
    {
        LogIn,
        UnlockAchievement,
        IncrementAchievement,
        ShowAchievements,
        PostToLeaderboard,
        ShowLeaderBoard,
        TEST
    };

}
