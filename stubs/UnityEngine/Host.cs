// Stand-in for the Unity engine (UnityEngine): the player loop the host drives (scenes, prefabs, frames, messages).
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public static partial class Host {
        public static Action<string> Output = Console.WriteLine;
        public static float FrameDelta = 1f / 60f;
        public static string ResourcesPath = DefaultResources;
        /// <summary>Application.platform and Application.internetReachability of the device played on.</summary>
        public static RuntimePlatform Platform = RuntimePlatform.Android;
        public static NetworkReachability Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool IsBuilding { get; private set; }

        static string DefaultResources => System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
        internal static readonly List<GameObject> s_Objects = new List<GameObject>(); // every object, prefabs too
        internal static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>(); // awoken, in order
        static readonly List<MonoBehaviour> s_Unstarted = new List<MonoBehaviour>();
        static MonoBehaviour[] s_Snapshot;
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        internal static bool s_Dirty;
        static readonly List<Action> s_Next = new List<Action>();
        static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
        internal static int s_Scene = -1, s_PendingScene = -1;
        static readonly List<AsyncOperation> s_PendingOps = new List<AsyncOperation>();
        static float s_FixedTime;

        public static void Print(string line) { Output(line); }

        /// <summary>A new engine: no scenes, objects or prefs, time 0, input and screen as at start.</summary>
        public static void Reset() {
            // As when the app quits: every live object gets OnDisable/OnDestroy, so scripts drop their static subscriptions.
            foreach (var g in s_Objects.Where(g => g.m_Transform.m_Parent is null).ToList()) Object.DestroyNow(g);
            foreach (var g in s_Objects) { g.m_Destroyed = true; foreach (var c in g.m_Components) c.m_Destroyed = true; }
            s_Objects.Clear(); s_Behaviours.Clear(); s_Unstarted.Clear(); s_Snapshot = null;
            s_Coroutines.Clear(); s_Destroys.Clear(); s_Next.Clear(); s_Scenes.Clear(); s_PendingOps.Clear();
            s_Scene = s_PendingScene = -1;
            s_FixedTime = 0f;
            s_Dirty = IsBuilding = false;
            ResourcesPath = DefaultResources;
            Platform = RuntimePlatform.Android;
            Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Time.Reset();
            Resources.Clear();
            Input.ResetDevice();
            PlayerPrefs.Clear();
            Physics.Reset();
            Screen.ResetScreen();
        }

        /// <summary>Build settings: the scene's index is the order added.</summary>
        public static void AddScene(string name, Action build) { s_Scenes.Add(new KeyValuePair<string, Action>(name, build)); }
        public static void LoadScene(string name) {
            int i = SceneIndex(name);
            if (i < 0) throw new ArgumentException("Scene '" + name + "' is not in the build settings.");
            LoadNow(i);
        }

        /// <summary>A prefab asset: never in the scene, updated or found by Find; Instantiate makes scene copies.</summary>
        public static GameObject CreatePrefab(string name) { return new GameObject(name) { m_Asset = true, m_SceneAsset = IsBuilding }; }

        public static IEnumerable<GameObject> SceneRoots => s_Objects.Where(g => !g.m_Destroyed && g.m_Transform.m_Parent is null && !g.m_Asset).ToList();
        public static void SendToAll(string method, object arg) {
            foreach (var g in SceneRoots) if (g) g.BroadcastMessage(method, arg, SendMessageOptions.DontRequireReceiver);
        }
        public static void NextFrame(Action a) { s_Next.Add(a); }
        /// <summary>WWW requests not answered yet.</summary>
        public static int RequestsInFlight => WWW.s_InFlight;

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void Frame() {
            Time.Advance(FrameDelta);
            Input.BeginFrame();
            RunStarts();
            float dt = Time.deltaTime;
            // Every accumulated fixed step runs here however long the frame was, unlike Unity,
            // which also limits the catch-up per frame by Time.maximumDeltaTime.
            for (s_FixedTime += dt; s_FixedTime >= Time.fixedDeltaTime; s_FixedTime -= Time.fixedDeltaTime) {
                Time.deltaTime = Time.fixedDeltaTime;
                RunStarts();
                Each("FixedUpdate");
                Physics.Simulate(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            var next = s_Next.ToArray();
            s_Next.Clear();
            foreach (var a in next) try { a(); } catch (Exception e) { LogException(e); }
            RunStarts();
            Each("Update");
            Coroutine.Run(false);
            RunStarts();
            Each("LateUpdate");
            Camera.RenderAll();
            GUI.BeginFrame();
            Each("OnGUI");
            GUI.EndFrame();
            Coroutine.Run(true);
            for (int i = 0; i < s_Destroys.Count;) {
                var d = s_Destroys[i];
                if (d.Value <= Time.time) { s_Destroys.RemoveAt(i); Object.DestroyNow(d.Key); } else i++;
            }
            Compact();
            if (s_PendingScene >= 0) {
                int s = s_PendingScene;
                s_PendingScene = -1;
                LoadNow(s);
                foreach (var op in s_PendingOps) op.isDone = true;
                s_PendingOps.Clear();
            }
            Input.EndFrame();
        }

        internal static int SceneIndex(string name) { return s_Scenes.FindIndex(s => s.Key == name); }
        internal static string SceneName(int index) { return index >= 0 && index < s_Scenes.Count ? s_Scenes[index].Key : ""; }
        internal static AsyncOperation RequestLoad(int index, string name) {
            var op = new AsyncOperation();
            if (index < 0 || index >= s_Scenes.Count) {
                Print("error: Level '" + (name ?? "") + "' (" + (name == null ? index : -1) + ") couldn't be loaded because it has not been added to the build settings.");
                op.isDone = true;
                return op;
            }
            s_PendingScene = index;
            s_PendingOps.Add(op);
            return op;
        }

        /// <summary>Destroys the scene's objects (not DontDestroyOnLoad ones), builds the new scene, then Awake/OnEnable for it.</summary>
        static void LoadNow(int index) {
            foreach (var g in SceneRoots) if (!g.m_DontDestroy) Object.DestroyNow(g);
            s_Objects.RemoveAll(g => g.m_Transform.root.m_GameObject.m_SceneAsset); // the old scene's prefabs are unloaded
            Compact();
            s_Scene = index;
            Time.timeSinceLevelLoad = 0f;
            Print("scene: " + s_Scenes[index].Key);
            IsBuilding = true;
            try { s_Scenes[index].Value(); } finally { IsBuilding = false; }
            foreach (var g in SceneRoots) Activity(g);
        }

        static void Compact() {
            if (!s_Dirty) return;
            s_Dirty = false;
            s_Objects.RemoveAll(g => g.m_Destroyed);
            s_Behaviours.RemoveAll(b => !b.IsAlive);
            s_Unstarted.RemoveAll(b => !b.IsAlive);
            s_Snapshot = null;
        }

        internal static void AddBehaviour(MonoBehaviour b) { s_Behaviours.Add(b); s_Unstarted.Add(b); s_Snapshot = null; }

        static void RunStarts() {
            if (s_Unstarted.Count == 0) return;
            foreach (var b in s_Unstarted.ToArray())
                if (!b.m_Started && b.IsAlive && b.m_Enabled && b.m_GameObject.activeInHierarchy) { b.m_Started = true; Send(b, "Start", null); }
            s_Unstarted.RemoveAll(b => b.m_Started || !b.IsAlive);
        }

        static void Each(string message) {
            foreach (var b in s_Snapshot ?? (s_Snapshot = s_Behaviours.ToArray()))
                if (b.m_Started && b.m_Enabled && b.IsAlive && b.m_GameObject.activeInHierarchy) Send(b, message, null);
        }

        /// <summary>After an object's active state or parent changed: Awake/OnEnable where it is now active,
        /// OnDisable and stopped coroutines where it is not.</summary>
        internal static void Activity(GameObject g) {
            var all = new List<GameObject>();
            g.Walk(all, true);
            bool wake = !IsBuilding && !g.IsAsset;
            foreach (var o in all)
                foreach (var c in o.m_Components.ToArray())
                    if (c is MonoBehaviour b && b.IsAlive) {
                        if (!o.activeInHierarchy) b.Sleep();
                        else if (wake) b.Wake();
                    }
        }

        internal static void StopCoroutines(Component owner, bool invokesToo) {
            foreach (var c in s_Coroutines) if (ReferenceEquals(c.m_Owner, owner) && (invokesToo || !c.m_Invoke)) c.m_Done = true;
        }

        internal static Object[] FindAll(Type type, bool all) {
            var found = new List<Object>();
            bool comps = !typeof(GameObject).IsAssignableFrom(type);
            foreach (var g in s_Objects) {
                if (g.m_Destroyed || (!all && (g.IsAsset || !g.activeInHierarchy))) continue;
                if (!comps) found.Add(g);
                else foreach (var c in g.m_Components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            var r = Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
            for (int i = 0; i < found.Count; i++) r.SetValue(found[i], i);
            return (Object[])r;
        }

        internal static void Message(IEnumerable<GameObject> targets, string name, object arg, SendMessageOptions options) {
            bool received = false;
            foreach (var g in targets.ToList())
                if (g && g.activeInHierarchy)
                    foreach (var c in g.m_Components.ToArray())
                        if (c is MonoBehaviour b && b.IsAlive) received |= Send(b, name, arg);
            if (!received && options == SendMessageOptions.RequireReceiver) Print("error: SendMessage " + name + " has no receiver!");
        }

        internal sealed class Msg { internal MethodInfo M; internal Type P; }
        static readonly ConcurrentDictionary<(Type, string), Msg> s_Messages = new ConcurrentDictionary<(Type, string), Msg>();
        /// <summary>A script's method by name with 0 or 1 parameter, public or private, inherited too (cached per type).</summary>
        internal static Msg FindMessage(Type type, string name) {
            return s_Messages.GetOrAdd((type, name), k => {
                for (Type t = k.Item1; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == k.Item2 && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1)
                            return new Msg { M = m, P = m.GetParameters().Select(p => p.ParameterType).FirstOrDefault() };
                return null;
            });
        }
        /// <summary>Calls the message if the script has it (a returned IEnumerator runs as a coroutine); exceptions are logged.</summary>
        internal static bool Send(MonoBehaviour b, string name, object arg) {
            Msg m = FindMessage(b.GetType(), name);
            if (m == null) return false;
            try {
                object r = m.M.Invoke(b, m.P == null ? null : new[] { arg });
                if (r is IEnumerator e && b.IsAlive) b.StartCoroutine(e);
            } catch (Exception e) { LogException(e); }
            return true;
        }

        internal static void LogException(Exception e) {
            if (e is TargetInvocationException t && t.InnerException != null) e = t.InnerException;
            MethodBase at = e.TargetSite;
            Print("error: " + e.GetType().Name + ": " + e.Message + (at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")"));
        }
    }
}
