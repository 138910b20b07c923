// Stand-in for the engine's social API (UnityEngine.Social and UnityEngine.SocialPlatforms).
// The built-in default platform has no service: its user stays signed out and every request
// is answered false.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowAchievementsUI();
	}

	// The default platform.
	public class Local : ISocialPlatform
	{
		class User : ILocalUser
		{
			public bool authenticated { get { return false; } }
			/// <summary>
			/// Always answers false, unlike the engine's own Local platform, which signs the local
			/// user in and answers true.
			/// </summary>
			public void Authenticate(Action<bool> callback) { Answer(callback); }
		}

		ILocalUser user = new User();

		public ILocalUser localUser { get { return user; } }
		public void ReportProgress(string achievementID, double progress, Action<bool> callback) { Answer(callback); }
		public void ReportScore(long score, string board, Action<bool> callback) { Answer(callback); }
		public void ShowAchievementsUI() { }

		static void Answer(Action<bool> callback)
		{
			if (callback != null)
				callback(false);
		}
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active = new Local();

		static Social()
		{
			EngineHost.OnReset += delegate { active = new Local(); };
		}

		public static ISocialPlatform Active
		{
			get { return active; }
			set { active = value; }
		}

		public static ILocalUser localUser { get { return active.localUser; } }

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			active.ReportProgress(achievementID, progress, callback);
		}

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			active.ReportScore(score, board, callback);
		}

		public static void ShowAchievementsUI()
		{
			active.ShowAchievementsUI();
		}
	}
}
