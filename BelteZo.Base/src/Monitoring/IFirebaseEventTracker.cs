using System.Collections.Generic;
using BelteZo.Models.Api;

namespace BelteZo.Base.Monitoring
{
    /// <summary>
    /// Same contract as the EvvaDor tracker, kept separate for Firebase.
    /// </summary>
    public interface IFirebaseEventTracker
    {
        void Log(string @event, IDictionary<string, string> optionalParams = null);

        void OnUserLogin(UserProfile userProfile);

        void UpdateUserProfile(IDictionary<string, string> profileData);

        void UpdateUserProfile(string key, string value);
    }
}
