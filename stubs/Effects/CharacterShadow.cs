// Stand-in for the CharacterShadow rendering effect: tracks the camera passes forwarded to it.
using UnityEngine;

public class CharacterShadow : MonoBehaviour {
    public Camera lastCamera;
    public bool rendering;
    public int renderedCount;

    public void OnPreCull() {
        lastCamera = Camera.current;
        rendering = true;
    }

    public void OnPostRender() {
        if (rendering)
            renderedCount++;
        rendering = false;
    }
}
