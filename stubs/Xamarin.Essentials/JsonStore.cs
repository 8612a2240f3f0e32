// Stand-in for Xamarin.Essentials: the JSON file (essentials.json in the data folder) that keeps
// Preferences and SecureStorage across runs. Each call reads and writes the file, so a value set by one
// process is seen by the next.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Xamarin.Essentials
{
    static class JsonStore
    {
        static readonly object gate = new object();

        static string FilePath => System.IO.Path.Combine(DataFolder.Path, "essentials.json");

        static JsonObject Load()
        {
            var path = FilePath;
            return File.Exists(path) ? JsonNode.Parse(File.ReadAllText(path)) as JsonObject ?? new JsonObject() : new JsonObject();
        }

        static void Save(JsonObject root)
        {
            var path = FilePath;
            // The file is unencrypted JSON text, SecureStorage section included, whereas
            // Xamarin.Essentials' SecureStorage keeps its values encrypted.
            File.WriteAllText(path + ".tmp", root.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
            File.Move(path + ".tmp", path, true);
        }

        public static T Get<T>(string section, string key, T defaultValue)
        {
            lock (gate)
            {
                var value = (Load()[section] as JsonObject)?[key];
                return value == null ? defaultValue : value.GetValue<T>();
            }
        }

        public static void Set<T>(string section, string key, T value)
        {
            lock (gate)
            {
                var root = Load();
                if (root[section] is not JsonObject values)
                    root[section] = values = new JsonObject();
                if (value == null)
                    values.Remove(key);
                else
                    values[key] = JsonValue.Create(value);
                Save(root);
            }
        }

        public static bool Remove(string section, string key)
        {
            lock (gate)
            {
                var root = Load();
                if (root[section] is not JsonObject values || !values.Remove(key))
                    return false;
                Save(root);
                return true;
            }
        }

        public static void Clear(string section)
        {
            lock (gate)
            {
                var root = Load();
                if (root.Remove(section))
                    Save(root);
            }
        }
    }
}
