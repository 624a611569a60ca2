/*
 * At Start, has ReplayManager load the replay file only if Resources finds it by its name without
 * .bytes.
 */
using UnityEngine;

public class replayAtStart : MonoBehaviour {
    public string fileName = "recordedMovements.bytes";

    void Start() {
        if (Resources.Load(fileName.Replace(".bytes", string.Empty)) != null) {

            // get replay file
            ReplayManager.loadFromFile(fileName);
        }
    }
}
