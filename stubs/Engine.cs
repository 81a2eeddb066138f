// Stand-in for the Unity engine's player loop, so the game's scripts run here. It is not the
// engine: the host runs it a frame at a time, and each frame is one fixed step of 0.02 s.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double now;
        static bool loading;

        /// <summary>
        /// One frame: FixedUpdate, the physics step, the host's touches, Update, the due Invokes;
        /// then destroyed objects go and a scene asked for is loaded.
        /// </summary>
        public static void Frame(Action touches = null)
        {
            Send("FixedUpdate");
            foreach (var body in Object.FindObjectsOfType<Rigidbody>()) body.Step();
            touches?.Invoke();
            Send("Update");
            foreach (var due in invokes.Where(i => i.due <= now + 1e-4).ToList())
            {
                if (invokes.Remove(due)) Call(due.target, due.method);
            }
            foreach (var gone in doomed) Remove(gone);
            doomed.Clear();
            SceneManager.LoadAsked();
            now += Time.fixedDeltaTime;
        }

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy).ToList();

        internal static void Destroy(GameObject gone) => doomed.Add(gone);

        static void Remove(GameObject gone)
        {
            gone.destroyed = true;
            objects.Remove(gone);
            invokes.RemoveAll(i => i.target.gameObject == gone);
        }

        /// <summary>All but the objects kept on load go; the scene's builder makes the new ones, then they wake.</summary>
        internal static void Load(Action build)
        {
            foreach (var gone in objects.Where(o => !o.keep).ToList()) Remove(gone);
            loading = true;
            build();
            loading = false;
            Awaken();
        }

        /// <summary>Awake, once, for each script whose object is active, unless a scene is still being made.</summary>
        internal static void Awaken()
        {
            if (loading) return;
            foreach (var script in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>().ToList()))
            {
                if (script.awoken || !script.gameObject.activeInHierarchy) continue;
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        /// <summary>Start before a script's first update, then the message to each active script.</summary>
        static void Send(string message)
        {
            var scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (var script in scripts.Where(s => s.awoken && !s.started && s.gameObject.activeInHierarchy))
            {
                script.started = true;
                Call(script, "Start");
            }
            foreach (var script in scripts.Where(s => s.started && s.gameObject.activeInHierarchy)) Call(script, message);
        }

        /// <summary>Calls a script's method by name, private ones too; an error is logged and play goes on.</summary>
        internal static void Call(MonoBehaviour script, string name, object value = null)
        {
            var key = (script.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
            {
                methods[key] = method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            try
            {
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException error)
            {
                Debug.LogError(error.InnerException);
            }
        }
    }
}
