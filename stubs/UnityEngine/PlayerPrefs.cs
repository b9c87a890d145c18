// Stand-in for the Unity engine's PlayerPrefs: a key-value store kept in a text file. The file is
// $PLAYERPREFS_PATH, else playerprefs.txt in the working folder; it is written by Save and on quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;

        internal static string FilePath =>
            Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p.Length > 0 ? p : "playerprefs.txt";

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        /// <summary>Drops what is held in memory; the next read loads the file again.</summary>
        internal static void Forget() { values = null; }

        static void Load()
        {
            values = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[1]), raw = Unescape(parts[2]);
                if (parts[0] == "i") values[key] = int.Parse(raw, CultureInfo.InvariantCulture);
                else if (parts[0] == "f") values[key] = float.Parse(raw, CultureInfo.InvariantCulture);
                else values[key] = raw;
            }
        }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Values)
            {
                string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string raw = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(raw)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static void SetFloat(string key, float value) { Values[key] = value; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        }
    }
}
