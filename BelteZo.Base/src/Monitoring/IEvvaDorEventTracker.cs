using System.Collections.Generic;
using BelteZo.Models.Api;

namespace BelteZo.Base.Monitoring
{
    /// <summary>
    /// Analytics events and user profile updates for EvvaDor.
    /// </summary>
    public interface IEvvaDorEventTracker
    {
        void Log(string @event, IDictionary<string, string> optionalParams = null);

        /// <summary>
        /// Links subsequent events to the profile of the signed-in user.
        /// </summary>
        void OnUserLogin(UserProfile userProfile);

        void UpdateUserProfile(IDictionary<string, string> profileData);

        void UpdateUserProfile(string key, string value);
    }
}
