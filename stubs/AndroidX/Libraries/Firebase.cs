// Stand-in for the Firebase libraries (Firebase.Messaging, Firebase.Analytics, Firebase.RemoteConfig): no Google servers here; remote config answers from the project template embedded in this assembly.
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System.Text.Json;
using System.Text.RegularExpressions;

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
    /// <summary>
    /// Remote config whose server is the Firebase project's template held in this assembly (Firebase/remote_config.json):
    /// a fetch brings the template's values, Activate makes the fetched values the active ones, and the getters read the
    /// active values. A key with no active value reads the library's default (empty, false); no in-app defaults are set.
    /// </summary>
    [Register("com/google/firebase/remoteconfig/FirebaseRemoteConfig", DoNotGenerateAcw = true)]
    public sealed class FirebaseRemoteConfig : Java.Lang.Object
    {
        const string DefaultValueForString = "";
        const bool DefaultValueForBoolean = false;
        const string Template = "Firebase/remote_config.json";

        // The values Remote Config reads as true; any other value reads as false.
        static readonly Regex BooleanTrue = new Regex("^(1|true|t|yes|y|on)$", RegexOptions.IgnoreCase);
        static readonly Lazy<IReadOnlyDictionary<string, string>> _template = new Lazy<IReadOnlyDictionary<string, string>>(ReadTemplate);
        static readonly Lazy<FirebaseRemoteConfig> _instance = new Lazy<FirebaseRemoteConfig>(() => new FirebaseRemoteConfig());

        readonly object _sync = new object();
        IReadOnlyDictionary<string, string> _fetched;
        IReadOnlyDictionary<string, string> _active = new Dictionary<string, string>();

        FirebaseRemoteConfig() { }

        public static FirebaseRemoteConfig Instance => _instance.Value;

        public System.Threading.Tasks.Task FetchAsync()
        {
            lock (_sync)
                _fetched = _template.Value;
            return System.Threading.Tasks.Task.CompletedTask;
        }

        /// <summary>True when this call activated fetched values; false when nothing was fetched or they were already active.</summary>
        public Android.Gms.Tasks.Task Activate()
        {
            bool activated;
            lock (_sync)
            {
                activated = _fetched != null && !ReferenceEquals(_fetched, _active);
                if (activated)
                    _active = _fetched;
            }
            return Android.Gms.Tasks.Task.FromResult(new Java.Lang.Boolean(activated));
        }

        public string GetString(string key) => Active(key) ?? DefaultValueForString;

        public bool GetBoolean(string key)
        {
            var value = Active(key);
            return value == null ? DefaultValueForBoolean : BooleanTrue.IsMatch(value.Trim());
        }

        string Active(string key)
        {
            lock (_sync)
                return key != null && _active.TryGetValue(key, out var value) ? value : null;
        }

        /// <summary>Every parameter of every group: a string value as it is, any other JSON value as its JSON text.</summary>
        static IReadOnlyDictionary<string, string> ReadTemplate()
        {
            using var stream = typeof(FirebaseRemoteConfig).Assembly.GetManifestResourceStream(Template);
            using var document = JsonDocument.Parse(stream);
            var values = new Dictionary<string, string>();
            foreach (var group in document.RootElement.GetProperty("parameterGroups").EnumerateObject())
            {
                foreach (var parameter in group.Value.GetProperty("parameters").EnumerateObject())
                    values[parameter.Name] = parameter.Value.ValueKind == JsonValueKind.String ? parameter.Value.GetString() : parameter.Value.GetRawText();
            }
            return values;
        }
    }
}
