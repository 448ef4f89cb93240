// Stand-in for the anti-cheat prefs: plain, unencrypted key-value prefs kept in one file
// under the user's local application data folder, so they last from one launch to the next.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        static readonly string path = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "survival-game", "prefs.json");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static string GetString(string key) => Values.GetValueOrDefault(key, "");

        public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? int.Parse(Values[key]) : defaultValue;

        public static float GetFloat(string key) => HasKey(key) ? float.Parse(Values[key], CultureInfo.InvariantCulture) : 0f;

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void SetInt(string key, int value) => SetString(key, value.ToString());

        public static void SetFloat(string key, float value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static void DeleteKey(string key)
        {
            Values.Remove(key);
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>
        /// Each change rewrites the file at once, while Unity's PlayerPrefs, beneath the real
        /// anti-cheat prefs, reach disk only on quit or an explicit Save.
        /// </summary>
        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, JsonSerializer.Serialize(values));
        }
    }
}
