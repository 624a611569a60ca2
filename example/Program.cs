/*
 * Runs a game host from a text script. Main sets up the engine and loads the scene named by the
 * first argument, or "0" when there is none. It then passes every stdin line to Command until
 * input ends, and finally calls StandInServer.Stop. Command skips blank and # lines, splits the
 * rest with Split and dispatches on the first word in Run, printing any exception instead of
 * ending the run. Keys pressed by "key" stay down through the next Frame and are released right
 * after it. Find, Arg, Tree, Inspect and Fmt turn paths and values into objects and printable
 * text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Example {
    /// <summary>The host's part: build settings, scene load, frame loop and input from a script on stdin.</summary>
    public static class Program {
        /// <summary>
        /// Keys pressed since the last frame. Frame sends KeyUp for each one after Host.Frame and
        /// then clears the list; Setup also clears it so a reset host starts with no key held.
        /// </summary>
        static readonly List<KeyCode> keysUp = new List<KeyCode>();

        /// <summary>
        /// Always returns 0, because Command catches and prints failures instead of letting them
        /// end the run.
        /// </summary>
        public static int Main(string[] args) {
            Setup();
            // With no argument the scene key is "0"; the key goes through Scenes.NameOf, and its
            // result is the name loaded.
            Host.LoadScene(Scenes.NameOf(args.Length > 0 ? args[0] : "0"));
            string line;
            while ((line = Console.In.ReadLine()) != null) Command(line);
            // Reached only when ReadLine returns null, which happens at the end of stdin.
            StandInServer.Stop();
            return 0;
        }

        /// <summary>Unity's part before the first scene: a fresh engine, the build settings, the servers.</summary>
        public static void Setup() {
            // Reset comes before anything else so Setup can be run again in one process; keysUp is
            // cleared with it, or a key held in an earlier run would be released in the next run's
            // first Frame.
            Host.Reset();
            keysUp.Clear();
            Scenes.Register();
            if (Environment.GetEnvironmentVariable("WWW_SERVER") == null) {
                StandInServer.Output = Host.Print;
                StandInServer.SpotNames = new[] { "com.example.puzzle", "com.example.racer" };
                StandInServer.Networks = "adcolony,applifier,admobinterstitial,adxinterstitial,qualatrainterstitial";
                Environment.SetEnvironmentVariable("WWW_SERVER", StandInServer.Start());
            }
        }

        /// <summary>One line of the input script.</summary>
        public static void Command(string line) {
            // Blank lines and lines beginning with # are script comments and do nothing.
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) return;
            // If an exception carries an inner one, as reflective calls do, the inner type and
            // message are printed; printing instead of rethrowing lets later script lines still
            // run.
            try { Run(Split(line)); } catch (Exception e) { Host.Print("exception: " + (e.InnerException ?? e).GetType().Name + ": " + (e.InnerException ?? e).Message); }
        }

        static void Run(List<string> a) {
            // arg1 is null when the command has only one word; the int.Parse calls below then
            // throw, and Command prints that exception.
            string arg1 = a.Count > 1 ? a[1] : null;
            switch (a[0]) {
                // "frames 3" runs three frames; zero or a negative count runs none.
                case "frames": for (int i = int.Parse(arg1); i > 0; i--) Frame(); break;
                // The key name is matched to KeyCode without regard to case; the key goes down now
                // and is released after the next frame.
                case "key": { KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), arg1, true); Host.KeyDown(k); keysUp.Add(k); break; }
                // Coordinates use the invariant culture, so "1.5" is read the same on any system
                // locale.
                case "mouse": Host.MouseMove(Num(arg1), Num(a[2])); break;
                // With no button number, button 0 is used.
                case "press": Host.MouseButton(arg1 == null ? 0 : int.Parse(arg1), true); break;
                case "release": Host.MouseButton(arg1 == null ? 0 : int.Parse(arg1), false); break;
                case "touch": Host.Touch((TouchPhase)Enum.Parse(typeof(TouchPhase), arg1, true), Num(a[2]), Num(a[3])); break;
                // "click TARGET" clicks once; a third word sets the count.
                case "click": Host.Click(arg1, a.Count > 2 ? int.Parse(a[2]) : 1); break;
                case "send": {
                    // send PATH METHOD [VALUE]: a fourth word is converted by Arg, so "3" arrives
                    // as int 3 and "@Player" as the GameObject found at Player; words after the
                    // fourth are ignored.
                    GameObject go = Find(arg1);
                    if (go == null) { Host.Print("not found: " + arg1); break; }
                    if (a.Count > 3) go.SendMessage(a[2], Arg(a[3])); else go.SendMessage(a[2]);
                    break;
                }
                // A word that parses as an int loads by build index; any other word loads by scene
                // name.
                case "load": { int i; if (int.TryParse(arg1, out i)) Application.LoadLevel(i); else Application.LoadLevel(arg1); break; }
                case "inspect": Inspect(arg1); break;
                case "gui": foreach (string s in Host.GuiLog) Host.Print(s); break;
                // Each root and every child under it is printed by Tree, two spaces deeper per
                // level.
                case "tree": foreach (GameObject go in Host.SceneRoots.ToList()) Tree(go.transform, ""); break;
                default: Host.Print("unknown command: " + a[0]); break;
            }
        }

        static void Frame() {
            // A frame waits for the HTTP requests in flight, so answers come within a frame and runs repeat.
            for (int ms = 0; Host.RequestsInFlight > 0 && ms < 5000; ms++) Thread.Sleep(1);
            // After about 5000 one-millisecond sleeps the frame runs anyway, even with requests
            // still open. Keys are released only after the frame, so scripts running in that frame
            // see them held.
            Host.Frame();
            foreach (KeyCode k in keysUp) Host.KeyUp(k);
            keysUp.Clear();
        }

        /// <summary>Words split at spaces; "double quotes" keep spaces ("" is the empty word).</summary>
        static List<string> Split(string line) {
            // w is null between words and non-null inside one. Runs of spaces therefore add
            // nothing, and a quote pair alone still produces a word.
            List<string> r = new List<string>();
            StringBuilder w = null;
            bool quoted = false;
            foreach (char c in line) {
                // A quote toggles quoted mode and opens a word even if nothing follows; this is
                // how "" becomes an empty word. The quote characters themselves are never added.
                if (c == '"') { quoted = !quoted; w = w ?? new StringBuilder(); }
                else if (c == ' ' && !quoted) { if (w != null) r.Add(w.ToString()); w = null; }
                else (w = w ?? new StringBuilder()).Append(c);
            }
            // The last word has no space after it to close it, so it is added here: "key a" gives
            // ["key", "a"]. An unclosed quote keeps the rest of the line, spaces included, as one
            // word.
            if (w != null) r.Add(w.ToString());
            return r;
        }

        /// <summary>
        /// Uses the invariant culture, so "0.5" is 0.5 on any locale; text that is not a number
        /// throws FormatException.
        /// </summary>
        static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

        /// <summary>int, float, bool, @PATH (a GameObject) or a string.</summary>
        static object Arg(string s) {
            // The order of the tests matters. "3" becomes an int before the float test can take
            // it, "2.5" becomes a float, "true" or "False" a bool, and only then are @ paths and
            // plain strings tried.
            int i; float f; bool b;
            if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
            if (bool.TryParse(s, out b)) return b;
            // An @ path that matches nothing gives null, and that null is what SendMessage
            // receives.
            if (s.StartsWith("@")) return Find(s.Substring(1));
            return s;
        }

        /// <summary>GameObject.Find, else a walk from the roots by "A/B/C" that also sees inactive objects.</summary>
        static GameObject Find(string path) {
            // GameObject.Find sees only active objects, so the walk below is the fallback that
            // also reaches inactive ones.
            GameObject go = GameObject.Find(path);
            if (go != null) return go;
            // Outer slashes are dropped, so "/UI Root/HUD/" splits into ["UI Root", "HUD"].
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject root in Host.SceneRoots) {
                // A walk starts only at a root whose name equals the first part. At each level the
                // first child with the next name is taken, and a missing name sets t to null,
                // which ends this root's walk.
                Transform t = root.name == parts[0] ? root.transform : null;
                for (int i = 1; t != null && i < parts.Length; i++) {
                    Transform next = null;
                    foreach (Transform c in t) if (c.name == parts[i]) { next = c; break; }
                    t = next;
                }
                // The first root whose walk reaches the last part wins; roots with the same name
                // are tried in turn.
                if (t != null) return t.gameObject;
            }
            return null;
        }

        static void Tree(Transform t, string indent) {
            // Transform is left out because every object has one, so a line reads like "Player
            // (0,-1.8,2.3) [BoxCollider, Rigidbody]"; the position is in world space.
            string comps = string.Join(", ", t.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name));
            Host.Print(indent + t.name + " " + Fmt(t.position) + (t.gameObject.activeSelf ? "" : " (inactive)") + (comps.Length > 0 ? " [" + comps + "]" : ""));
            foreach (Transform c in t) Tree(c, indent + "  ");
        }

        static void Inspect(string path) {
            // Prints the active flags, tag and transform, then one line per component with its
            // bool enabled or isPlaying value and every public instance field.
            GameObject go = Find(path);
            if (go == null) { Host.Print("not found: " + path); return; }
            Transform t = go.transform;
            Host.Print(go.name + " active=" + go.activeSelf + "/" + go.activeInHierarchy + " tag=" + go.tag);
            Host.Print("  transform pos=" + Fmt(t.position) + " local=" + Fmt(t.localPosition) + " rot=" + Fmt(t.eulerAngles) + " scale=" + Fmt(t.localScale) + " parent=" + Fmt(t.parent));
            foreach (Component c in go.GetComponents<Component>()) {
                if (c is Transform) continue;
                StringBuilder sb = new StringBuilder("  " + c.GetType().FullName + ":");
                foreach (string prop in new[] { "enabled", "isPlaying" }) {
                    // Passing typeof(bool) finds the property only when it returns bool; a
                    // property of another type with that name is skipped.
                    PropertyInfo p = c.GetType().GetProperty(prop, typeof(bool));
                    if (p != null) sb.Append(" " + prop + "=" + p.GetValue(c));
                }
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    sb.Append(" " + f.Name + "=" + Fmt(f.GetValue(c)));
                Host.Print(sb.ToString());
            }
        }

        static string Fmt(object v) {
            // Unity objects are tested before null. A destroyed object is not a C# null, but its
            // bool test is false, so it prints "null" instead of its name.
            if (v is UnityEngine.Object) { UnityEngine.Object o = (UnityEngine.Object)v; return o ? o.name : "null"; }
            if (v == null) return "null";
            // Strings are quoted here, before the IEnumerable case, which would otherwise list
            // them char by char.
            if (v is string) return "\"" + v + "\"";
            // At most three decimals: 1.23456 prints as 1.235 and 2.0 prints as 2.
            if (v is float) return ((float)v).ToString("0.###", CultureInfo.InvariantCulture);
            if (v is Vector3) { Vector3 p = (Vector3)v; return "(" + Fmt(p.x) + "," + Fmt(p.y) + "," + Fmt(p.z) + ")"; }
            if (v is IEnumerable) {
                // Collections print their count and at most eight items, so ten ints 0..9 give
                // "[10: 0, 1, 2, 3, 4, 5, 6, 7, ...]" and an empty list gives "[0]".
                List<string> items = ((IEnumerable)v).Cast<object>().Select(Fmt).ToList();
                return "[" + items.Count + (items.Count > 0 ? ": " + string.Join(", ", items.Take(8)) + (items.Count > 8 ? ", ..." : "") : "") + "]";
            }
            // Primitives and enums use the invariant culture, so a double prints with a '.'
            // decimal point.
            if (v.GetType().IsPrimitive || v.GetType().IsEnum) return Convert.ToString(v, CultureInfo.InvariantCulture);
            // Types from Click's assembly print as their public fields, each formatted by Fmt
            // again; any other type falls back to its ToString.
            if (v.GetType().Assembly == typeof(Click).Assembly)
                return "{" + string.Join(" ", v.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => f.Name + "=" + Fmt(f.GetValue(v)))) + "}";
            return v.ToString();
        }
    }
}
