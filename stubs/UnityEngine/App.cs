// Stand-in for the Unity engine: scene loading, Resources, PlayerPrefs kept in a file, input and
// immediate-mode GUI buttons, as set by the host for one frame at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        /// <summary>GAME_DATA_PATH, else data/ under the working folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Directory.GetCurrentDirectory(), "data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>Loads at the end of the current frame.</summary>
        public static void LoadLevel(string name) { World.pendingScene = name; }
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
    }

    public static class Resources
    {
        /// <summary>The prefab the host registered under this path, or null.</summary>
        public static Object Load(string path)
        {
            return World.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }

        /// <summary>Sprites are art: a blank placeholder named after the path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite)) return (T)(Object)new Sprite { name = path };
            return Load(path) as T;
        }
    }

    public static class PlayerPrefs
    {
        static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, string> Read()
        {
            if (!System.IO.File.Exists(File)) return new Dictionary<string, string>();
            return System.IO.File.ReadAllLines(File).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]);
        }

        public static bool HasKey(string key) { return Read().ContainsKey(key); }

        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Read();
            prefs[key] = value.ToString();
            System.IO.File.WriteAllLines(File, prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static void DeleteAll() { System.IO.File.Delete(File); }
    }

    public static class Input
    {
        internal static Vector3 pointer;
        internal static bool mouse;
        internal static string key;

        internal static void Clear() { mouse = false; key = null; GUI.pressed = null; }

        public static Vector3 mousePosition { get { return pointer; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouse; }
        public static bool anyKey { get { return key != null || mouse; } }
        public static bool anyKeyDown { get { return key != null || mouse; } }
        public static bool GetKey(string name) { return key == name; }
        public static bool GetKeyDown(string name) { return key == name; }
    }

    public static class GUI
    {
        internal static string pressed;

        /// <summary>True on the frame the host presses the button with this label.</summary>
        public static bool Button(Rect position, string text) { return text == pressed; }
    }
}
