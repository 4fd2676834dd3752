// Stand-in for the Unity engine (UnityEngine.PlayerPrefs): a plain replacement so the game scripts build and run without Unity; not the real engine.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// Saved settings, kept in a text file so a later run sees them: one line per key,
    /// "key TAB i|f|s TAB value" (numbers in invariant culture; backslash, tab, CR and newline
    /// escaped). Every Set/Delete rewrites the whole file.
    /// </summary>
    public static class PlayerPrefs
    {
        static string s_Path;
        static Dictionary<string, object> s_Data;

        /// <summary>
        /// Stand-in's own: the file used. Setting it reloads the keys from that file (none if
        /// missing). Default: persistentDataPath/PlayerPrefs.txt.
        /// </summary>
        public static string path
        {
            get => s_Path ?? (s_Path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"));
            set { s_Path = value; Load(); }
        }

        static Dictionary<string, object> Data => s_Data ?? Load();

        public static int GetInt(string key, int defaultValue = 0) =>
            Data.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) =>
            Data.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") =>
            Data.TryGetValue(key, out var v) && v is string s ? s : defaultValue;

        public static void SetInt(string key, int value) { Data[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Data[key] = value; Save(); }
        public static void SetString(string key, string value) { Data[key] = value ?? ""; Save(); }

        public static void Save()
        {
            var text = new StringBuilder();
            foreach (var pair in Data)
            {
                string kind = pair.Value is int ? "i" : pair.Value is float ? "f" : "s";
                string value = pair.Value is string s ? Escape(s) : string.Format(CultureInfo.InvariantCulture, "{0}", pair.Value);
                text.Append(Escape(pair.Key)).Append('\t').Append(kind).Append('\t').Append(value).Append('\n');
            }
            string full = Path.GetFullPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, text.ToString());
        }

        static Dictionary<string, object> Load()
        {
            s_Data = new Dictionary<string, object>();
            if (!File.Exists(path)) return s_Data;
            foreach (string line in File.ReadAllText(path).Split('\n'))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[0]);
                if (parts[1] == "i" && int.TryParse(parts[2], NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) s_Data[key] = i;
                else if (parts[1] == "f" && float.TryParse(parts[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) s_Data[key] = f;
                else if (parts[1] == "s") s_Data[key] = Unescape(parts[2]);
            }
            return s_Data;
        }

        static string Escape(string s) =>
            s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");

        static string Unescape(string s)
        {
            var result = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length)
                {
                    c = s[++i];
                    c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
                }
                result.Append(c);
            }
            return result.ToString();
        }
    }
}
