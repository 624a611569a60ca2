// Stand-in for the Unity engine (UnityEngine): the legacy GUITexture (state only).
namespace UnityEngine {
    public class GUIElement : Behaviour { }
    public class GUITexture : GUIElement {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
    }
}
