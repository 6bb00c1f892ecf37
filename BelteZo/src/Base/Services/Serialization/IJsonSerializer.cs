using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace BelteZo.Base.Services.Serialization
{
    /// <summary>
    /// Single JSON entry point, so every caller shares one set of serializer settings.
    /// </summary>
    public interface IJsonSerializer
    {
        /// <summary>
        /// Serializes the specified <see cref="object"/> and writes it to the specified <see cref="Stream"/>.
        /// </summary>
        /// <param name="value">The <see cref="object"/> to serialize.</param>
        /// <param name="stream">The <see cref="Stream"/> to write to.</param>
        void Serialize(object value, Stream stream);

        string Serialize(object value);

        /// <summary>
        /// Deserializes <see cref="string"/> as a <typeparamref name="T"/> object.
        /// </summary>
        /// <param name="value">The <see cref="string"/> containing the serialized object.</param>
        /// <typeparam name="T">The type of the deserialized object.</typeparam>
        /// <returns>An instance of the specified type containing the object instance.</returns>
        T Deserialize<T>(string value);

        /// <summary>
        /// Reads the HTTP content body and deserializes it into T without a string step in the
        /// caller.
        /// </summary>
        Task<T> DeserializeHttpContentAsync<T>(HttpContent httpContent);

        /// <summary>
        /// Returns the body as text, useful for logging or for reading error payloads.
        /// </summary>
        Task<string> GetJsonStringAsync(HttpContent httpContent);
    }
}
