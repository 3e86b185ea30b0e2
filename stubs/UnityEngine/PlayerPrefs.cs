// Stand-in for the Unity engine's PlayerPrefs and Application. PlayerPrefs are kept in the file
// named by the PLAYERPREFS_FILE environment variable (player.prefs when unset), read at start and
// written by Save() and at quit. Application.OpenURL prints the address; no browser is opened.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;

        public static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != "" ? p : "player.prefs";

        static Store Data => store ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store();

        /// <summary>Stand-in only: forgets what was read, so the next access reads the file again (a new start).</summary>
        public static void Reload() => store = null;

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Data.ints[key] = value;
        public static void SetFloat(string key, float value) => Data.floats[key] = value;
        public static void SetString(string key, string value) => Data.strings[key] = value;

        public static void Save() => File.WriteAllText(FilePath, JsonSerializer.Serialize(Data, new JsonSerializerOptions { WriteIndented = true }));
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }
}
