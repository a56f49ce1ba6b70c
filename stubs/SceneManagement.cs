// Stand-in for the Unity engine: scene loading; the host builds each scene's objects on sceneLoaded.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects() => PlayerLoop.objects.Where(o => o.transform.parent == null).ToArray();
    }

    public static class SceneManager
    {
        static Scene active;
        static string pending;

        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // Takes effect at the end of the frame, or before the next one when asked between frames.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending != null)
            {
                PlayerLoop.Clear();
                active.name = pending;
                pending = null;
                sceneLoaded?.Invoke(active);
            }
        }
    }
}
