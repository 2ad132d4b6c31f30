// Stand-in for Unity's runtime services: Time (30 frames a second), Random, Input, Screen,
// PlayerPrefs (in memory, saved to a plain key=value file), Application, Debug, Resources (blank
// placeholder art), textures, materials and audio (AudioSource prints the clip it plays).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        /// <summary>This frame's time times the timeScale read when the frame began.</summary>
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; } = Engine.FrameTime;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) => rng = new System.Random(seed);
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
        /// <summary>The maximum is included.</summary>
        public static float Range(float min, float max) => min + (float)(rng.Next(0, 1 << 24) / (double)((1 << 24) - 1)) * (max - min);
    }

    public static class Input
    {
        /// <summary>True in the frame of a tap.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Application
    {
        /// <summary>Set by the player from its command line or environment; tests use a fresh folder.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "unity-data");
        public static void OpenURL(string url) => Console.WriteLine($"[open url] {url}");

        /// <summary>There is no renderer: writes a blank 1x1 PNG under persistentDataPath.</summary>
        public static void CaptureScreenshot(string filename)
        {
            Directory.CreateDirectory(persistentDataPath);
            File.WriteAllBytes(Path.Combine(persistentDataPath, filename), Convert.FromBase64String(
                "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg=="));
            Console.WriteLine($"[screenshot] {filename}");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine($"Error: {message}");
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> values;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, int> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, int>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] kv = line.Split('=', 2);
                        if (kv.Length == 2 && int.TryParse(kv[1].Trim(), out int v)) values[kv[0].Trim()] = v;
                    }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(kv => $"{kv.Key}={kv.Value}"));
        }
        internal static void Unload() => values = null;
    }

    public static class Resources
    {
        /// <summary>Folder of placeholder art; Load(path) finds path + ".png" under it.</summary>
        public static string Folder { get; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static Object Load(string path) =>
            File.Exists(Path.Combine(Folder, path + ".png")) ? new Texture2D(1, 1) { name = path.Split('/').Last() } : null;
    }

    public class Texture : Object
    {
        public int width { get; protected set; } = 100;
        public int height { get; protected set; } = 100;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            Console.WriteLine($"[sound] {gameObject.name}: {clip.name}");
        }

        public void Stop() => isPlaying = false;
        public void Pause() => isPlaying = false;
    }
}
