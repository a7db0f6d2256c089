// Stand-in for Unity: time, logging, the application, PlayerPrefs and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>Step × timeScale; inside FixedUpdate the fixed step.</summary>
        public static float deltaTime => Engine.inFixedStep ? Engine.Step : Engine.deltaTime;
        public static float time => (float)Engine.time;
        public static float timeScale { get => Engine.timeScale; set => Engine.timeScale = value; }
    }

    /// <summary>Unity's console: the log goes to standard error, not to what a user sees.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("error: " + message);
        public static void LogException(Exception e) => Console.Error.WriteLine("exception: " + e);
    }

    public static class Application
    {
        /// <summary>Saves PlayerPrefs and asks the host to end.</summary>
        public static void Quit()
        {
            PlayerPrefs.Save();
            Engine.QuitRequested = true;
        }
    }

    /// <summary>Kept in a JSON file named by the environment variable PLAYERPREFS_FILE.</summary>
    public static class PlayerPrefs
    {
        public const string FileVariable = "PLAYERPREFS_FILE";
        static Dictionary<string, JsonElement> prefs;

        /// <summary>
        /// An unset or empty variable falls back to playerprefs.json, which is resolved against the
        /// process's working directory.
        /// </summary>
        static string Path => Environment.GetEnvironmentVariable(FileVariable) is string p && p != "" ? p : "playerprefs.json";

        static Dictionary<string, JsonElement> Prefs => prefs ??= File.Exists(Path)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(Path))
            : new Dictionary<string, JsonElement>();

        static void Set(string key, object value) => Prefs[key] = JsonSerializer.SerializeToElement(value);

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        public static int GetInt(string key, int defaultValue = 0) =>
            Prefs.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Prefs.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? (float)e.GetDouble() : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Prefs.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;

        public static bool HasKey(string key) => Prefs.ContainsKey(key);
        public static void DeleteKey(string key) => Prefs.Remove(key);
        public static void Save() => File.WriteAllText(Path, JsonSerializer.Serialize(Prefs));
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        internal Scene(string name) { this.name = name; }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;
        /// <summary>Loads at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestLoad(Engine.BuildIndex(sceneName), sceneName);
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex, sceneBuildIndex.ToString());
    }
}
