// Host API of the engine stand-in (not an engine class): what the engine's player loop and
// build settings do, driven by the example and the tests. Scenes are registered builders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static float FrameTime = 1f / 30f;
		public static List<string> LogLines = new List<string>();
		public static event Action OnReset;

		static readonly List<string> sceneNames = new List<string>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void RegisterScene(string name, Action build)
		{
			if (!scenes.ContainsKey(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		internal static int SceneIndex(string name) { return name == null ? -1 : sceneNames.IndexOf(name); }
		internal static Action SceneBuilder(string name) { return scenes[name]; }

		public static void LoadScene(string name)
		{
			Application.LoadLevel(name);
			Step(1);
		}

		public static void Step(int frames = 1) { Step(frames, FrameTime); }
		public static void Step(int frames, float frameTime)
		{
			for (int i = 0; i < frames; i++) World.Frame(frameTime);
		}

		public static void RunSeconds(float seconds) { Step((int)Math.Ceiling(seconds / FrameTime - 1e-4)); }

		public static void SetScreenSize(int width, int height) { Screen.w = width; Screen.h = height; }
		public static void SeedRandom(int seed) { Random.Seed(seed); }

		public static void SetTouch(TouchPhase phase, Vector2 position) { Input.SetTouch(phase, position); }
		public static void ClearTouch() { Input.ClearTouch(); }
		public static void SetMouse(bool down, Vector2 position) { Input.SetMouse(down, position); }

		// By name, active or not (an active one first), as the editor's hierarchy shows it.
		public static GameObject FindAny(string name)
		{
			GameObject active = GameObject.Find(name);
			if (active != null) return active;
			foreach (GameObject go in World.objects.ToArray())
				if (go.name == name && go != null) return go;
			return null;
		}

		public static void LoadPrefs(string path) { PlayerPrefs.Load(path); }
		public static void SavePrefs(string path) { PlayerPrefs.Save(path); }

		// Destroys every object and clears the world's state; the scene registry stays.
		public static void Reset()
		{
			World.Reset();
			Time.Reset();
			Input.Reset();
			SetScreenSize(1280, 720);
			SeedRandom(0);
			PlayerPrefs.DeleteAll();
			LogLines.Clear();
			Application.levelName = "";
			Application.level = 0;
			if (OnReset != null) OnReset();
		}
	}
}
