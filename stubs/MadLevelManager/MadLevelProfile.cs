// Stand-in for the Mad Level Manager add-on's saved progress (not the real library): per-level
// flags in PlayerPrefs under "MadLevelProfile|<level>|<key>" (1 or 0). The flag names used so far
// are listed in "MadLevelProfile|keys", so Reset can delete every flag of every level.
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevelProfile
	{
		const string Prefix = "MadLevelProfile|";
		const string KeyList = Prefix + "keys";

		public static bool GetLevelBoolean(string levelName, string key)
		{
			return PlayerPrefs.GetInt(Prefix + levelName + "|" + key, 0) != 0;
		}

		public static void SetLevelBoolean(string levelName, string key, bool value)
		{
			string keys = PlayerPrefs.GetString(KeyList, "");
			if (System.Array.IndexOf(keys.Split(','), key) < 0)
				PlayerPrefs.SetString(KeyList, keys.Length == 0 ? key : keys + "," + key);
			PlayerPrefs.SetInt(Prefix + levelName + "|" + key, value ? 1 : 0);
		}

		public static void SetCompleted(string levelName, bool completed)
		{
			SetLevelBoolean(levelName, "completed", completed);
		}

		public static void SetLocked(string levelName, bool locked)
		{
			SetLevelBoolean(levelName, "locked", locked);
		}

		public static void Reset()
		{
			string keys = PlayerPrefs.GetString(KeyList, "");
			if (keys.Length > 0)
				foreach (string level in MadLevel.GetAllLevelNames())
					foreach (string key in keys.Split(','))
						PlayerPrefs.DeleteKey(Prefix + level + "|" + key);
			PlayerPrefs.DeleteKey(KeyList);
		}
	}
}
