// Stand-in for Unity's scene manager: loading a scene destroys the old scene's objects, but those
// kept with DontDestroyOnLoad, and tells the host, which builds the new one.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }

        public bool IsValid() { return name != null; }
    }

    public static class SceneManager
    {
        private static Scene active;

        /// <summary>The host builds the scene's objects here.</summary>
        public static event Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(string sceneName)
        {
            Engine.DestroyScene(false);
            active = new Scene { name = sceneName };
            Debug.Log("Scene loaded: " + sceneName);
            if (sceneLoaded != null) sceneLoaded(active);
        }
    }
}
