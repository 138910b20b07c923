// Stand-in for the Mad Level Manager add-on's level list (not the real library): the levels
// come from Data/Levels.txt ("name|type|group|scene|arguments" lines); loading a level makes it
// current and loads its scene with Application.LoadLevel.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		/// <summary>An Extension row continues the level before it in the list.</summary>
		public enum Type { Other, Level, Extension }

		class Entry
		{
			public string name, group, scene, arguments;
			public Type type;
		}

		static List<Entry> levels;
		static Entry current;
		static int loadFrame = -1; // frame of our last load: its scene only arrives next frame

		static MadLevel()
		{
			EngineHost.OnReset += () => { current = null; loadFrame = -1; };
		}

		static List<Entry> Levels
		{
			get
			{
				if (levels != null) return levels;
				levels = new List<Entry>();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", "Levels.txt")))
				{
					if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
					string[] f = line.Split('|');
					levels.Add(new Entry { name = f[0], type = (Type)Enum.Parse(typeof(Type), f[1]), group = f[2], scene = f[3], arguments = f[4] });
				}
				return levels;
			}
		}

		/// <summary>
		/// The current level. After a scene load not made here, it is the first level of the
		/// loaded scene, unless the current one is in that scene already.
		/// </summary>
		static Entry Current
		{
			get
			{
				string scene = Application.loadedLevelName;
				if (Time.frameCount != loadFrame && (current == null || current.scene != scene))
					current = Levels.Find(e => e.scene == scene);
				return current;
			}
		}

		public static string currentLevelName { get { return Current != null ? Current.name : null; } }
		public static string currentGroupName { get { return Current != null ? Current.group : null; } }
		public static string arguments { get { return Current != null ? Current.arguments : null; } }

		static Entry After(Entry e, Predicate<Entry> match)
		{
			for (int i = Levels.IndexOf(e) + 1; i < Levels.Count; i++)
				if (match(Levels[i])) return Levels[i];
			return null;
		}

		static Entry Extension()
		{
			Entry c = Current;
			int i = Levels.IndexOf(c) + 1;
			return c != null && i < Levels.Count && Levels[i].type == Type.Extension ? Levels[i] : null;
		}

		public static bool hasExtension { get { return Extension() != null; } }

		public static bool CanContinue() { return Extension() != null; }

		public static void Continue() { Load(Extension()); }

		public static string[] GetAllLevelNames()
		{
			return Levels.ConvertAll(e => e.name).ToArray();
		}

		public static string[] GetAllLevelNames(string group)
		{
			return Levels.FindAll(e => e.group == group).ConvertAll(e => e.name).ToArray();
		}

		public static string[] GetAllLevelNames(Type type, string group)
		{
			return Levels.FindAll(e => e.type == type && e.group == group).ConvertAll(e => e.name).ToArray();
		}

		static Entry NextInGroup(Type type)
		{
			Entry c = Current;
			return c == null ? null : After(c, e => e.type == type && e.group == c.group);
		}

		public static bool HasNextInGroup(Type type) { return NextInGroup(type) != null; }

		public static void LoadNextInGroup(Type type) { Load(NextInGroup(type)); }

		/// <summary>Loads the next level of the list (extensions are reached by Continue).</summary>
		public static void LoadNextAsync()
		{
			Entry c = Current;
			Load(c == null ? null : After(c, e => e.type != Type.Extension));
		}

		public static void LoadLevelByNameAsync(string levelName)
		{
			Entry e = Levels.Find(l => l.name == levelName);
			if (e == null) Debug.LogError("MadLevel: no level named " + levelName);
			else Load(e);
		}

		public static void ReloadCurrent() { Load(Current); }

		static void Load(Entry e)
		{
			if (e == null)
			{
				Debug.LogError("MadLevel: no such level to load");
				return;
			}
			current = e;
			loadFrame = Time.frameCount;
			Application.LoadLevel(e.scene);
		}
	}
}
