// Stand-in for the Google Play Games add-on (not the real library): a local sign-in and
// achievements service. Sign-in always succeeds; achievement progress, incremental steps and
// leaderboard scores are kept in memory, logged and reported as successful.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			public PlayGamesClientConfiguration Build()
			{
				return new PlayGamesClientConfiguration();
			}
		}
	}
}

// Only imported by the game; a type makes the namespaces visible from this assembly.
namespace GooglePlayGames.BasicApi.SavedGame
{
	internal class SavedGamePlaceholder { }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	internal class MultiplayerPlaceholder { }
}

namespace GooglePlayGames
{
	public class PlayGamesLocalUser : ILocalUser
	{
		public bool authenticated { get; internal set; }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Play Games: signed in");
			if (callback != null) callback(true);
		}
	}

	public class PlayGamesPlatform : ISocialPlatform
	{
		static PlayGamesPlatform instance;

		readonly PlayGamesLocalUser user = new PlayGamesLocalUser();

		static PlayGamesPlatform()
		{
			EngineHost.OnReset += () => instance = null;
		}

		public static PlayGamesPlatform Instance
		{
			get
			{
				if (instance == null) instance = new PlayGamesPlatform();
				return instance;
			}
		}

		/// <summary>Incremental achievement steps by achievement id.</summary>
		public Dictionary<string, int> Steps { get; } = new Dictionary<string, int>();
		/// <summary>Last reported progress (0..100) by achievement id.</summary>
		public Dictionary<string, double> Progress { get; } = new Dictionary<string, double>();
		/// <summary>Best score by leaderboard id.</summary>
		public Dictionary<string, long> Scores { get; } = new Dictionary<string, long>();

		public static void InitializeInstance(GooglePlayGames.BasicApi.PlayGamesClientConfiguration configuration)
		{
			if (instance == null) instance = new PlayGamesPlatform();
		}

		/// <summary>Makes this platform UnityEngine.Social.Active.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser
		{
			get { return user; }
		}

		public void SignOut()
		{
			user.authenticated = false;
			Debug.Log("Play Games: signed out");
		}

		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			Progress[achievementID] = progress;
			Debug.Log("Play Games: achievement " + achievementID + " progress " + progress);
			if (callback != null) callback(true);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			int total;
			Steps.TryGetValue(achievementID, out total);
			Steps[achievementID] = total + steps;
			Debug.Log("Play Games: achievement " + achievementID + " steps " + (total + steps));
			if (callback != null) callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			long best;
			if (!Scores.TryGetValue(board, out best) || score > best)
				Scores[board] = score;
			Debug.Log("Play Games: score " + score + " posted to " + board);
			if (callback != null) callback(true);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log("Play Games: achievements shown");
		}

		public void ShowLeaderboardUI(string leaderboardId)
		{
			Debug.Log("Play Games: leaderboard " + leaderboardId + " shown");
		}
	}
}
