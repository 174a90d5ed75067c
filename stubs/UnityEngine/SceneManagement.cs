// A stand-in for the Unity engine's scene manager, not the engine: scenes are built by the host.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Builds the objects of the named scene; set by the host.
        public static Action<string> buildScene;
        static Scene activeScene;
        static string pendingScene;

        public static Scene GetActiveScene() => activeScene;

        // As in the engine, the load happens at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            pendingScene = sceneName;
        }

        internal static void LoadPending()
        {
            if (pendingScene == null)
            {
                return;
            }
            GameObject.scene.ToList().ForEach(Object.Destroy);
            activeScene = new Scene { name = pendingScene };
            pendingScene = null;
            buildScene?.Invoke(activeScene.name);
        }
    }
}
