using UnityEngine;
using System.IO;

public static class KCSave {
	// Creates (if missing) the folder name under the app's persistent data path and returns its path.
	public static string createdirectories(string name) {
		string path = Path.Combine(Application.persistentDataPath, name);
		Directory.CreateDirectory(path);
		return path;
	}
}
