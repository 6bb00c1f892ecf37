/*
 * Wraps Xamarin.Essentials secure storage with key checks, typed getters and setters, and error
 * reporting. Every value is stored as a string: booleans and integers through ToString and
 * parsing, objects through the injected JSON serializer. Exceptions from the platform store are
 * caught and sent to the event tracking manager instead of being thrown. Callers then receive an
 * empty string, a default value or false.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using Xamarin.Essentials;

namespace BelteZo.Base.Essentials
{
    public class SecureStorage : ISecureStorage
    {
        private readonly IJsonSerializer _jsonSerializer;
        private readonly IEventTrackingManager _eventTrackingManager;

        public SecureStorage(IJsonSerializer jsonSerializer, IEventTrackingManager eventTrackingManager)
        {
            _jsonSerializer = jsonSerializer;
            _eventTrackingManager = eventTrackingManager;
        }

        public virtual async Task<string> GetAsync(string key)
        {
            // A blank key or a failed read leaves this empty string as the result; for a key with
            // nothing stored, the result is whatever the platform call returns.
            string result = string.Empty;
            if (!string.IsNullOrWhiteSpace(key))
            {
                try
                {
                    result = await Xamarin.Essentials.SecureStorage.GetAsync(key).ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    await _eventTrackingManager.ErrorAsync(ex);
                }
            }
            return result;
        }

        public virtual async Task<T> GetAsync<T>(string key)
            where T : class, new()
        {
            var json = await GetAsync(key);
            // Through the null-conditional, a missing serializer yields null for T.
            return _jsonSerializer?.Deserialize<T>(json);
        }

        public async Task<bool> GetBooleanAsync(string key, bool defaultValue)
        {
            // Example: SetAsync(key, true) stores "True", which bool.TryParse reads back as true.
            // A missing, empty or unparsable value falls back to defaultValue.
            return bool.TryParse(await GetAsync(key), out var result)
                ? result
                : defaultValue;
        }

        public async Task<int> GetIntegerAsync(string key, int defaultValue)
        {
            // Parsing and the integer setter's ToString both use the current culture, so 42 is
            // stored as "42" and read back as 42.
            return int.TryParse(await GetAsync(key), out var result)
                ? result
                : defaultValue;
        }

        public virtual async Task SetAsync(string key, string value)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                return;
            }
            try
            {
                // A blank or whitespace value deletes the key instead, so a later read returns the
                // getter's empty or default result.
                if (string.IsNullOrWhiteSpace(value))
                {
                    await RemoveAsync(key).ConfigureAwait(false);
                }
                else
                {
                    await Xamarin.Essentials.SecureStorage.SetAsync(key, value).ConfigureAwait(false);
                    // start some delay due to the securestorage issue
                    await Task.Delay(50).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                await _eventTrackingManager.ErrorAsync(ex);
            }
        }

        public virtual async Task SetAsync(string key, bool value)
        {
            // Stored as "True" or "False".
            await SetAsync(key, value.ToString()).ConfigureAwait(false);
        }

        public virtual async Task SetAsync(string key, int value)
        {
            await SetAsync(key, value.ToString()).ConfigureAwait(false);
        }

        public virtual async Task SetAsync<T>(string key, T value)
            where T : class
        {
            // The object is stored as the serializer's JSON text and read back through
            // GetAsync<T>.
            await SetAsync(key, _jsonSerializer.Serialize(value)).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns true only when the platform removal did not throw; a blank key or an exception
        /// returns false.
        /// </summary>
        public virtual async Task<bool> RemoveAsync(string key)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                try
                {
                    Xamarin.Essentials.SecureStorage.Remove(key);
                    // start some delay due to the securestorage issue
                    await Task.Delay(50).ConfigureAwait(false);
                    return true;
                }
                catch (Exception ex)
                {
                    await _eventTrackingManager.ErrorAsync(ex);
                }
            }
            return false;
        }
    }
}
