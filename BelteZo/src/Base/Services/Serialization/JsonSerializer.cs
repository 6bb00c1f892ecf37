/*
 * Wraps Newtonsoft.Json to read and write JSON from strings, streams and HTTP content. Deserialize
 * and GetJsonStringAsync swallow errors and return default(T) or an empty string, while
 * DeserializeHttpContentAsync lets read and parse errors propagate. HTTP content is read only when
 * StringsHelpers.ContainsCI matches its media type against application/json.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;

using BelteZo.Base.Services.Helpers;

namespace BelteZo.Base.Services.Serialization
{
    public class JsonSerializer : IJsonSerializer
    {
        private readonly Newtonsoft.Json.JsonSerializer _jsonSerializer = new Newtonsoft.Json.JsonSerializer( );

        public T Deserialize<T>( string value )
        {
            try
            {
                // Blank input and any parse failure both give default(T), so a caller can't tell
                // invalid JSON from an empty payload.
                return string.IsNullOrWhiteSpace(value) ? default(T) : JsonConvert.DeserializeObject<T>(value);
            }
            catch
            {
                return default(T);
            }
        }

        public async Task<T> DeserializeHttpContentAsync<T>( HttpContent httpContent )
        {
            // Streams straight into the serializer without building the whole string; null or
            // non-JSON content gives default(T).
            if (httpContent != null && StringsHelpers.ContainsCI(httpContent.Headers.ContentType.MediaType, "application/json"))
            {
                using var stream = await httpContent.ReadAsStreamAsync();
                
                using var streamReader = new System.IO.StreamReader(stream);

                using var jsonTextReader = new JsonTextReader(streamReader);

                return _jsonSerializer.Deserialize<T>(jsonTextReader);
            }

            return default(T);
        }

        public void Serialize( object value, System.IO.Stream stream )
        {
            // No byte-order mark, a 1024-character buffer, and leaveOpen set to true so the
            // caller's stream stays open after the writer is disposed.
            using (var streamWriter = new System.IO.StreamWriter(stream, new UTF8Encoding(false), 1024, true))

            using (var jsonTextWriter = new JsonTextWriter(streamWriter))
            {
                _jsonSerializer.Serialize(jsonTextWriter, value);

                jsonTextWriter.Flush( );
            }
        }

        public string Serialize( object value )
        {
            return value == null ? null : JsonConvert.SerializeObject(value);
        }

        public async Task<string> GetJsonStringAsync( HttpContent httpContent )
        {
            var json = string.Empty;

            try
            {
                if (httpContent != null && StringsHelpers.ContainsCI(httpContent.Headers.ContentType.MediaType, "application/json"))
                {
                    using var stream = await httpContent.ReadAsStreamAsync();

                    using var streamReader = new System.IO.StreamReader(stream);

                    json = streamReader.ReadToEnd();
                }
            }
            catch
            {
                // swallow exceptions
            }

            return json;
        }
    }
}
