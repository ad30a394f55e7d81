// Stand-in for Unity's PlayerPrefs: key/value settings kept in a JSON file of the player's data folder
// (PlayerPrefs.path), read on first use and written on every Set, Delete and Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        /// <summary>The settings file; $DOMINO_DATA, else a folder of the user's local application data. Tests may set it.</summary>
        public static string path = Path.Combine(
            Environment.GetEnvironmentVariable("DOMINO_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Domino"),
            "playerprefs.json");

        // a value is an int, a float or a string, as it was set
        static Dictionary<string, object> s_values;
        static string s_loadedPath;
        static readonly object s_lock = new object();

        static Dictionary<string, object> Values()
        {
            // Reloads from the file whenever path differs from the one last loaded, so setting
            // path switches to that file's values; Unity's store has no such setting.
            if (s_values != null && s_loadedPath == path) return s_values;
            s_loadedPath = path;
            s_values = new Dictionary<string, object>();
            if (!File.Exists(path)) return s_values;
            try
            {
                // { "int": { key: 1 }, "float": { key: 0.5 }, "string": { key: "x" } }
                using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
                {
                    JsonElement sec;
                    if (doc.RootElement.TryGetProperty("int", out sec))
                        foreach (JsonProperty p in sec.EnumerateObject()) s_values[p.Name] = p.Value.GetInt32();
                    if (doc.RootElement.TryGetProperty("float", out sec))
                        foreach (JsonProperty p in sec.EnumerateObject()) s_values[p.Name] = p.Value.GetSingle();
                    if (doc.RootElement.TryGetProperty("string", out sec))
                        foreach (JsonProperty p in sec.EnumerateObject()) s_values[p.Name] = p.Value.GetString();
                }
            }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: could not read " + path + ": " + e.Message); }
            return s_values;
        }

        static void Write()
        {
            Dictionary<string, object> v = Values();
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
                {
                    w.WriteStartObject();
                    foreach (string section in new[] { "int", "float", "string" })
                    {
                        w.WriteStartObject(section);
                        foreach (KeyValuePair<string, object> kv in v)
                        {
                            if (section == "int" && kv.Value is int) w.WriteNumber(kv.Key, (int)kv.Value);
                            if (section == "float" && kv.Value is float) w.WriteNumber(kv.Key, (float)kv.Value);
                            if (section == "string" && kv.Value is string) w.WriteString(kv.Key, (string)kv.Value);
                        }
                        w.WriteEndObject();
                    }
                    w.WriteEndObject();
                }
                string dir = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
                File.WriteAllBytes(path, ms.ToArray());
            }
        }

        static void Set(string key, object value)
        {
            if (key == null) throw new ArgumentNullException("key");
            // Rewrites the whole file on every Set; Unity's keeps changes in memory and writes
            // them to disk on Save or when the application quits.
            lock (s_lock) { Values()[key] = value; Write(); }
        }

        static T Get<T>(string key, T defaultValue)
        {
            lock (s_lock)
            {
                object o;
                return key != null && Values().TryGetValue(key, out o) && o is T ? (T)o : defaultValue;
            }
        }

        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value ?? ""); }
        public static int GetInt(string key) { return Get(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key) { return Get(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key) { return Get(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void Save() { lock (s_lock) Write(); }
    }
}
