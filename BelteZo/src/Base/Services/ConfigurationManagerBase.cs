/*
 * Reads a JSON file embedded as a manifest resource and answers colon-separated path lookups into
 * it. The type argument picks the assembly that holds the resource and the namespace that prefixes
 * its name, and the constructor loads the file once. The indexer and Get both walk the parsed tree
 * through GetNode.
 */
using System.IO;

using Newtonsoft.Json.Linq;

namespace BelteZo.Base.Services
{
    public abstract class ConfigurationManagerBase<TConfigurationManager>
    {
        private JObject _configuration;

        protected internal ConfigurationManagerBase( string fileName )
        {
            Init(fileName);
        }

        public string this[string fullPath] => GetNode(fullPath)?.ToString( ) ?? string.Empty;

        public T Get<T>( string fullPath, T defaultValue )
        {
            JToken token = GetNode(fullPath);

            return token == null ? defaultValue : token.ToObject<T>( );
        }

        protected void Init( string fileName )
        {
            // Example: fileName "veltalix_connect" becomes
            // "<namespace>.Configurations.veltalix_connect.json".
            var resourceName = $"{typeof(TConfigurationManager).Namespace}.Configurations.{fileName}.json";

            var assembly = typeof(TConfigurationManager).Assembly;

            var stream = assembly.GetManifestResourceStream(resourceName);

            // Without the resource _configuration stays null, so every lookup returns an empty
            // string from the indexer or the caller's default from Get.
            if (stream == null)
            {
                return;
            }

            using (var streamReader = new StreamReader(stream))
            {
                var json = streamReader.ReadToEnd();

                _configuration = JObject.Parse(json);
            }
        }

        private JToken GetNode(string fullPath)
        {
            if (_configuration == null)
            {
                return null;
            }

            var keys = fullPath.Split(':');

            var count = keys.Length;

            if (count == 0)
            {
                return null;
            }

            JToken value = _configuration[keys[0]];

            for (var i = 1; i < count; i++)
            {
                // A missing key makes value null and ?. carries that null through the remaining
                // keys; "Login:Prompt" reads _configuration["Login"]["Prompt"].
                value = value?[keys[i]];
            }

            return value;
        }
    }
}
