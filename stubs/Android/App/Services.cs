// Stand-in for the Android platform (device services): clipboard, downloads, keyguard, notifications, vibration, fingerprint, services.
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/ClipboardManager", DoNotGenerateAcw = true)]
    public class ClipboardManager : Java.Lang.Object
    {
        public ClipData PrimaryClip { get; set; }
        public string Text { get => PrimaryClip?.Text; set => PrimaryClip = ClipData.NewPlainText("", value); }
    }

    [Register("android/content/ClipData", DoNotGenerateAcw = true)]
    public class ClipData : Java.Lang.Object
    {
        ClipData(string label, string text) { Label = label; Text = text; }
        public string Label { get; }
        internal string Text { get; }
        public int ItemCount => 1;
        public static ClipData NewPlainText(string label, string text) => new ClipData(label, text);
        public static ClipData NewPlainText(Java.Lang.ICharSequence label, Java.Lang.ICharSequence text) => new ClipData(label?.ToString(), text?.ToString());

        [Register("android/content/ClipData$Item", DoNotGenerateAcw = true)]
        public class Item : Java.Lang.Object
        {
            public Item(string text) { Text = text; }
            public string Text { get; }
        }
    }
}

namespace Android.App
{
    /// <summary>Downloads are recorded on the device (Device.ExternalIntents as "download" intents); nothing is fetched.</summary>
    [Register("android/app/DownloadManager", DoNotGenerateAcw = true)]
    public class DownloadManager : Java.Lang.Object
    {
        long _next;

        public long Enqueue(Request request)
        {
            Android.Host.Device.RecordExternalIntent(new Intent("android.intent.action.DOWNLOAD", request.Uri));
            // Ids count up from 1 for each DownloadManager object here, whereas Android takes them
            // from its download provider.
            return ++_next;
        }

        [Register("android/app/DownloadManager$Request", DoNotGenerateAcw = true)]
        public class Request : Java.Lang.Object
        {
            public Request(Android.Net.Uri uri) { Uri = uri; }
            internal Android.Net.Uri Uri { get; }
            /// <summary>
            /// These setters ignore their arguments here, whereas Android keeps the title,
            /// visibility and destination for the download.
            /// </summary>
            public Request SetTitle(string title) => this;
            public Request SetNotificationVisibility(DownloadVisibility visibility) => this;
            public Request SetDestinationInExternalPublicDir(string dirType, string subPath) => this;
        }
    }

    public enum DownloadVisibility { Visible = 0, VisibleNotifyCompleted = 1, Hidden = 2, VisibleNotifyOnlyCompletion = 3 }

    /// <summary>The stand-in device has a screen lock set and is unlocked.</summary>
    [Register("android/app/KeyguardManager", DoNotGenerateAcw = true)]
    public class KeyguardManager : Java.Lang.Object
    {
        public bool IsKeyguardSecure => true;
        public bool IsDeviceSecure => true;
    }

    /// <summary>Notifications posted are recorded on the device (Device.Notifications).</summary>
    [Register("android/app/NotificationManager", DoNotGenerateAcw = true)]
    public class NotificationManager : Java.Lang.Object
    {
        public void Notify(int id, Notification notification) => Android.Host.Device.NotificationPosted(id, notification);
        /// <summary>
        /// The tag is dropped here, whereas Android identifies a notification by its tag and id
        /// together.
        /// </summary>
        public void Notify(string tag, int id, Notification notification) => Notify(id, notification);
        /// <summary>
        /// Cancel does nothing here, whereas Android removes the posted notification.
        /// </summary>
        public void Cancel(int id) { }
        /// <summary>
        /// This does nothing here, whereas Android registers the channel.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel) { }
    }

    [Register("android/app/Notification", DoNotGenerateAcw = true)]
    public class Notification : Java.Lang.Object
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public override string ToString() => Title + ": " + Text;
    }

    [Register("android/app/NotificationChannel", DoNotGenerateAcw = true)]
    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, Java.Lang.ICharSequence name, NotificationImportance importance) { Id = id; }
        public NotificationChannel(string id, string name, NotificationImportance importance) { Id = id; }
        public string Id { get; }
        public string Description { get; set; }
    }

    public enum NotificationImportance { None = 0, Min = 1, Low = 2, Default = 3, High = 4, Max = 5 }

    [Register("android/app/PendingIntent", DoNotGenerateAcw = true)]
    public sealed class PendingIntent : Java.Lang.Object
    {
        PendingIntent(Context context, Intent intent) { Context = context; Intent = intent; }
        internal Context Context { get; }
        internal Intent Intent { get; }
        /// <summary>
        /// Send always starts an activity here, whereas Android delivers as the PendingIntent was
        /// made for: starting an activity, sending a broadcast or starting a service.
        /// </summary>
        public void Send() => Context.StartActivity(Intent);
    }

    [Register("android/app/Service", DoNotGenerateAcw = true)]
    public abstract class Service : ContextWrapper
    {
        protected Service() : base(null) { }
        protected Service(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Application Application => Application.Current;
        public override Context ApplicationContext => Application.Current;
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId) => StartCommandResult.Sticky;
        public abstract IBinder OnBind(Intent intent);
    }

    public enum StartCommandResult { StickyCompatibility = 0, Sticky = 1, NotSticky = 2, RedeliverIntent = 3 }

    [Flags]
    public enum StartCommandFlags { Redelivery = 1, Retry = 2 }
}

namespace Android.OS
{
    /// <summary>The stand-in device has a vibrator; vibrating does nothing.</summary>
    [Register("android/os/Vibrator", DoNotGenerateAcw = true)]
    public class Vibrator : Java.Lang.Object
    {
        public void Vibrate(long milliseconds) { }
        public void Vibrate(VibrationEffect effect) { }
        public void Cancel() { }
    }

    [Register("android/os/VibrationEffect", DoNotGenerateAcw = true)]
    public class VibrationEffect : Java.Lang.Object
    {
    }
}

namespace Android.Hardware.Fingerprints
{
    /// <summary>The stand-in device has no fingerprint hardware, unless the host gave it a fingerprint (Device.Fingerprint).</summary>
    [Register("android/hardware/fingerprint/FingerprintManager", DoNotGenerateAcw = true)]
    public class FingerprintManager : Java.Lang.Object
    {
        public bool IsHardwareDetected => Android.Host.Device.Fingerprint;
        public bool HasEnrolledFingerprints => Android.Host.Device.Fingerprint;
    }
}
