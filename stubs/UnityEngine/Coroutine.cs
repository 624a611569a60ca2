// Stand-in for the Unity engine (UnityEngine): coroutines and what they can wait for.
using System;
using System.Collections;

namespace UnityEngine {
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public class AsyncOperation : YieldInstruction {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Jumps from 0 to 1 when the operation is done, unlike Unity, which reports fractions
        /// while it loads.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
    }

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_Name;      // set when started by name (StopCoroutine(string) stops only these)
        internal bool m_Invoke, m_Done;
        internal object m_Wait;      // what the routine yielded last
        internal int m_Frame;        // frame of that yield
        internal float m_Until;      // WaitForSeconds: scaled time to resume at
        internal Coroutine m_Waiter; // the coroutine that yielded this one

        Coroutine() { }

        /// <summary>Runs the routine to its first yield at once.</summary>
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string name, bool invoke) {
            if (routine == null) return null;
            if (!invoke && !owner.m_GameObject.activeInHierarchy) {
                Host.Print("error: Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Name = name, m_Invoke = invoke };
            Host.s_Coroutines.Add(c);
            c.Step();
            return c;
        }

        internal void Step() {
            while (true) {
                bool more;
                try { more = m_Routine.MoveNext(); } catch (Exception e) { Host.LogException(e); more = false; }
                if (m_Done) return;
                if (!more) { Finish(); return; }
                object y = m_Routine.Current;
                m_Wait = y;
                m_Frame = Time.frameCount;
                if (y is WaitForSeconds w) m_Until = Time.time + w.m_Seconds;
                else if (y is IEnumerator e && !(y is CustomYieldInstruction)) m_Wait = y = Start(m_Owner, e, null, m_Invoke);
                if (y is Coroutine inner) {
                    if (inner.m_Done) continue;
                    inner.m_Waiter = this;
                }
                return;
            }
        }

        void Finish() {
            m_Done = true;
            Coroutine w = m_Waiter;
            m_Waiter = null;
            if (w != null && !w.m_Done) w.Step();
        }

        bool Ready() {
            if (m_Frame >= Time.frameCount) return false;
            switch (m_Wait) {
                case WaitForSeconds _: return Time.time >= m_Until;
                case CustomYieldInstruction y: return !y.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case Coroutine _: return false; // resumed when that one finishes
                case WaitForEndOfFrame _: return false;
                default: return true; // null, 0, anything else: next frame
            }
        }

        /// <summary>The loop's coroutine phase (after Update), or the end-of-frame one.</summary>
        internal static void Run(bool endOfFrame) {
            foreach (var c in Host.s_Coroutines.ToArray()) {
                if (c.m_Done) continue;
                if (!c.m_Owner) { c.m_Done = true; continue; }
                if (endOfFrame ? c.m_Wait is WaitForEndOfFrame : c.Ready()) c.Step();
            }
            if (!endOfFrame) Host.s_Coroutines.RemoveAll(c => c.m_Done);
        }
    }
}
