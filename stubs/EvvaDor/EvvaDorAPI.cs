// Stand-in for the EvvaDor SDK's entry points (com.evvador.android.sdk.EvvaDorAPI, NotificationInfo,
// ActivityLifecycleCallback), whose Java library cannot be had. There are no EvvaDor servers and no device:
// each call is written to the trace output (event names and property keys, never profile values) and nothing
// is sent; no notification, in-app message or display unit is ever shown, so the listeners are never called.
// A push payload counts as EvvaDor's when it carries the key "evvador_push".
using System.Collections.Generic;
using System.Diagnostics;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Com.Evvador.Android.Sdk
{
    [Register("com/evvador/android/sdk/EvvaDorAPI", DoNotGenerateAcw = true)]
    public class EvvaDorAPI : Java.Lang.Object
    {
        const string PushMarkerKey = "evvador_push";
        static readonly object _instanceLock = new object();
        static EvvaDorAPI _defaultInstance;

        EvvaDorAPI()
        {
        }

        /// <summary>The one shared instance, made on first use.</summary>
        public static EvvaDorAPI GetDefaultInstance(Context context)
        {
            lock (_instanceLock)
                return _defaultInstance ??= new EvvaDorAPI();
        }

        public static NotificationInfo GetNotificationInfo(Bundle extras)
            => new NotificationInfo(extras?.ContainsKey(PushMarkerKey) == true);

        public static void CreateNotification(Context context, Bundle extras)
            => Log("notification not shown (no device): " + string.Join(", ", extras?.KeySet() ?? new List<string>()));

        public static void CreateNotificationChannelGroup(Context context, string groupId, string groupName)
            => Log("notification channel group " + groupId);

        public static void CreateNotificationChannel(Context context, string channelId, string channelName, string channelDescription, int importance, string groupId, bool showBadge)
            => Log("notification channel " + channelId + " in group " + groupId);

        public void PushEvent(string eventName)
            => Log("event " + eventName);

        public void PushEvent(string eventName, IDictionary<string, Java.Lang.Object> eventActions)
            => Log("event " + eventName + " (" + string.Join(", ", eventActions?.Keys ?? new List<string>()) + ")");

        public void OnUserLogin(IDictionary<string, Java.Lang.Object> profile)
            => Log("user login with profile keys " + string.Join(", ", profile?.Keys ?? new List<string>()));

        public void PushProfile(IDictionary<string, Java.Lang.Object> profile)
            => Log("profile update of " + string.Join(", ", profile?.Keys ?? new List<string>()));

        public void PushFcmRegistrationId(string fcmId, bool register)
            => Log(register ? "push token registered" : "push token unregistered");

        public void PushNotificationViewedEvent(Bundle extras)
            => Log("notification viewed");

        public void PushDisplayUnitClickedEventForID(string unitID)
            => Log("display unit clicked " + unitID);

        public void SetInAppNotificationButtonListener(IInAppNotificationButtonListener listener)
            => Log("in-app button listener set (no in-app message is ever shown)");

        public void SetDisplayUnitListener(Displayunits.IDisplayUnitListener listener)
            => Log("display unit listener set (no display unit is ever delivered)");

        static void Log(string message)
            => Trace.WriteLine("EvvaDor: " + message);
    }

    /// <summary>What the SDK makes of a push payload.</summary>
    [Register("com/evvador/android/sdk/NotificationInfo", DoNotGenerateAcw = true)]
    public sealed class NotificationInfo : Java.Lang.Object
    {
        internal NotificationInfo(bool fromEvvaDor)
        {
            FromEvvaDor = fromEvvaDor;
        }

        /// <summary>True when the payload was sent by EvvaDor.</summary>
        public bool FromEvvaDor { get; }
    }

    [Register("com/evvador/android/sdk/ActivityLifecycleCallback", DoNotGenerateAcw = true)]
    public sealed class ActivityLifecycleCallback : Java.Lang.Object
    {
        /// <summary>Hands the app's activity life cycle to the SDK; with nothing to report to, it is only traced.</summary>
        public static void Register(global::Android.App.Application application)
            => Trace.WriteLine("EvvaDor: activity life cycle registered");
    }
}
