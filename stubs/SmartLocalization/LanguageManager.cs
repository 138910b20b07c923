// Stand-in for the SmartLocalization add-on (not the real library): texts come from
// Data/Languages/<code>.txt ("key=value" lines); "en" is loaded when the instance is made.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager
	{
		static LanguageManager instance;

		static LanguageManager()
		{
			EngineHost.OnReset += () => instance = null;
		}

		public static LanguageManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new LanguageManager();
					instance.Load("en");
				}
				return instance;
			}
		}

		public static bool HasInstance { get { return instance != null; } }

		public event Action<LanguageManager> OnChangeLanguage;

		Dictionary<string, string> texts = new Dictionary<string, string>();

		bool Load(string code)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Data", "Languages", code + ".txt");
			if (!File.Exists(path))
			{
				Debug.LogError("LanguageManager: no language " + code);
				return false;
			}
			texts = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
			return true;
		}

		/// <summary>Loads that language and tells the listeners; an unknown code changes nothing.</summary>
		public void ChangeLanguage(string languageCode)
		{
			if (Load(languageCode) && OnChangeLanguage != null) OnChangeLanguage(this);
		}

		/// <summary>The text of key in the loaded language, or null.</summary>
		public string GetTextValue(string key)
		{
			string value;
			return texts.TryGetValue(key, out value) ? value : null;
		}
	}
}
