// Stand-in for Unity's PlayerPrefs: string values kept in memory and in a JSON file in the
// working folder, loaded on first access and written on Save() (and on EngineLoop.Quit()).
using System.Collections.Generic;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static string path = "playerprefs.json";
        static Dictionary<string, string> values;

        // Host-facing: the file, relative to the current folder. Setting it drops the values in
        // memory, so the next access loads from the new file.
        public static string filePath
        {
            set
            {
                path = value;
                values = null;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = Load();
                }
                return values;
            }
        }

        static Dictionary<string, string> Load()
        {
            Dictionary<string, string> loaded = new Dictionary<string, string>();
            if (!File.Exists(path))
            {
                return loaded;
            }
            try
            {
                using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path));
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.String)
                    {
                        loaded[p.Name] = p.Value.GetString();
                    }
                }
            }
            catch (JsonException e)
            {
                Debug.LogWarning("PlayerPrefs: cannot read " + path + ": " + e.Message);
            }
            return loaded;
        }

        public static string GetString(string key) => GetString(key, "");

        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value ?? "";
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
        }

        public static void Save()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            Directory.CreateDirectory(dir);
            JsonSerializerOptions options = new JsonSerializerOptions
            {
                WriteIndented = true,
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
            };
            File.WriteAllText(path, JsonSerializer.Serialize(Values, options));
        }
    }
}
