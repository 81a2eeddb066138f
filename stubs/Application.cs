// Stand-in for the Unity engine's application services, so the game's scripts run here. It is not
// the engine.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>The host listens here and ends the program.</summary>
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public static class Debug
    {
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Keeps its values in a small key=value file, so they outlive the program.</summary>
    public static class PlayerPrefs
    {
        /// <summary>The file's path: the PLAYERPREFS environment variable, else one in the working directory.</summary>
        public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.txt";

        public static float GetFloat(string key) => Read().TryGetValue(key, out var value) ? float.Parse(value, CultureInfo.InvariantCulture) : 0;

        public static void SetFloat(string key, float value)
        {
            var values = Read();
            values[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(path, values.Select(pair => pair.Key + "=" + pair.Value));
        }

        static Dictionary<string, string> Read() => File.Exists(path)
            ? File.ReadAllLines(path).Select(line => line.Split('=', 2)).ToDictionary(pair => pair[0], pair => pair[1])
            : new Dictionary<string, string>();
    }

    public static class Random
    {
        static System.Random source = new System.Random();

        public static void InitState(int seed) => source = new System.Random(seed);

        /// <summary>From min to max - 1.</summary>
        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }
}
