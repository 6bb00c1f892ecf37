// Stand-in for the Android platform (Android.App.Application): the app process's Application object.
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    [Register("android/app/Application", DoNotGenerateAcw = true)]
    public class Application : ContextWrapper
    {
        /// <summary>
        /// The host sets this through Current, and Context reads it. Until the host sets it,
        /// Context is null, while on a device Xamarin.Android's Application.Context gives the
        /// running app's context.
        /// </summary>
        static Application _current;
        readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() : base(null) { }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The running application (created by the host, or a plain one when the host starts an activity first).</summary>
        public static Context Context => _current;

        internal static Application Current
        {
            get => _current;
            set => _current = value;
        }

        public override Context ApplicationContext => this;

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => _callbacks.Add(callback);
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => _callbacks.Remove(callback);

        internal void DispatchActivityCreated(Activity a, Bundle state) { foreach (var c in _callbacks.ToList()) c.OnActivityCreated(a, state); }
        internal void DispatchActivityStarted(Activity a) { foreach (var c in _callbacks.ToList()) c.OnActivityStarted(a); }
        internal void DispatchActivityResumed(Activity a) { foreach (var c in _callbacks.ToList()) c.OnActivityResumed(a); }
        internal void DispatchActivityPaused(Activity a) { foreach (var c in _callbacks.ToList()) c.OnActivityPaused(a); }
        internal void DispatchActivityStopped(Activity a) { foreach (var c in _callbacks.ToList()) c.OnActivityStopped(a); }
        internal void DispatchActivitySaveInstanceState(Activity a, Bundle state) { foreach (var c in _callbacks.ToList()) c.OnActivitySaveInstanceState(a, state); }
        internal void DispatchActivityDestroyed(Activity a) { foreach (var c in _callbacks.ToList()) c.OnActivityDestroyed(a); }

        [Register("android/app/Application$ActivityLifecycleCallbacks", "", "Android.App.Application/IActivityLifecycleCallbacksInvoker")]
        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    [Register("android/content/ComponentCallbacks", "", "Android.Content.IComponentCallbacksInvoker")]
    public interface IComponentCallbacks : IJavaObject
    {
        void OnConfigurationChanged(Configuration newConfig);
        void OnLowMemory();
    }
}
