// Stand-in for the Unity engine (UnityEngine): the UI namespace (UnityEngine.UI); src/ imports it but uses none of its types, so one base type makes it exist.
namespace UnityEngine.UI {
    public abstract class Graphic : Behaviour {
        public Color color = Color.white;
    }
}
