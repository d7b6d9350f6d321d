// Stand-in for Unity's runtime services: Time, Input, Screen, Camera, Debug, PlayerPrefs,
// Application, audio, Animator, Sprite and the coroutine types. Nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityStandIn;

namespace UnityEngine
{
    /// <summary>A frame is 1/60 s times timeScale.</summary>
    public static class Time
    {
        internal static double now;
        public static float timeScale = 1;
        public static float deltaTime => timeScale / 60f;
        public static float time => (float)now;
        internal static void Advance() => now += deltaTime;
        internal static void Reset() { now = 0; timeScale = 1; }
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>A key pressed by the host is down during the next frame only.</summary>
    public static class Input
    {
        internal static KeyCode? pressed, down;
        public static bool GetKeyDown(KeyCode key) => down == key;
    }

    public enum ScreenOrientation { LandscapeLeft = 3 }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static ScreenOrientation orientation;
    }

    /// <summary>Orthographic, size 5.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = orthographicSize, w = h * Screen.width / Screen.height;
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2 - 1) * w, c.y + (p.y / Screen.height * 2 - 1) * h, c.z + p.z);
        }
    }

    /// <summary>Writes to standard error, as Unity's player log stands apart from the screen.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
    }

    /// <summary>Kept in memory, and in the file the host names (one "key type value" line each).</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Load(string path)
        {
            file = path;
            values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(l => l.Length == 3))
                values[line[0]] = line[1] == "int" ? int.Parse(line[2], CultureInfo.InvariantCulture) : (object)float.Parse(line[2], CultureInfo.InvariantCulture);
        }

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);

        static void Set(string key, object value)
        {
            values[key] = value;
            if (file != null)
                File.WriteAllLines(file, values.Select(kv => kv.Key + "\t" + (kv.Value is int ? "int" : "float") + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
        }
    }

    public static class Application
    {
        public static void OpenURL(string url) => Console.WriteLine("open url: " + url);

        /// <summary>Prints a line and ends the host's loop.</summary>
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.Quit = true;
        }
    }

    /// <summary>A blank named placeholder.</summary>
    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Plays until stopped; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Holds the state played and the parameters set; nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public string played;
        internal Dictionary<string, object> parameters;
        public void Play(string stateName) => played = stateName;
        public void SetFloat(string name, float value) => (parameters ??= new Dictionary<string, object>())[name] = value;
        public void SetBool(string name, bool value) => (parameters ??= new Dictionary<string, object>())[name] = value;
    }

    /// <summary>A blank named placeholder.</summary>
    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Coroutine { }
}
