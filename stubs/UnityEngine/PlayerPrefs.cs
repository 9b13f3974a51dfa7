// Stand-in for Unity's PlayerPrefs (UnityEngine): plain engine for running the scripts without Unity.
// Kept in the file named by the environment variable PLAYERPREFS_PATH (one key=type:value line each,
// type int, float or string), read at first use and written on every Set and Save;
// without the variable they live in memory only.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;

        static Dictionary<string, object> Prefs
        {
            get { if (prefs == null) Load(); return prefs; }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            object v; return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            object v; return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            object v; return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
        }

        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Prefs[key] = value; Save(); }
        public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void Save()
        {
            string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
            // A Save before any Get, Set or HasKey finds prefs still null and writes nothing,
            // leaving an existing file as it is.
            if (string.IsNullOrEmpty(path) || prefs == null) return;
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in prefs)
            {
                string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
                // Floats use the round-trip format "R" and the invariant culture, so reading them
                // back gives the same value.
                string text = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture)
                    : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                sb.Append(Escape(kv.Key)).Append('=').Append(type).Append(':').Append(Escape(text)).Append('\n');
            }
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            // The text is written to path.tmp first and then moved over the file, replacing it
            // whole.
            string tmp = path + ".tmp";
            File.WriteAllText(tmp, sb.ToString());
            File.Move(tmp, path, true);
        }

        // The stand-in's own: forget what is in memory and read the file again (memory only: start empty).
        public static void Reload() { Load(); }

        static void Load()
        {
            prefs = new Dictionary<string, object>();
            string path = Environment.GetEnvironmentVariable("PLAYERPREFS_PATH");
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                // Example: key a=b with int 5 is saved as a\=b=int:5; the first '=' not after a
                // backslash splits it, then both sides are unescaped.
                int eq = UnescapedEquals(line);
                if (eq < 0) continue;
                string key = Unescape(line.Substring(0, eq));
                string rest = Unescape(line.Substring(eq + 1));
                int colon = rest.IndexOf(':');
                if (colon < 0) continue;
                string type = rest.Substring(0, colon), text = rest.Substring(colon + 1);
                int i; float f;
                if (type == "int" && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) prefs[key] = i;
                else if (type == "float" && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) prefs[key] = f;
                else if (type == "string") prefs[key] = text;
            }
        }

        // Backslash, line breaks and '=' are written as \\, \n, \r and \=.
        static string Escape(string s)
        {
            return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\=");
        }

        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }

        static int UnescapedEquals(string line)
        {
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '\\') i++;
                else if (line[i] == '=') return i;
            }
            return -1;
        }
    }
}
