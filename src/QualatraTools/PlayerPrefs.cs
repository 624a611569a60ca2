/*
 * Passes int reads, int writes and Save straight to UnityEngine.PlayerPrefs; bools share the int
 * store under the same key.
 */
namespace QualatraTools {
	/// <summary>
	/// UnityEngine.PlayerPrefs with bools, stored as 1 or 0.
	/// </summary>
	public static class PlayerPrefs {
		public static int GetInt(string key) { return UnityEngine.PlayerPrefs.GetInt(key); }
		public static int GetInt(string key, int defaultValue) { return UnityEngine.PlayerPrefs.GetInt(key, defaultValue); }
		public static void SetInt(string key, int value) { UnityEngine.PlayerPrefs.SetInt(key, value); }
		/// <summary>
		/// A missing key yields the default as 1 or 0; any stored int other than 1, such as 2 from
		/// SetInt, reads as false.
		/// </summary>
		public static bool GetBool(string key, bool defaultValue = false) { return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
		public static void SetBool(string key, bool value) { UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0); }
		public static void Save() { UnityEngine.PlayerPrefs.Save(); }
	}
}
