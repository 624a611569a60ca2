// Stand-in for the KCBasicMeshExploder effect: Explode hides the object's mesh once and marks it exploded.
using UnityEngine;

public class KCBasicMeshExploder : MonoBehaviour {
    public bool exploded;

    public void Explode() {
        if (exploded)
            return;
        exploded = true;
        Renderer r = GetComponent<Renderer>();
        if (r)
            r.enabled = false;
    }
}
