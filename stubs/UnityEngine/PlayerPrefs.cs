// Stand-in for UnityEngine (the engine): a plain engine, not Unity. PlayerPrefs: string prefs kept in PlayerPrefs.json.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> m_values = new Dictionary<string, string>();
        private static string m_loadedFrom;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        // (Re)reads the file when persistentDataPath has changed since the last read.
        private static Dictionary<string, string> Values()
        {
            string path = FilePath;
            if (path != m_loadedFrom)
            {
                m_loadedFrom = path;
                m_values = new Dictionary<string, string>();
                if (File.Exists(path))
                {
                    try
                    {
                        m_values = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
                            ?? new Dictionary<string, string>();
                    }
                    catch (JsonException e)
                    {
                        Debug.LogWarning("PlayerPrefs: unreadable " + path + ": " + e.Message);
                    }
                }
            }
            return m_values;
        }

        private static void Write()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values()));
        }

        public static bool HasKey(string key)
        {
            return Values().ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Values().TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            // Each SetString writes the whole file at once in this stub, while Unity keeps changes
            // in memory until PlayerPrefs.Save or quit.
            Write();
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Write();
        }
    }
}
