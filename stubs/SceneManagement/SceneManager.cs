// Stand-in for the Unity engine's scene loading, so the game's scripts run here. It is not the
// engine: there are no scene files; the host registers code that makes each scene's objects.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string active, asked;

        /// <summary>Stand-in only: the code that makes the scene's objects and sets their fields.</summary>
        public static void Register(string sceneName, Action build) => builders[sceneName] = build;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => asked = sceneName;

        public static Scene GetActiveScene() => new Scene { name = active };

        internal static void LoadAsked()
        {
            if (asked == null) return;
            active = asked;
            asked = null;
            Engine.Load(builders[active]);
        }
    }
}
