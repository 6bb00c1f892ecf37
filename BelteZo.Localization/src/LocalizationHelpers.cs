/*
 * Looks up localized labels and error messages by key. It first tries the static StringResources
 * or ErrorResources dictionaries, if they are set and hold a non-blank value for the key, and
 * otherwise asks the Strings or Errors resource managers with case-insensitive lookup. Callers
 * must fill the dictionaries and culture fields; nothing here assigns them. Error lookups can fall
 * back to Errors.Generic.
 */
using System.Collections.Generic;

namespace BelteZo.Localization
{
    public static class LocalizationHelpers
    {
        public const string HindiCulture = "hi";
        public const string EnglishCulture = "en";
        public const string HinglishCulture = "hi-en";
        public const string UrduCulture = "ur-en";
        public const string MalayalamCulture = "ml";
        public const string TamilCultue = "ta";
        public const string BengaliCulture = "bn";

        public const string EnglishLanguageName = "English";

        public static string CurrentCulture;
        public static string CurrentVideoCulture;
        public static Dictionary<string, string> StringResources;
        public static Dictionary<string, string> ErrorResources;

        public static string GetString(string key)
        {
            if (!string.IsNullOrWhiteSpace(key))
            {
                if (StringResources != null)
                {
                    // A key mapped to a blank value counts as missing, so lookup falls through to
                    // the resource manager.
                    if (StringResources.TryGetValue(key, out var label) && !string.IsNullOrWhiteSpace(label))
                    {
                        return label;
                    }
                }

                // Each call sets IgnoreCase on the shared resource manager, so case-insensitive
                // matching also holds for its other users.
                Strings.ResourceManager.IgnoreCase = true;
                var localization = Strings.ResourceManager.GetString(key);
                if (localization != null)
                {
                    return localization;
                }
            }

            // A blank key or a miss in both sources gives an empty string rather than null.
            return string.Empty;
        }

        public static string GetError(string key, bool fallbackToGenericError = true)
        {
            string error = null;

            if (!string.IsNullOrWhiteSpace(key))
            {
                if (ErrorResources != null)
                {
                    if (ErrorResources.TryGetValue(key, out var message) && !string.IsNullOrWhiteSpace(message))
                    {
                        return message;
                    }
                }

                Errors.ResourceManager.IgnoreCase = true;
                error = Errors.ResourceManager.GetString(key);
            }

            // With fallbackToGenericError false, a key found nowhere makes this method return
            // null.
            if (string.IsNullOrWhiteSpace(error) && fallbackToGenericError)
            {
                error = Errors.Generic;
            }

            return error;
        }

        public static ErrorResource GetErrorResource(string key)
        {
            if (string.IsNullOrWhiteSpace(key))
            {
                // A blank key gives a failed result, and the key is passed on unchanged, even when
                // it is null.
                return new ErrorResource(false, Errors.Generic, key);
            }

            string message = null;

            if (ErrorResources != null)
            {
                if (ErrorResources.TryGetValue(key, out var errorMessage) && !string.IsNullOrWhiteSpace(errorMessage))
                {
                    message = errorMessage;
                }
            }

            if (message == null)
            {
                Errors.ResourceManager.IgnoreCase = true;
                message = Errors.ResourceManager.GetString(key);
            }

            // Success is taken before the generic fallback, so a substituted Errors.Generic
            // message still reports failure.
            var success = !string.IsNullOrWhiteSpace(message);

            if (string.IsNullOrWhiteSpace(message))
            {
                message = Errors.Generic;
            }

            return new ErrorResource(success, message, key);
        }
    }
}
