// Stand-in for I2 Localization's I2.Loc.LocalizationManager: the terms come from the plain terms file
// src/Resources/I2Languages.csv (first row `Key,<language>,...`, then one row per term; no commas in texts).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public static class LocalizationManager
    {
        static string[] languages; // column names after Key
        static Dictionary<string, string[]> terms;
        static string current = "Chinese"; // the terms file's first language

        static LocalizationManager()
        {
            EngineHost.Resetting += () => { languages = null; terms = null; current = "Chinese"; };
        }

        // Setting a language the terms file has no column for keeps the current one.
        public static string CurrentLanguage
        {
            get => current;
            set
            {
                int i = IndexOf(value, true);
                if (i >= 0) current = languages[i];
            }
        }

        // allowDiscardingRegion: "English (Canada)" matches an "English" column.
        public static bool HasLanguage(string language, bool allowDiscardingRegion = true) => IndexOf(language, allowDiscardingRegion) >= 0;

        // The current language's text; the term itself when it has none.
        public static string GetTranslation(string term)
        {
            Load();
            int i = IndexOf(current, false);
            if (term != null && terms.TryGetValue(term, out string[] row) && i >= 0 && i < row.Length && row[i].Length > 0) return row[i];
            return term;
        }

        static int IndexOf(string language, bool allowDiscardingRegion)
        {
            Load();
            if (string.IsNullOrEmpty(language)) return -1;
            int i = Array.IndexOf(languages, language);
            if (i >= 0 || !allowDiscardingRegion) return i;
            return Array.FindIndex(languages, l => string.Equals(BaseName(l), BaseName(language), StringComparison.OrdinalIgnoreCase));
        }

        static string BaseName(string language)
        {
            int cut = language.IndexOfAny(new[] { '(', '[', '-' });
            return (cut < 0 ? language : language.Substring(0, cut)).Trim();
        }

        static void Load()
        {
            if (terms != null) return;
            terms = new Dictionary<string, string[]>();
            languages = new string[0];
            TextAsset file = Resources.Load<TextAsset>("I2Languages");
            if (file == null)
            {
                Debug.LogError("I2 Localization: no terms file (Resources/I2Languages.csv)");
                return;
            }
            string[] lines = file.text.Replace("\r", "").Split('\n');
            string[] header = lines[0].Split(',');
            languages = header[1..];
            for (int n = 1; n < lines.Length; n++)
            {
                string[] cells = lines[n].Split(',');
                if (cells[0].Length > 0) terms[cells[0]] = cells[1..];
            }
        }
    }
}
