// Stand-in for the engine's Application: level loading over the host's scene registry
// (EngineHost.RegisterScene); the load happens at the start of the next frame.
namespace UnityEngine
{
	public static class Application
	{
		internal static string levelName = "";
		internal static int level;

		public static string loadedLevelName { get { return levelName; } }
		public static int loadedLevel { get { return level; } }

		public static void LoadLevel(string name)
		{
			if (!CanStreamedLevelBeLoaded(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			World.pendingLoad = name;
		}

		// A scene registered without a builder is one whose data is not there yet.
		public static bool CanStreamedLevelBeLoaded(string name) { return EngineHost.SceneIndex(name) >= 0 && EngineHost.SceneBuilder(name) != null; }

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}
}
