using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each test is a fresh start of the game: an empty world with the example's scenes, the game's
/// static fields back at their first values, and PlayerPrefs empty.
/// </summary>
public abstract class GameTest
{
	static Dictionary<FieldInfo, object> firstValues;

	protected GameTest()
	{
		if (firstValues == null)
		{
			Scenes.RegisterAll();
			firstValues = new Dictionary<FieldInfo, object>();
			foreach (FieldInfo f in StaticFields()) firstValues[f] = f.GetValue(null);
		}
		EngineHost.Reset();
		foreach (KeyValuePair<FieldInfo, object> kv in firstValues) kv.Key.SetValue(null, kv.Value);
	}

	static IEnumerable<FieldInfo> StaticFields()
	{
		foreach (Type t in typeof(BBBSingleton).Assembly.GetTypes())
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!f.IsLiteral && !f.IsInitOnly && !t.IsGenericTypeDefinition) yield return f;
	}

	/// <summary>Runs the example's typed commands, one a line; returns the last answer.</summary>
	protected static string Run(params string[] lines)
	{
		string answer = null;
		foreach (string line in lines) answer = Commands.Run(line) ?? answer;
		return answer;
	}

	/// <summary>Loads a scene as the engine does and lets its Start run.</summary>
	protected static void Load(string scene)
	{
		EngineHost.LoadScene(scene);
		EngineHost.Step(1);
	}

	protected static bool Logged(string text)
	{
		return EngineHost.LogLines.Exists(l => l.Contains(text));
	}

	protected static T Find<T>(string name) where T : Component
	{
		return EngineHost.FindAny(name).GetComponent<T>();
	}
}
