// Stands in for Unity's engine (UnityEngine), which can't be had here: time, input, log, settings, screen,
// camera and audio. With no window, renderer, browser or sound device, what those would do is printed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 1/60 of a second at time scale 1, whereas Unity measures the real frame.
        /// </summary>
        public static float deltaTime { get { return timeScale / 60; } }
    }

    public enum KeyCode { Space, J, K, L, Help }

    public static class Input
    {
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> lastKeys = new HashSet<KeyCode>();
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static string[] joystickNames = new string[0];

        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !lastKeys.Contains(key); }
        /// <summary>
        /// An unknown axis gives 0 here, whereas Unity throws for an axis that is not set up.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.GetValueOrDefault(axisName); }
        public static string[] GetJoystickNames() { return joystickNames; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Application
    {
        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
        public static void Quit() { Engine.Quit = true; }
    }

    public static class PlayerPrefs
    {
        const string FILE = "PlayerPrefs.txt";

        static Dictionary<string, float> Read()
        {
            return File.Exists(FILE) ? File.ReadAllLines(FILE).Select(l => l.Split('=')).ToDictionary(p => p[0], p => float.Parse(p[1])) : new Dictionary<string, float>();
        }

        public static float GetFloat(string key, float defaultValue) { return Read().GetValueOrDefault(key, defaultValue); }

        public static void SetFloat(string key, float value)
        {
            Dictionary<string, float> prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(FILE, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Screen
    {
        public static int width = 1920, height = 1080;

        /// <summary>
        /// Applies at once, whereas Unity switches at the end of the frame.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename) { Console.WriteLine("screenshot " + filename + " (no renderer: not written)"); }
    }

    public class Camera : Component
    {
        public Color backgroundColor;
        public static Camera main { get { return (Camera)Object.FindObjectsOfType(typeof(Camera))[0]; } }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying;

        /// <summary>
        /// Only prints, and isPlaying is never set, whereas Unity's Play sets it.
        /// </summary>
        public void Play() { Console.WriteLine("play " + clip.name + " at volume " + volume); }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : Component
    {
        public float scaleFactor = 1;
    }

    public class Text : Component
    {
        public string text = "";
        public float preferredHeight { get { return text.Split('\n').Length * 20; } }
    }

    public class Slider : Component
    {
        public float value;
    }

    public class Button : Component
    {
        public bool interactable = true;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}
