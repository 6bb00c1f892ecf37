using System.Threading.Tasks;

namespace BelteZo.Base.Services.Essentials
{
    /// <summary>
    /// Values are kept both in the underlying provider and in a cache, and every write and remove
    /// updates both so a cached read cannot return a value already replaced.
    /// </summary>
    public interface ISecureStorage
    {
        /// <summary>
        /// Gets the value if the provider during runtime ('lazy loading')
        /// or from cache if the provider was initialized within the last hour.
        /// </summary>
        Task<string> GetAsync(string key);

        /// <summary>
        /// Gets the value of the provider during runtime ('lazy loading')
        /// or from cache if the provider was initialized within the last hour.
        /// </summary>
        Task<T> GetAsync<T>(string key) where T : class, new();

        /// <summary>
        /// Sets the string value of the provider and the provider's cache.
        /// </summary>
        Task SetAsync(string key, string value);

        /// <summary>
        /// Sets the boolean value of the provider and the provider's cache.
        /// </summary>
        Task SetAsync(string key, bool value);

        /// <summary>
        /// Sets the int value of the provider and the provider's cache.
        /// </summary>
        Task SetAsync(string key, int value);

        /// <summary>
        /// Sets the value of the provider and the provider's cache.
        /// </summary>
        Task SetAsync<T>(string key, T value) where T : class;

        /// <summary>
        /// Removes the key and its value from the provider and the provider's cache service.
        /// </summary>
        Task<bool> RemoveAsync(string key);

        /// <summary>
        /// Gets the boolean value if the provider during runtime ('lazy loading')
        /// or from cache if the provider was initialized within the last hour.
        /// </summary>
        Task<bool> GetBooleanAsync(string key, bool defaultValue);

        /// <summary>
        /// Gets the integer value if the provider during runtime ('lazy loading')
        /// or from cache if the provider was initialized within the last hour.
        /// </summary>
        Task<int> GetIntegerAsync(string key, int defaultValue);
    }
}
