// Stand-in for the Unity engine's runtime services (UnityEngine): time, screen, input, audio, scene loading, saved
// preferences and resources, with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        /// <summary>The frame's seconds times timeScale, fixed when the frame begins.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 960;
        public static int height { get; internal set; } = 640;
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>The load takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) => Host.pending = name;

        public static void LoadLevel(int index) => Host.pending = Host.scenes[index].name;

        public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);
    }

    /// <summary>Saved in a file beside the program, which a later run reads.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => Values[key] = value;

        public static void Save() => File.WriteAllLines(file, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public static class Resources
    {
        /// <summary>A texture of that name when the Resources folder beside the program has a file of that name.</summary>
        public static Object Load(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            return Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0 ? new Texture2D { name = path } : null;
        }
    }
}
