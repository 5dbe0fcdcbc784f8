// Stand-in for Unity's scene loading (UnityEngine.SceneManagement): the host registers a builder
// for each scene name, and a load happens at the next frame, as Unity loads at the end of a frame.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        private static Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static string pending;

        /// <summary>The host's part: the code that builds the named scene's objects.</summary>
        public static void Register(string sceneName, Action builder)
        {
            builders[sceneName] = builder;
        }

        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
                throw new ArgumentException("Scene '" + sceneName + "' is not registered");
            pending = sceneName;
        }

        /// <summary>
        /// Destroys every object not kept with DontDestroyOnLoad, builds the scene, then sends Awake
        /// and OnEnable to its scripts, after all of their fields are set.
        /// </summary>
        internal static void LoadPending()
        {
            if (pending == null)
                return;
            string sceneName = pending;
            pending = null;
            foreach (GameObject gameObject in Engine.Objects.Where(go => go.transform.parent == null && !go.keepOnLoad).ToList())
                Object.Destroy(gameObject);
            int kept = Engine.Objects.Count;
            Engine.loading = true;
            builders[sceneName]();
            Engine.loading = false;
            foreach (GameObject gameObject in Engine.Objects.Skip(kept).ToList())
                if (gameObject.transform.parent == null && gameObject.activeSelf)
                    Engine.Switch(gameObject, true);
        }
    }
}
