// Stand-in for the Unity engine (UnityEngine.SceneManagement): a plain replacement so the game scripts build and run without Unity; not the real engine. Scenes are built by registered code instead of scene files.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        readonly string m_Name;

        internal Scene(string name) { m_Name = name; }

        public string name => m_Name;
    }

    public static class SceneManager
    {
        /// <summary>
        /// Stand-in's own: the code that builds each scene, by scene name. Objects it creates
        /// become the new scene; their Awakes run after it returns, in creation order.
        /// </summary>
        public static Dictionary<string, Action> builders = new Dictionary<string, Action>();

        /// <summary>
        /// Takes effect at the end of the current frame (outside a frame, at the end of the next
        /// EngineLoop.Frame()): every object of the loaded scene is destroyed, then the builder of
        /// that name runs. An unknown name prints an error and keeps the scene.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (sceneName == null || !builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has no registered builder.");
                return;
            }
            Console.WriteLine("[scene] load " + sceneName);
            EngineLoop.pendingLoad = sceneName;
        }

        public static Scene GetActiveScene() => new Scene(EngineLoop.sceneName);
    }
}
