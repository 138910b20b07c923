/*
 * Runs one typed test command per call: Run trims the line, splits it on spaces, skips blank lines
 * and lines starting with #, and dispatches on the first word. Object names are rebuilt from the
 * remaining words by Rest, resolved through Find, and reached by SendMessage or a component call.
 * Numbers are parsed with the invariant culture, so "0.5" reads the same on any machine. Only the
 * query commands produce an answer, which is printed and returned; the other commands return null.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The example's typed commands: what the engine's player, NGUI's touch handling and a tester's
/// eyes do. Each prints its answer, if any, and returns it.
/// </summary>
public static class Commands
{
	public static string Run(string line)
	{
		// Splitting on spaces only means a tab inside a line stays part of a word, while
		// RemoveEmptyEntries makes a run of spaces act as one.
		string[] p = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (p.Length == 0 || p[0].StartsWith("#")) return null;
		string answer = null;
		switch (p[0])
		{
			case "wait": EngineHost.RunSeconds(Float(p[1])); break;
			// Application.LoadLevel completes on a later frame, so one frame is stepped before the
			// next command inspects the new scene.
			case "load": Application.LoadLevel(Rest(p, 1)); EngineHost.Step(1); break;
			case "click": Click(Rest(p, 1)); break;
			case "tap": Tap(Rest(p, 1)); break;
			// Words from the fourth on form one argument: "send Door Open 3" sends Open with the
			// int 3, and "send Door Open" sends no argument.
			case "send": Send(p[1], p[2], p.Length > 3 ? Arg(Rest(p, 3)) : null); break;
			// Phase names match ignoring case, so "began" and "Began" both parse.
			case "touch": EngineHost.SetTouch((TouchPhase)Enum.Parse(typeof(TouchPhase), p[1], true), new Vector2(Float(p[2]), Float(p[3]))); break;
			case "release": EngineHost.ClearTouch(); break;
			// Only the exact word "down" presses the button; any other word releases it.
			case "mouse": EngineHost.SetMouse(p[1] == "down", new Vector2(Float(p[2]), Float(p[3]))); break;
			case "show": answer = Show(EngineHost.FindAny(Rest(p, 1))); break;
			case "prefs": answer = Prefs(Rest(p, 1)); break;
			case "balance": answer = p[1] + " = " + Soomla.Store.StoreInventory.GetItemBalance(p[1]); break;
			default: answer = "unknown command: " + p[0]; break;
		}
		if (answer != null) Console.WriteLine(answer);
		return answer;
	}

	/// <summary>
	/// Joins p[from..] with single spaces, so "click  My  Button" reaches Find as "My Button".
	/// </summary>
	static string Rest(string[] p, int from) { return string.Join(" ", p, from, p.Length - from); }

	static float Float(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static object Arg(string s)
	{
		int i; float f; bool b;
		// Tried in the order int, float, bool, text: "3" stays an int rather than becoming 3f,
		// "2.5" becomes a float, "True" a bool, and anything else stays the raw string.
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		if (bool.TryParse(s, out b)) return b;
		return s;
	}

	/// <summary>The active object of that name: a touch only reaches what is shown.</summary>
	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Console.WriteLine("no active object named " + name);
		return go;
	}

	/// <summary>NGUI raycasts enabled colliders only: an object whose collider is disabled takes no click.</summary>
	static void Click(string name)
	{
		GameObject go = Find(name);
		if (go == null) return;
		Collider c = go.GetComponent<Collider>();
		// An object with no collider at all still gets the message; only a present but disabled
		// collider blocks it.
		if (c != null && !c.enabled) Console.WriteLine(name + " takes no click: its collider is disabled");
		else go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	static void Tap(string name)
	{
		GameObject go = Find(name);
		if (go != null) go.GetComponent<MadLevelManager.MadSprite>().Tap();
	}

	static void Send(string name, string method, object arg)
	{
		GameObject go = Find(name);
		if (go == null) return;
		if (arg == null) go.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
	}

	static string Show(GameObject go)
	{
		if (go == null) return "no object of that name";
		StringBuilder sb = new StringBuilder();
		sb.Append(go.name).Append(go.activeInHierarchy ? " active " : " inactive ").Append(go.transform.position);
		foreach (Component c in go.GetComponents<Component>())
		{
			// Any component type with a public parameterless Describe adds one indented line
			// holding the returned value.
			MethodInfo describe = c.GetType().GetMethod("Describe", Type.EmptyTypes);
			if (describe != null) sb.Append("\n  ").Append(describe.Invoke(c, null));
		}
		return sb.ToString();
	}

	static string Prefs(string key)
	{
		if (!PlayerPrefs.HasKey(key)) return key + " unset";
		// A null string or a NaN float is taken as a sign that the key holds another type, so the
		// int read is the last resort.
		string s = PlayerPrefs.GetString(key, null);
		if (s != null) return key + " = " + s;
		float f = PlayerPrefs.GetFloat(key, float.NaN);
		if (!float.IsNaN(f)) return key + " = " + f.ToString(CultureInfo.InvariantCulture);
		return key + " = " + PlayerPrefs.GetInt(key);
	}
}
