// Stand-in for Xamarin.Essentials SecureStorage: key/value pairs kept in a JSON file in the app's data folder.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class SecureStorage
    {
        private static readonly object _sync = new object();

        private static string FilePath => Path.Combine(FileSystem.AppDataDirectory, "secure_storage.json");

        /// <summary>
        /// The stored value, or null when the key was never set or was removed.
        /// </summary>
        public static Task<string> GetAsync(string key)
        {
            lock (_sync)
            {
                return Task.FromResult(Load().TryGetValue(key, out var value) ? value : null);
            }
        }

        public static Task SetAsync(string key, string value)
        {
            lock (_sync)
            {
                var values = Load();
                values[key] = value;
                Save(values);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// True when the key was there.
        /// </summary>
        public static bool Remove(string key)
        {
            lock (_sync)
            {
                var values = Load();
                if (!values.Remove(key))
                {
                    return false;
                }

                Save(values);
                return true;
            }
        }

        private static Dictionary<string, string> Load()
        {
            var path = FilePath;
            return File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? new Dictionary<string, string>()
                : new Dictionary<string, string>();
        }

        private static void Save(Dictionary<string, string> values)
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }
}
