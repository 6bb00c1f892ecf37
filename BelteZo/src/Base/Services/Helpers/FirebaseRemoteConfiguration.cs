using System.Text.RegularExpressions;
using BelteZo.Base.Services.Essentials;

namespace BelteZo.Base.Services.Helpers
{
    /// <summary>
    /// Names of the remote configuration keys the app reads.
    /// </summary>
    public static class FirebaseRemoteConfiguration
    {
        /// <summary>
        /// The remote configuration key for a setting. A version-dependent key ends with the app's
        /// version ("name_1_4_2_57"), since each version may get its own value. shouldEncode turns
        /// every character a remote configuration key may not hold (anything but letters, digits
        /// and '_') into '_'; a key that has none stays as it is.
        /// </summary>
        public static string GetKey( string key, bool shouldEncode = false, bool isVersionDependent = false )
        {
            if (isVersionDependent)
            {
                key = $"{key}_{Encode(VersionTracking.GetCurrentVersionFull( ))}";
            }

            return shouldEncode ? Encode(key) : key;
        }

        private static string Encode( string value )
        {
            return value == null ? null : Regex.Replace(value, "[^A-Za-z0-9_]", "_");
        }
    }
}
