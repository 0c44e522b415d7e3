// Stand-in for Unity's PlayerPrefs (engine not available here): typed key/value pairs kept in a file under
// EngineHost.DataRoot, read on first use and written on every change and on Save.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> data;
        static string loadedFrom;
        static string FilePath => Path.Combine(EngineHost.DataRoot, "PlayerPrefs.txt");

        static Dictionary<string, object> Data
        {
            get
            {
                if (data != null && loadedFrom == FilePath) return data;
                data = new Dictionary<string, object>();
                loadedFrom = FilePath;
                if (File.Exists(loadedFrom))
                    foreach (var line in File.ReadAllLines(loadedFrom))
                    {
                        var p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Uri.UnescapeDataString(p[1]), value = Uri.UnescapeDataString(p[2]);
                        data[key] = p[0] == "i" ? int.Parse(value) : value;
                    }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) => Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        /// <summary>
        /// Each Set writes the whole file at once, while Unity keeps changes in memory until Save
        /// or quit.
        /// </summary>
        public static void SetInt(string key, int value) { Data[key] = value; Save(); }
        public static void SetString(string key, string value) { Data[key] = value ?? ""; Save(); }
        public static bool HasKey(string key) => Data.ContainsKey(key);
        public static void DeleteKey(string key) { if (Data.Remove(key)) Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(EngineHost.DataRoot);
            File.WriteAllLines(FilePath, Data.Select(p =>
                (p.Value is int ? "i\t" : "s\t") + Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value.ToString())));
        }

        internal static void Clear()
        {
            data = new Dictionary<string, object>();
            loadedFrom = FilePath;
            if (File.Exists(loadedFrom)) File.Delete(loadedFrom);
        }
    }
}
