// Stand-in for the engine's ads add-on, UnityEngine.Advertisements (not the real library): a
// local ad service. Ads are ready once initialized; showing one logs the zone and reports the
// result through the callback at once (Finished unless a test set NextResult).
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>Result of the next shown ad; goes back to Finished once used.</summary>
		public static ShowResult NextResult = ShowResult.Finished;

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static bool isShowing { get; private set; }

		static Advertisement()
		{
			EngineHost.OnReset += () =>
			{
				NextResult = ShowResult.Finished;
				isInitialized = false;
				isShowing = false;
			};
		}

		public static void Initialize(string gameId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("Ads initialized: " + gameId + (testMode ? " (test mode)" : ""));
		}

		public static bool IsReady()
		{
			return isInitialized;
		}

		public static bool IsReady(string zone)
		{
			return isInitialized;
		}

		public static void Show()
		{
			Show(null, null);
		}

		/// <summary>A null zone is the default zone. Not initialized: nothing shown, Failed.</summary>
		public static void Show(string zone, ShowOptions options)
		{
			ShowResult result = ShowResult.Failed;
			if (isInitialized)
			{
				Debug.Log("Ad shown: " + (zone ?? "default"));
				result = NextResult;
				NextResult = ShowResult.Finished;
				isShowing = true;
			}
			try
			{
				if (options != null && options.resultCallback != null)
					options.resultCallback(result);
			}
			finally
			{
				isShowing = false;
			}
		}
	}
}
