// Stand-in for the Android platform (Android.Content): broadcast receivers, intent filters and started services.
using Android.App;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    [Register("android/content/BroadcastReceiver", DoNotGenerateAcw = true)]
    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        protected BroadcastReceiver() { }
        protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract void OnReceive(Context context, Intent intent);
    }

    [Register("android/content/IntentFilter", DoNotGenerateAcw = true)]
    public class IntentFilter : Java.Lang.Object
    {
        readonly List<string> _actions = new List<string>();

        public IntentFilter() { }
        public IntentFilter(string action) { _actions.Add(action); }

    }

    /// <summary>Receivers registered at run time (nothing on the stand-in device broadcasts to them).</summary>
    internal static class BroadcastRegistry
    {
        static readonly List<(BroadcastReceiver Receiver, IntentFilter Filter)> _receivers = new List<(BroadcastReceiver, IntentFilter)>();

        internal static Intent Register(BroadcastReceiver receiver, IntentFilter filter)
        {
            lock (_receivers)
                _receivers.Add((receiver, filter));
            return null;
        }

        internal static void Unregister(BroadcastReceiver receiver)
        {
            lock (_receivers)
            {
                if (_receivers.RemoveAll(r => r.Receiver == receiver) == 0)
                    throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
            }
        }

        internal static void Clear()
        {
            lock (_receivers)
                _receivers.Clear();
        }
    }

    /// <summary>Started services: one instance per service class, created on its first start; each start is a command on the main looper.</summary>
    internal static class ServiceRegistry
    {
        static readonly Dictionary<Type, Service> _running = new Dictionary<Type, Service>();

        internal static ComponentName Start(Context context, Intent intent)
        {
            var type = intent.Component?.Type ?? throw new Java.Lang.IllegalArgumentException("Service Intent must be explicit: " + intent);
            new Handler(Looper.MainLooper).Post(() =>
            {
                Service service;
                var created = false;
                lock (_running)
                {
                    if (!_running.TryGetValue(type, out service))
                    {
                        service = (Service)Activator.CreateInstance(type, true);
                        service.Attach(Android.App.Application.Current);
                        _running[type] = service;
                        created = true;
                    }
                }
                if (created)
                    service.OnCreate();
                service.OnStartCommand(intent, 0, 1);
            });
            return intent.Component;
        }

        internal static void Clear()
        {
            List<Service> running;
            lock (_running)
            {
                running = _running.Values.ToList();
                _running.Clear();
            }
            foreach (var service in running)
                service.OnDestroy();
        }
    }
}
