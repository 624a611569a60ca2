using UnityEngine;

namespace GalneNex {
	/// <summary>
	/// Entry page settings (slider values), stored in prefs under their own name.
	/// </summary>
	public static class EntryPage {
		public static float GetFloat(string name, float defaultValue) {
			return PlayerPrefs.GetFloat(name, defaultValue);
		}

		public static void SetFloat(string name, float value) {
			PlayerPrefs.SetFloat(name, value);
		}
	}
}
