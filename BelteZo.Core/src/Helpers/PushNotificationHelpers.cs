/*
 * Returns the stored push token for the current device platform: PushNotificationToken on Android,
 * FcmPushNotificationToken on iOS, and an empty string on any other platform.
 */
using BelteZo.Base.Services.Helpers;
using Xamarin.Essentials;

namespace BelteZo.Core.Helpers
{
    public static class PushNotificationHelpers
    {
        public static string PushNotificationToken { get; set; }
        public static string FcmPushNotificationToken { get; set; }

        public static string GetFcmNotificationsToken()
        {
            if (Globals.DevicePlatform == DevicePlatform.Android)
                return PushNotificationToken;
            
            if (Globals.DevicePlatform == DevicePlatform.iOS)
                return FcmPushNotificationToken;
            
            return string.Empty;
        }
    }
}
