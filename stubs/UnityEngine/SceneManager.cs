// Stand-in for the Unity engine (UnityEngine.SceneManagement): the loaded scene.
using System.Linq;

namespace UnityEngine.SceneManagement {
    public struct Scene {
        internal int m_Index;
        public int buildIndex => m_Index;
        public string name => Host.SceneName(m_Index);
        /// <summary>Root objects of this scene (not those kept by DontDestroyOnLoad).</summary>
        public GameObject[] GetRootGameObjects() { return Host.SceneRoots.Where(g => !g.m_DontDestroy).ToArray(); }
    }

    public static class SceneManager {
        public static Scene GetActiveScene() { return new Scene { m_Index = Host.s_Scene }; }
    }
}
