// Stand-in for the Unity engine (UnityEngine): Object (null rules, Destroy, Find, Instantiate with deep copy).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        static int s_NextId;
        internal string m_Name = "";
        internal bool m_Destroyed;
        readonly int m_InstanceID = ++s_NextId;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return m_Name; }
        internal virtual void SetName(string value) { m_Name = value; }
        internal virtual bool IsAlive => !m_Destroyed;
        /// <summary>
        /// Ids here count up from 1 in creation order; Unity gives objects made at runtime negative
        /// ids, so only their uniqueness carries over.
        /// </summary>
        public int GetInstanceID() { return m_InstanceID; }

        // A destroyed object (or a component without a GameObject) equals null, as in Unity.
        public static implicit operator bool(Object o) { return !(o is null) && o.IsAlive; }
        public static bool operator ==(Object x, Object y) { bool a = x, b = y; return a || b ? ReferenceEquals(x, y) : true; }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !IsAlive; }
        public override int GetHashCode() { return m_InstanceID; }
        public override string ToString() { return IsAlive ? name + " (" + GetType().FullName + ")" : "null"; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Host.s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
        public static void DestroyImmediate(Object obj) { DestroyNow(obj); }
        /// <summary>
        /// allowDestroyingAssets is ignored in this stub; Unity refuses to destroy an asset unless
        /// it is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyNow(obj); }
        public static void DontDestroyOnLoad(Object target) {
            GameObject g = target as GameObject ?? (target as Component)?.gameObject;
            if (g) g.m_DontDestroy = true;
        }

        public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object[] FindObjectsOfType(Type type) { return Host.FindAll(type, false); }
        public static T[] FindObjectsOfType<T>() where T : Object { return (T[])FindObjectsOfType(typeof(T)); }

        public static Object Instantiate(Object original) { return Clone(original, null, false, default(Vector3), default(Quaternion)); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, default(Vector3), default(Quaternion)); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        /// <summary>OnDisable and OnDestroy for the whole hierarchy (or the one component), then the objects count as null.</summary>
        internal static void DestroyNow(Object o) {
            if (!o) return;
            if (o is GameObject g) {
                if (g.m_Dying) return;
                var all = new List<GameObject>();
                g.Walk(all, true);
                foreach (var x in all) x.m_Dying = true;
                var bs = all.SelectMany(x => x.m_Components.OfType<MonoBehaviour>()).ToList();
                foreach (var b in bs) if (b.m_Live) { b.m_Live = false; Host.Send(b, "OnDisable", null); }
                foreach (var b in bs) if (b.m_Awoken) Host.Send(b, "OnDestroy", null);
                Transform p = g.m_Transform.m_Parent;
                if (!(p is null)) { p.m_Children.Remove(g.m_Transform); g.m_Transform.m_Parent = null; }
                foreach (var x in all) {
                    x.m_Destroyed = true;
                    foreach (var c in x.m_Components) { c.m_Destroyed = true; Host.StopCoroutines(c, true); }
                }
            } else if (o is Transform) {
                Host.Print("error: Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            } else if (o is Component c) {
                if (c is MonoBehaviour b) {
                    if (b.m_Live) { b.m_Live = false; Host.Send(b, "OnDisable", null); }
                    if (b.m_Awoken) Host.Send(b, "OnDestroy", null);
                }
                c.m_GameObject.m_Components.Remove(c);
                c.m_Destroyed = true;
                Host.StopCoroutines(c, true);
            } else o.m_Destroyed = true;
            Host.s_Dirty = true;
        }

        static Object Clone(Object original, Transform parent, bool posed, Vector3 position, Quaternion rotation) {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<Object, Object>();
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src is null) {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            var gos = new List<GameObject>();
            src.Walk(gos, true);
            var comps = new List<Component>();
            foreach (var g in gos) {
                var c = new GameObject(g.m_Name) { m_ActiveSelf = g.m_ActiveSelf, m_Tag = g.m_Tag, layer = g.layer };
                map[g] = c;
                map[g.m_Transform] = c.m_Transform;
                Transform t = c.m_Transform, st = g.m_Transform;
                t.m_LocalPosition = st.m_LocalPosition; t.m_LocalRotation = st.m_LocalRotation; t.m_LocalScale = st.m_LocalScale;
                if (g != src) { t.m_Parent = (Transform)map[st.m_Parent]; t.m_Parent.m_Children.Add(t); }
                foreach (var sc in g.m_Components) {
                    if (sc is Transform) continue;
                    var nc = (Component)Activator.CreateInstance(sc.GetType(), true);
                    c.Attach(nc);
                    map[sc] = nc;
                    comps.Add(sc);
                }
            }
            foreach (var sc in comps) CopyFields(sc, map[sc], map);
            var root = (GameObject)map[src];
            root.m_Name = src.m_Name + "(Clone)";
            Transform rt = root.m_Transform;
            if (posed) { rt.m_LocalPosition = position; rt.m_LocalRotation = rotation; }
            else if (parent is null) { rt.m_LocalPosition = src.m_Transform.position; rt.m_LocalRotation = src.m_Transform.rotation; }
            if (parent) rt.SetParent(parent, posed);
            else Host.Activity(root);
            return map[original];
        }

        // Instantiate copies every instance field below the engine's own base classes: Objects inside the copied
        // hierarchy point at the copies, lists, arrays and [Serializable] classes are copied deep, other Objects
        // are shared; other class instances (dictionaries, delegates...) keep the new instance's own value.
        static readonly object s_Keep = new object();
        static readonly ConcurrentDictionary<Type, FieldInfo[]> s_Fields = new ConcurrentDictionary<Type, FieldInfo[]>();
        static FieldInfo[] Fields(Type t) {
            // Private fields are taken too unless marked [NonSerialized]; Unity's Instantiate
            // copies only serialized fields, so there a private field without [SerializeField]
            // keeps the value the new instance was built with.
            return s_Fields.GetOrAdd(t, k => k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                .Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false)).ToArray());
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
            for (Type t = from.GetType(); t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
                CopyDeclared(t, from, to, map, 0);
            if (from is Behaviour b) ((Behaviour)to).m_Enabled = b.m_Enabled;
        }

        static void CopyDeclared(Type t, object from, object to, Dictionary<Object, Object> map, int depth) {
            foreach (var f in Fields(t)) {
                object v = CopyValue(f.GetValue(from), map, depth);
                if (v != s_Keep) f.SetValue(to, v);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
            // A null stays null here; Unity's serializer cannot hold null in a field of a
            // [Serializable] class, so in Unity the copy gets a fresh instance instead.
            if (v == null || v is string) return v;
            if (v is Object o) return map.TryGetValue(o, out var c) ? c : o;
            Type t = v.GetType();
            if (t.IsValueType) return v;
            if (depth > 10) return null; // Unity's serialization depth limit
            if (v is Array a) {
                var r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(Elem(a.GetValue(i), map, depth), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
                var l = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) l.Add(Elem(e, map, depth));
                return l;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System") && !typeof(Delegate).IsAssignableFrom(t)) {
                object n = Activator.CreateInstance(t, true);
                for (Type b = t; b != null && b != typeof(object); b = b.BaseType) CopyDeclared(b, v, n, map, depth + 1);
                return n;
            }
            return s_Keep;
        }

        static object Elem(object e, Dictionary<Object, Object> map, int depth) { object c = CopyValue(e, map, depth + 1); return c == s_Keep ? e : c; }
    }
}
