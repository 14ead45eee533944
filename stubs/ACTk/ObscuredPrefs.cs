// Stand-in for Anti-Cheat Toolkit ObscuredPrefs: plain values in UnityEngine.PlayerPrefs (bools as int 0/1), under keys of
// their own, so a plain PlayerPrefs key of the same name is another entry.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	public static class ObscuredPrefs
	{
		static string Key(string key) { return "obscured:" + key; }

		public static bool HasKey(string key) { return PlayerPrefs.HasKey(Key(key)); }
		public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(Key(key), defaultValue); }
		public static void SetInt(string key, int value) { PlayerPrefs.SetInt(Key(key), value); }
		public static bool GetBool(string key, bool defaultValue = false) { return PlayerPrefs.GetInt(Key(key), defaultValue ? 1 : 0) != 0; }
		public static void SetBool(string key, bool value) { PlayerPrefs.SetInt(Key(key), value ? 1 : 0); }
	}
}
