// Stand-in for the Unity engine's platform services (UnityEngine): Application, PlayerPrefs, Debug,
// Resources, Random, Input, Screen, TextAsset, the way they behave on a phone.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataPath;

        /// <summary>The folder that the host sets; it is made when set.</summary>
        public static string persistentDataPath
        {
            get { return dataPath; }
            set
            {
                dataPath = value;
                Directory.CreateDirectory(value);
            }
        }

        /// <summary>Writes a blank placeholder picture of that name under persistentDataPath.</summary>
        public static void CaptureScreenshot(string _filename)
        {
            File.WriteAllBytes(Path.Combine(persistentDataPath, _filename), Texture2D.blankPng);
        }
    }

    /// <summary>Kept in PlayerPrefs.txt under persistentDataPath, so saved values survive a restart.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, int> values;
        private static string loadedPath;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        private static Dictionary<string, int> Values()
        {
            if (loadedPath != Application.persistentDataPath)
            {
                loadedPath = Application.persistentDataPath;
                values = File.Exists(FilePath) ? File.ReadAllLines(FilePath).Select(x => x.Split('\t')).ToDictionary(x => x[0], x => int.Parse(x[1])) : new Dictionary<string, int>();
            }
            return values;
        }

        public static int GetInt(string _key, int _defaultValue = 0)
        {
            return Values().TryGetValue(_key, out int value) ? value : _defaultValue;
        }

        public static void SetInt(string _key, int _value)
        {
            Values()[_key] = _value;
        }

        public static bool HasKey(string _key)
        {
            return Values().ContainsKey(_key);
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values().Select(x => x.Key + "\t" + x.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object _message)
        {
            Console.WriteLine(_message);
        }

        public static void LogError(object _message)
        {
            Console.WriteLine("Error: " + _message);
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>Loads from the Resources folder beside the program: a TextAsset from NAME.txt, a
    /// Sprite from NAME.png; null where there is none.</summary>
    public static class Resources
    {
        public static T Load<T>(string _path) where T : Object
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", _path);
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".txt"))
                return new TextAsset { name = Path.GetFileName(_path), text = File.ReadAllText(file + ".txt") } as T;
            if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png"))
                return new Sprite { name = Path.GetFileName(_path) } as T;
            return null;
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>From _min up to, not including, _max.</summary>
        public static int Range(int _min, int _max)
        {
            return random.Next(_min, _max);
        }
    }

    public static class Input
    {
        /// <summary>The pointer in screen pixels, which the host moves.</summary>
        public static Vector3 mousePosition;
    }

    public static class Screen
    {
        public static int width = 720, height = 1280;
    }
}
