using System.Threading.Tasks;

namespace BelteZo.Base.Services.Essentials
{
    /// <summary>
    /// Every read, write and remove goes straight to the underlying provider; nothing is cached.
    /// </summary>
    public interface ISecureStorage
    {
        /// <summary>
        /// Gets the value if the provider during runtime ('lazy loading').
        /// </summary>
        Task<string> GetAsync(string key);

        /// <summary>
        /// Gets the value of the provider during runtime ('lazy loading').
        /// </summary>
        Task<T> GetAsync<T>(string key) where T : class, new();

        /// <summary>
        /// Sets the string value of the provider.
        /// </summary>
        Task SetAsync(string key, string value);

        /// <summary>
        /// Sets the boolean value of the provider.
        /// </summary>
        Task SetAsync(string key, bool value);

        /// <summary>
        /// Sets the int value of the provider.
        /// </summary>
        Task SetAsync(string key, int value);

        /// <summary>
        /// Sets the value of the provider.
        /// </summary>
        Task SetAsync<T>(string key, T value) where T : class;

        /// <summary>
        /// Removes the key and its value from the provider.
        /// </summary>
        Task<bool> RemoveAsync(string key);

        /// <summary>
        /// Gets the boolean value if the provider during runtime ('lazy loading').
        /// </summary>
        Task<bool> GetBooleanAsync(string key, bool defaultValue);

        /// <summary>
        /// Gets the integer value if the provider during runtime ('lazy loading').
        /// </summary>
        Task<int> GetIntegerAsync(string key, int defaultValue);
    }
}
