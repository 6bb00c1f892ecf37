// Stand-in for the AndroidX Lifecycle library (AndroidX.Lifecycle): life cycles that tell their observers' [Lifecycle.Event.On…] methods.
using System.Reflection;
using Android.App;
using Android.OS;
using Android.Runtime;

namespace AndroidX.Lifecycle
{
    [Register("androidx/lifecycle/LifecycleObserver", "", "AndroidX.Lifecycle.ILifecycleObserverInvoker")]
    public interface ILifecycleObserver : IJavaObject
    {
    }

    [Register("androidx/lifecycle/LifecycleOwner", "", "AndroidX.Lifecycle.ILifecycleOwnerInvoker")]
    public interface ILifecycleOwner : IJavaObject
    {
        Lifecycle Lifecycle { get; }
    }

    /// <summary>
    /// A started/stopped life cycle. Observers hear each start and stop through their methods marked
    /// [Lifecycle.Event.OnStart] / [Lifecycle.Event.OnStop]; one added while started hears the start at once.
    /// </summary>
    [Register("androidx/lifecycle/Lifecycle", DoNotGenerateAcw = true)]
    public class Lifecycle : Java.Lang.Object
    {
        readonly List<ILifecycleObserver> _observers = new List<ILifecycleObserver>();

        internal Lifecycle() { }

        internal bool IsStarted { get; private set; }

        public void AddObserver(ILifecycleObserver observer)
        {
            if (_observers.Contains(observer))
                return;
            _observers.Add(observer);
            if (IsStarted)
                Invoke<Event.OnStartAttribute>(observer);
        }

        public void RemoveObserver(ILifecycleObserver observer) => _observers.Remove(observer);

        internal void MarkStarted(bool started)
        {
            if (started == IsStarted)
                return;
            IsStarted = started;
            foreach (var observer in _observers.ToList())
            {
                if (started)
                    Invoke<Event.OnStartAttribute>(observer);
                else
                    Invoke<Event.OnStopAttribute>(observer);
            }
        }

        static void Invoke<TEvent>(ILifecycleObserver observer) where TEvent : Attribute
        {
            var methods = observer.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Where(m => m.GetCustomAttribute<TEvent>() != null);
            foreach (var method in methods)
                method.Invoke(observer, null);
        }

        [Register("androidx/lifecycle/Lifecycle$Event", DoNotGenerateAcw = true)]
        public sealed class Event : Java.Lang.Object
        {
            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnStartAttribute : Attribute
            {
            }

            [AttributeUsage(AttributeTargets.Method)]
            public sealed class OnStopAttribute : Attribute
            {
            }
        }
    }

    /// <summary>The life cycle of the whole app: started while any activity is started, stopped a moment after the last one stops.</summary>
    [Register("androidx/lifecycle/ProcessLifecycleOwner", DoNotGenerateAcw = true)]
    public sealed class ProcessLifecycleOwner : Java.Lang.Object, ILifecycleOwner, Android.App.Application.IActivityLifecycleCallbacks
    {
        const int StopDelayMillis = 700;

        static ProcessLifecycleOwner _instance;
        Android.App.Application _application;
        int _started;

        ProcessLifecycleOwner() { }

        public Lifecycle Lifecycle { get; } = new Lifecycle();

        public static ILifecycleOwner Get()
        {
            _instance ??= new ProcessLifecycleOwner();
            // Activity counting begins only on the first Get(), so an activity already started by
            // then is not counted. The library hooks in at process start-up instead.
            _instance.Attach();
            return _instance;
        }

        void Attach()
        {
            if (Android.App.Application.Context is Android.App.Application application && application != _application)
            {
                _application?.UnregisterActivityLifecycleCallbacks(this);
                _application = application;
                _started = 0;
                application.RegisterActivityLifecycleCallbacks(this);
            }
        }

        public void OnActivityStarted(Activity activity)
        {
            if (++_started == 1)
                Lifecycle.MarkStarted(true);
        }

        public void OnActivityStopped(Activity activity)
        {
            if (--_started == 0)
                new Handler(Looper.MainLooper).PostDelayed(() =>
                {
                    if (_started == 0)
                        Lifecycle.MarkStarted(false);
                }, StopDelayMillis);
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) { }
        public void OnActivityDestroyed(Activity activity) { }
        /// <summary>
        /// Paused and resumed activities pass no events here. The library's process life cycle also
        /// reports ON_RESUME and ON_PAUSE.
        /// </summary>
        public void OnActivityPaused(Activity activity) { }
        public void OnActivityResumed(Activity activity) { }
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }
    }
}
