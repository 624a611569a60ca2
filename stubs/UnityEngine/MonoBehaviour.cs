// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (messages, coroutines, Invoke).
using System.Collections;
using System.Linq;

namespace UnityEngine {
    public class MonoBehaviour : Behaviour {
        internal bool m_Awoken, m_Started, m_Live; // m_Live: OnEnable sent and no OnDisable since

        /// <summary>Awake once, then OnEnable if enabled; only on an active object.</summary>
        internal void Wake() {
            if (!IsAlive || !m_GameObject.activeInHierarchy) return;
            if (!m_Awoken) { m_Awoken = true; Host.AddBehaviour(this); Host.Send(this, "Awake", null); }
            if (IsAlive && m_Enabled && !m_Live && m_GameObject.activeInHierarchy) { m_Live = true; Host.Send(this, "OnEnable", null); }
        }
        /// <summary>The object went inactive: OnDisable, and its coroutines stop.</summary>
        internal void Sleep() {
            if (m_Live) { m_Live = false; Host.Send(this, "OnDisable", null); }
            Host.StopCoroutines(this, false);
        }
        internal void EnabledChanged() {
            if (!m_Awoken || !IsAlive || !m_GameObject.activeInHierarchy) return;
            if (m_Enabled && !m_Live) { m_Live = true; Host.Send(this, "OnEnable", null); }
            else if (!m_Enabled && m_Live) { m_Live = false; Host.Send(this, "OnDisable", null); }
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null, false); }
        public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
        public Coroutine StartCoroutine(string methodName, object value) {
            var m = Host.FindMessage(GetType(), methodName);
            var e = m?.M.Invoke(this, m.P == null ? null : new[] { value }) as IEnumerator;
            if (e != null) return Coroutine.Start(this, e, methodName, false);
            Host.Print("error: Coroutine '" + methodName + "' couldn't be started!");
            return null;
        }
        /// <summary>Stops only the coroutines that were started by this name.</summary>
        public void StopCoroutine(string methodName) { Stop(c => c.m_Name == methodName && !c.m_Invoke); }
        public void StopCoroutine(IEnumerator routine) { Stop(c => c.m_Routine == routine); }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
        public void StopAllCoroutines() { Host.StopCoroutines(this, false); }

        public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0f); }
        /// <summary>
        /// A repeat rate of zero or less calls the method once here, which is how Invoke is built
        /// on it; Unity's InvokeRepeating instead refuses such a rate with an exception.
        /// </summary>
        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            Coroutine.Start(this, Invoking(methodName, time, repeatRate), methodName, true);
        }
        public void CancelInvoke() { Stop(c => c.m_Invoke); }
        public void CancelInvoke(string methodName) { Stop(c => c.m_Invoke && c.m_Name == methodName); }
        public bool IsInvoking() { return Mine().Any(c => c.m_Invoke); }
        public bool IsInvoking(string methodName) { return Mine().Any(c => c.m_Invoke && c.m_Name == methodName); }
        IEnumerator Invoking(string methodName, float time, float repeatRate) {
            yield return new WaitForSeconds(time);
            while (true) {
                Host.Send(this, methodName, null);
                if (repeatRate <= 0f) yield break;
                yield return new WaitForSeconds(repeatRate);
            }
        }

        public static void print(object message) { Debug.Log(message); }

        System.Collections.Generic.IEnumerable<Coroutine> Mine() { return Host.s_Coroutines.Where(c => ReferenceEquals(c.m_Owner, this) && !c.m_Done); }
        void Stop(System.Func<Coroutine, bool> which) { foreach (var c in Mine().Where(which).ToList()) c.m_Done = true; }
    }
}
