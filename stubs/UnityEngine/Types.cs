// Stand-in for the Unity engine (not Unity's code): values, assets, audio, prefs and logging,
// with only the members the game's scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion { }

    public struct Rect
    {
        public float width;
    }

    public class RectOffset
    {
        public int left;
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    /// <summary>Plays only while enabled; disabling it silences it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;

        public bool isPlaying => playing && enabled;

        public void Play()
        {
            playing = enabled && gameObject.activeInHierarchy;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public static class Resources
    {
        /// <summary>A clip for a file Resources/path.* beside the program, null when there is none.</summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var folder = Path.GetDirectoryName(file);
            if (!Directory.Exists(folder) || Directory.GetFiles(folder, Path.GetFileName(file) + ".*").Length == 0)
                return null;
            // Any matching file becomes an AudioClip whatever its type, where Unity returns the
            // asset stored under that path.
            return new AudioClip { name = Path.GetFileName(file) };
        }
    }

    /// <summary>Kept in a file beside the program, read back at the next start.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return Values.TryGetValue(key, out var value) ? value : 0;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value;
        }

        /// <summary>
        /// Values reach the file only through Save; Unity also writes them when the application
        /// quits.
        /// </summary>
        public static void Save()
        {
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Advances only by the seconds passed to EngineLoop.Frame, never with real time as in
        /// Unity.
        /// </summary>
        public static float time { get; internal set; }
    }
}
