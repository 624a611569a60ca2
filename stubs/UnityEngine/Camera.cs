// Stand-in for the Unity engine (UnityEngine): Camera (main, current, a plain projection, the render callbacks).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Camera : Behaviour {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float depth;

        public static Camera current { get; private set; }
        public static Camera main { get { return Enabled().FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
        public static Camera[] allCameras { get { return Enabled().ToArray(); } }

        /// <summary>
        /// This is always the full screen size, because this stub has no viewport rect. Unity takes
        /// the camera's pixel rect, which is smaller when the viewport covers only part of the
        /// screen.
        /// </summary>
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        static IEnumerable<Camera> Enabled() {
            foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
                if (c != null && c.enabled && c.gameObject.activeInHierarchy) yield return c;
        }

        // Half size of the view at distance z: perspective grows with z, orthographic does not.
        Vector2 Half(float z) {
            float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector2(h * aspect, h);
        }

        /// <summary>Screen pixels (origin bottom-left); z = distance in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 position) {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 h = Half(l.z);
            return new Vector3((l.x / h.x + 1f) * 0.5f, (l.y / h.y + 1f) * 0.5f, l.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return ViewportToWorldPoint(new Vector3(position.x / pixelWidth, position.y / pixelHeight, position.z));
        }
        public Vector3 ViewportToWorldPoint(Vector3 position) {
            Vector2 h = Half(position.z);
            Vector3 l = new Vector3((position.x * 2f - 1f) * h.x, (position.y * 2f - 1f) * h.y, position.z);
            return transform.position + transform.rotation * l;
        }
        public Ray ScreenPointToRay(Vector3 position) {
            Vector3 o = ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
            Vector3 d = orthographic ? transform.rotation * Vector3.forward
                : ScreenToWorldPoint(new Vector3(position.x, position.y, 1f)) - transform.position;
            return new Ray(o, d);
        }

        /// <summary>Each enabled camera on an active object, by depth, gets OnPreCull then OnPostRender.</summary>
        internal static void RenderAll() {
            // Only OnPreCull and OnPostRender are sent here, and nothing is drawn. Unity also
            // sends OnPreRender and other callbacks in between, and it renders the scene.
            foreach (Camera c in Enabled().OrderBy(c => c.depth).ToList()) {
                if (c == null || !c.enabled || !c.gameObject.activeInHierarchy) continue;
                current = c;
                c.gameObject.SendMessage("OnPreCull", SendMessageOptions.DontRequireReceiver);
                c.gameObject.SendMessage("OnPostRender", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
