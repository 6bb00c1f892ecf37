// Stand-in for the Firebase libraries (Firebase.Messaging, Firebase.Analytics, Firebase.RemoteConfig): no Google servers here.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Firebase.Messaging
{
    /// <summary>The messaging client: this install's token is an id made once per run.</summary>
    [Register("com/google/firebase/messaging/FirebaseMessaging", DoNotGenerateAcw = true)]
    public sealed class FirebaseMessaging : Java.Lang.Object
    {
        static readonly Lazy<FirebaseMessaging> _instance = new Lazy<FirebaseMessaging>(() => new FirebaseMessaging());
        readonly string _token = Guid.NewGuid().ToString("N");

        FirebaseMessaging() { }

        public static FirebaseMessaging Instance => _instance.Value;

        public Android.Gms.Tasks.Task GetToken() => Android.Gms.Tasks.Task.FromResult(new Java.Lang.String(_token));
    }

    /// <summary>
    /// Receives pushes: a "com.google.firebase.MESSAGING_EVENT" intent started on the service (as Play services
    /// deliver it) becomes a RemoteMessage handed to OnMessageReceived.
    /// </summary>
    [Register("com/google/firebase/messaging/FirebaseMessagingService", DoNotGenerateAcw = true)]
    public class FirebaseMessagingService : Service
    {
        const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";

        public FirebaseMessagingService() { }
        protected FirebaseMessagingService(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual void OnMessageReceived(RemoteMessage message) { }

        public override IBinder OnBind(Intent intent) => null;

        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            if (intent?.Action == MessagingEvent)
                OnMessageReceived(new RemoteMessage(intent.Extras ?? new Bundle()));
            return StartCommandResult.NotSticky;
        }
    }

    /// <summary>A push: its data pairs, and the notification part carried by the "gcm.notification.*" keys.</summary>
    [Register("com/google/firebase/messaging/RemoteMessage", DoNotGenerateAcw = true)]
    public sealed class RemoteMessage : Java.Lang.Object
    {
        const string NotificationPrefix = "gcm.notification.";

        readonly Bundle _bundle;

        public RemoteMessage(Bundle bundle) { _bundle = bundle; }

        public IDictionary<string, string> Data
            => _bundle.KeySet().Where(k => !k.StartsWith(NotificationPrefix) && !k.StartsWith("google.")).ToDictionary(k => k, k => _bundle.Get(k)?.ToString());

        public Notification GetNotification()
            => _bundle.KeySet().Any(k => k.StartsWith(NotificationPrefix))
                ? new Notification(_bundle.GetString(NotificationPrefix + "title"), _bundle.GetString(NotificationPrefix + "body"))
                : null;

        [Register("com/google/firebase/messaging/RemoteMessage$Notification", DoNotGenerateAcw = true)]
        public sealed class Notification : Java.Lang.Object
        {
            internal Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }

            public string Title { get; }
            public string Body { get; }
        }
    }
}

namespace Firebase.Analytics
{
    /// <summary>Analytics with nowhere to send to: events and user properties go nowhere.</summary>
    [Register("com/google/firebase/analytics/FirebaseAnalytics", DoNotGenerateAcw = true)]
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly Lazy<FirebaseAnalytics> _instance = new Lazy<FirebaseAnalytics>(() => new FirebaseAnalytics());

        FirebaseAnalytics() { }

        public static FirebaseAnalytics GetInstance(Context context) => _instance.Value;

        public void LogEvent(string name, Bundle parameters) { }
        public void SetUserId(string id) { }
        public void SetUserProperty(string name, string value) { }
    }
}

namespace Firebase.RemoteConfig
{
    /// <summary>Remote config with no server and no in-app defaults set: fetches bring nothing, so every key reads the library's default (empty, false).</summary>
    [Register("com/google/firebase/remoteconfig/FirebaseRemoteConfig", DoNotGenerateAcw = true)]
    public sealed class FirebaseRemoteConfig : Java.Lang.Object
    {
        const string DefaultValueForString = "";
        const bool DefaultValueForBoolean = false;

        static readonly Lazy<FirebaseRemoteConfig> _instance = new Lazy<FirebaseRemoteConfig>(() => new FirebaseRemoteConfig());
        FirebaseRemoteConfig() { }

        public static FirebaseRemoteConfig Instance => _instance.Value;

        public System.Threading.Tasks.Task FetchAsync() => System.Threading.Tasks.Task.CompletedTask;

        public Android.Gms.Tasks.Task Activate() => Android.Gms.Tasks.Task.FromResult(new Java.Lang.Boolean(false));

        public string GetString(string key) => DefaultValueForString;
        public bool GetBoolean(string key) => DefaultValueForBoolean;
    }
}
