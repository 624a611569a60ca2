// Stand-in for the Unity engine (UnityEngine): GameObject (active state, tags, Find, components, SendMessage).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

    public sealed class GameObject : Object {
        internal Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true, m_DontDestroy, m_Dying;
        internal bool m_Asset, m_SceneAsset; // prefab root (made by Host.CreatePrefab; m_SceneAsset: during a scene build)
        internal string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) {
            m_Name = name;
            m_Transform = new Transform();
            Attach(m_Transform);
            Host.s_Objects.Add(this);
        }
        public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }

        internal void Attach(Component c) { c.m_GameObject = this; m_Components.Add(c); }
        internal bool IsAsset => m_Transform.root.m_GameObject.m_Asset;

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is kept as the layer in this stub, unlike Unity, which accepts only 0 to 31 and
        /// logs an error for other values.
        /// </summary>
        public int layer { get; set; }
        public string tag { get { return m_Tag; } set { m_Tag = value; } }
        public bool CompareTag(string tag) { return m_Tag == tag; }
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy {
            get { for (Transform t = m_Transform; !(t is null); t = t.m_Parent) if (!t.m_GameObject.m_ActiveSelf) return false; return true; }
        }
        public void SetActive(bool value) {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Host.Activity(this);
        }

        /// <summary>Pre-order walk of this object and its children (all, or only the active ones).</summary>
        internal void Walk(List<GameObject> into, bool all) {
            if (!all && !m_ActiveSelf) return;
            into.Add(this);
            foreach (var c in m_Transform.m_Children) c.m_GameObject.Walk(into, all);
        }
        IEnumerable<GameObject> Scope(int scope, bool all) {
            if (scope == 0) return new[] { this };
            var list = new List<GameObject>();
            if (scope == 1) { if (all || activeInHierarchy) Walk(list, all); }
            else for (Transform t = m_Transform; !(t is null); t = t.m_Parent) list.Add(t.m_GameObject);
            return list;
        }
        IEnumerable<Component> Comps(Type type, int scope, bool all) {
            return Scope(scope, all).SelectMany(g => g.m_Components).Where(c => type.IsInstanceOfType(c));
        }

        public Component AddComponent(Type componentType) {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (t != null && !t.IsAbstract && GetComponent(t) == null) AddComponent(t);
            var c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            if (c is MonoBehaviour b && !Host.IsBuilding && !IsAsset) b.Wake();
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return Comps(type, 0, true).FirstOrDefault(); }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { return m_Components.FirstOrDefault(c => c.GetType().Name == type); }
        public Component[] GetComponents(Type type) { return Comps(type, 0, true).ToArray(); }
        public T[] GetComponents<T>() { return Comps(typeof(T), 0, true).Cast<T>().ToArray(); }
        public Component GetComponentInChildren(Type type, bool includeInactive = false) { return Comps(type, 1, includeInactive).FirstOrDefault(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return Comps(type, 1, includeInactive).ToArray(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Comps(typeof(T), 1, includeInactive).Cast<T>().ToArray(); }
        public Component GetComponentInParent(Type type) { return Comps(type, 2, true).FirstOrDefault(); }
        public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Host.Message(Scope(0, true), methodName, value, options); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Host.Message(Scope(1, false), methodName, parameter, options); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Host.Message(Scope(2, true), methodName, value, options); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }

        static IEnumerable<GameObject> Live(Func<GameObject, bool> match) {
            return Host.s_Objects.Where(g => !g.m_Destroyed && match(g) && !g.IsAsset && g.activeInHierarchy);
        }

        /// <summary>An active object by name; "A/B" is a path below an object A, "/A/B" starts at a root.</summary>
        public static GameObject Find(string name) {
            bool rooted = name.StartsWith("/");
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (var g in Live(o => o.m_Name == parts[0] && (!rooted || o.m_Transform.m_Parent is null))) {
                Transform t = parts.Length == 1 ? g.m_Transform : g.m_Transform.Find(parts[1]);
                if (t && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws for a tag
        /// missing from its tag list.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Live(g => g.m_Tag == tag).FirstOrDefault(); }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Live(g => g.m_Tag == tag).ToArray(); }
    }
}
