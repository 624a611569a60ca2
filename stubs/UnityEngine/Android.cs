// Stand-in for the Unity engine (UnityEngine): AndroidJavaClass / AndroidJavaObject; there is no Java side here, so calls do nothing,
// except that a started activity (the maker's video-ad activities, which have no ad here) covers the game and closes next frame.
using System;

namespace UnityEngine {
    public class AndroidJavaObject : IDisposable {
        public AndroidJavaObject(string className, params object[] args) { }
        public void Call(string methodName, params object[] args) { }
        public T Call<T>(string methodName, params object[] args) => default(T);
        public void CallStatic(string methodName, params object[] args) {
            if (methodName != "startActivity")
                return;
            Host.SendToAll("OnApplicationPause", true);
            Host.NextFrame(() => Host.SendToAll("OnApplicationPause", false));
        }
        public T CallStatic<T>(string methodName, params object[] args) => default(T);
        public T GetStatic<T>(string fieldName) => default(T);
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
