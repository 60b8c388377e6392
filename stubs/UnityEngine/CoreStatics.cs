// Stands in for the Unity engine: Time, Screen, Application, PlayerPrefs and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; private set; }
        public static float timeScale { get { return scale; } set { scale = value; } }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            scale = 1f;
        }

        internal static void Advance(float step)
        {
            frameCount++;
            unscaledDeltaTime = step;
            unscaledTime += step;
            deltaTime = step * scale;
            time += deltaTime;
        }
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get { return loadedLevel < Player.sceneNames.Length ? Player.sceneNames[loadedLevel] : "Level" + loadedLevel; } }
        public static int levelCount { get; internal set; }
        public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Data");

        public static void LoadLevel(int index) { Player.RequestLoad(index); }

        public static AsyncOperation LoadLevelAsync(int index) { return Player.RequestLoadAsync(index); }

        public static void OpenURL(string url) { Player.Print("OpenURL " + url); }

        public static void CaptureScreenshot(string filename)
        {
            File.WriteAllLines(filename, GUIFrame.LastFrame.Select(i => i.kind + " " + i.rect + " " + i.text + " " + i.texture));
        }
    }

    /// <summary>Kept in the file Player.Start names (in memory when none), written on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Open(string path)
        {
            file = path;
            values.Clear();
            if (file == null || !File.Exists(file)) return;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] parts = line.Split('\t');
                if (parts.Length < 3) continue;
                string key = Uri.UnescapeDataString(parts[1]);
                string text = Uri.UnescapeDataString(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(text, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(text, CultureInfo.InvariantCulture);
                else values[key] = text;
            }
        }

        public static void Save()
        {
            if (file == null) return;
            File.WriteAllLines(file, values.Select(p => (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" +
                Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(p.Value, CultureInfo.InvariantCulture))));
        }

        static void Set(string key, object value) { values[key] = value; Save(); }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Player.Print(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }
}
