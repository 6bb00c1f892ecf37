/*
 * Declares event logging, error reporting and user profile updates; optional string parameters
 * default to null.
 */
using BelteZo.Models.Api;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BelteZo.Base.Services.Monitoring
{
    public interface IEventTrackingManager
    {
        void Log(string @event, IDictionary<string, string> optionalParams = null);
        Task ErrorAsync(System.Exception ex, IDictionary<string, string> optionalParams = null);
        Task ErrorAsync(string message, IDictionary<string, string> optionalParams = null);
        Task UpdateUserProfileAsync(IDictionary<string, string> profileData);
        Task UpdateUserProfileAsync(string key, string value);
        /// <summary>
        /// Takes the whole UserProfile model rather than key-value pairs like the update methods.
        /// </summary>
        void OnUserLogin(UserProfile userProfile);
    }
}
