// Stand-in for internal classes of the EvvaDor SDK (packages com.evvador.android.sdk.db, .events, .task,
// .inbox, .inapp, .validation, .login), whose Java library cannot be had: the objects Com.Evvador.Android.Sdk's binding names
// in its signatures. Without a JVM they hold nothing: no event queue, no database, no inbox messages.
using Android.Runtime;

namespace Com.Evvador.Android.Sdk.DB
{
    [Register("com/evvador/android/sdk/db/BaseDatabaseManager", DoNotGenerateAcw = true)]
    public abstract class BaseDatabaseManager : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/db/DBManager", DoNotGenerateAcw = true)]
    public class DBManager : BaseDatabaseManager
    {
    }
}

namespace Com.Evvador.Android.Sdk.Events
{
    [Register("com/evvador/android/sdk/events/EventGroup", DoNotGenerateAcw = true)]
    public sealed class EventGroup : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/events/EventMediator", DoNotGenerateAcw = true)]
    public class EventMediator : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/events/BaseEventQueueManager", DoNotGenerateAcw = true)]
    public abstract class BaseEventQueueManager : Java.Lang.Object
    {
        protected BaseEventQueueManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract void AddToQueue(global::Android.Content.Context context, global::Org.Json.JSONObject e, int eventType);
        public abstract void Flush();
        public abstract void FlushQueueAsync(global::Android.Content.Context context, EventGroup eventGroup);
        public abstract void FlushQueueSync(global::Android.Content.Context context, EventGroup eventGroup);
        public abstract void PushBasicProfile(global::Org.Json.JSONObject baseProfile, bool removeFromSharedPrefs);
        public abstract void PushInitialEventsAsync();
        public abstract global::Java.Util.Concurrent.IFuture QueueEvent(global::Android.Content.Context context, global::Org.Json.JSONObject e, int eventType);
        public abstract void ScheduleQueueFlush(global::Android.Content.Context context);
    }
}

namespace Com.Evvador.Android.Sdk.Task
{
    [Register("com/evvador/android/sdk/task/Task", DoNotGenerateAcw = true)]
    public class Task : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/task/MainThreadExecutor", DoNotGenerateAcw = true)]
    public class MainThreadExecutor : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/task/IOExecutor", DoNotGenerateAcw = true)]
    public class IOExecutor : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/task/MainLooperHandler", DoNotGenerateAcw = true)]
    public class MainLooperHandler : Java.Lang.Object
    {
    }
}

namespace Com.Evvador.Android.Sdk.Inbox
{
    [Register("com/evvador/android/sdk/inbox/CTInboxMessage", DoNotGenerateAcw = true)]
    public class CTInboxMessage : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/inbox/CTMessageDAO", DoNotGenerateAcw = true)]
    public class CTMessageDAO : Java.Lang.Object
    {
    }
}

namespace Com.Evvador.Android.Sdk.Inapp
{
    [Register("com/evvador/android/sdk/inapp/CTInAppNotification", DoNotGenerateAcw = true)]
    public class CTInAppNotification : Java.Lang.Object
    {
    }
}

namespace Com.Evvador.Android.Sdk.Validation
{
    [Register("com/evvador/android/sdk/validation/ValidationResult", DoNotGenerateAcw = true)]
    public sealed class ValidationResult : Java.Lang.Object
    {
    }

    [Register("com/evvador/android/sdk/validation/ValidationResultStack", DoNotGenerateAcw = true)]
    public class ValidationResultStack : Java.Lang.Object
    {
    }
}

namespace Com.Evvador.Android.Sdk.Login
{
    [Register("com/evvador/android/sdk/login/IdentitySet", DoNotGenerateAcw = true)]
    public class IdentitySet : Java.Lang.Object
    {
    }
}
