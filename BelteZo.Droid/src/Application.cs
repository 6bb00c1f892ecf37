/*
 * Sets up the Android process and reports crashes it would otherwise miss. OnCreate marks the
 * platform, registers the lifecycle observers, builds the IoC container and starts version
 * tracking, in that order. The process-wide start and stop events attach and detach the global
 * handlers for unhandled and unobserved-task exceptions. Those handlers wrap each exception and
 * pass it to the IEventTrackingManager resolved from Container.Current, so the container must be
 * built before the first start event. CurrentActivity is static state that activities write and
 * the Firebase tracker reads. On going to the background while the PIN page is current, the app
 * navigates to Profile.
 */
using System;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Runtime;
using AndroidX.Lifecycle;
using AndroidX.Fragment.App;
using Com.Evvador.Android.Sdk;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices.Navigation;
using Xamarin.Essentials;
using Android.OS;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Droid.Bootstrap;
using BelteZo.Models;
using BelteZo.Models.Api;
using Object = Java.Lang.Object;

namespace BelteZo.Droid
{
    [Application(Theme = "@style/AppTheme", AllowBackup = false, Debuggable = false)]
    public class Application : global::Android.App.Application, global::Android.App.Application.IActivityLifecycleCallbacks, ILifecycleObserver
    {
        /// <summary>
        /// Starts at DateTime.MinValue. Nothing in this class writes it, so it holds that value
        /// until other code sets it.
        /// </summary>
        public static DateTime LastUserInteraction = DateTime.MinValue;
        /// <summary>
        /// Read by AndroidFirebaseEventTracker to get the analytics instance; every ActivityBase
        /// sets it when it is created or resumed.
        /// </summary>
        public static FragmentActivity CurrentActivity { get; set; }

        /// <summary>
        /// The Android runtime creates the application object through this JNI handle constructor,
        /// so it must stay even though it does nothing.
        /// </summary>
        public Application(IntPtr handle, JniHandleOwnership ownerShip)
            : base(handle, ownerShip)
        {
        }

        private void InitializeIoc()
        {
            // Container.Current is the shared container that the exception handlers and Cleanup
            // resolve services from later.
            var bootstrapper = new AndroidBootstrapper(Container.Current);
            bootstrapper.Initialize();
        }

        public override void OnCreate()
        {
            // Set before anything else in OnCreate so that the observer registration and
            // base.OnCreate run with the platform already set.
            Globals.DevicePlatform = DevicePlatform.Android;
            // Registration happens before base.OnCreate and before the container exists. The
            // exception handlers are only attached on the later process start event, and by then
            // InitializeIoc has run.
            RegisterLifecycleObservers();
            base.OnCreate();

            InitializeIoc();
            InitVersionTracking();
        }

        public override void OnTerminate()
        {
            // The handlers are detached before the observers so no exception report is attempted
            // while teardown is under way.
            UnsubscribeFromUnhandledExceptions();
            UnregisterLifecycleObservers();
            base.OnTerminate();
        }

        #region IActivityLifecycleCallbacks IMPLEMENTATION

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityResumed(Activity activity)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStopped(Activity activity)
        {

        }
        #endregion

        #region APPLICATION LIFECYCLE EVENTS

        /// <summary>
        /// Export lets the Java lifecycle dispatcher call this method by name. OnStop here is the
        /// whole process leaving the foreground, not a single activity stopping. Cleanup runs
        /// first. After that, exceptions are no longer reported until BringToFront runs again.
        /// </summary>
        [Java.Interop.Export]
        [Lifecycle.Event.OnStop]
        public void SendToBack()
        {
            Cleanup();
            UnsubscribeFromUnhandledExceptions();
        }

        [Java.Interop.Export]
        [Lifecycle.Event.OnStart]
        public void BringToFront()
        {
            // Runs on every return to the foreground. SubscribeToUnhandledExceptions removes its
            // handlers first, so repeated starts never attach them twice.
            SubscribeToUnhandledExceptions();
        }

        #endregion

        private void CurrentDomainOnUnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            // The pattern check skips an ExceptionObject that is null or is not a
            // System.Exception, and nothing is reported for it.
            if (e?.ExceptionObject is Exception ex)
            {
                // The fixed message tells which hook caught the error. The real exception is kept
                // as the inner exception.
                var exception = new Exception("CurrentDomainUnhandledException", ex);
                // The returned task is neither awaited nor observed. If no tracker is registered,
                // the conditional call does nothing.
                Container.Current.Resolve<IEventTrackingManager>()?.ErrorAsync(exception);
            }
        }

        private void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            if (e?.Exception == null)
            {
                return;
            }

            // Same wrapping as the domain handler. e.Exception is the AggregateException that
            // holds the task's faults.
            var exception = new Exception("TaskSchedulerUnobservedTaskException", e.Exception);
            Container.Current.Resolve<IEventTrackingManager>()?.ErrorAsync(exception);
        }

        private void SubscribeToUnhandledExceptions()
        {
            // Removing a handler that was never added is a no-op, so calling unsubscribe first
            // makes this method safe to call any number of times.
            UnsubscribeFromUnhandledExceptions();

            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
        }

        private void UnsubscribeFromUnhandledExceptions()
        {
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException -= TaskSchedulerOnUnobservedTaskException;
        }

        private void RegisterLifecycleObservers()
        {
            // This hands the app to the EvvaDor SDK so it sees activity lifecycle events. It has
            // no matching unregister call.
            ActivityLifecycleCallback.Register(this);

            // Adds this object as the per-activity callback receiver. All of those callbacks are
            // empty.
            RegisterActivityLifecycleCallbacks(this);
            // This observer is what makes SendToBack and BringToFront run on process stop and
            // start.
            ProcessLifecycleOwner.Get().Lifecycle.AddObserver(this);
        }

        private void UnregisterLifecycleObservers()
        {
            UnregisterActivityLifecycleCallbacks(this);
            ProcessLifecycleOwner.Get().Lifecycle.RemoveObserver(this);
        }

        private void InitVersionTracking()
        {
            VersionTracking.Track();
        }

        private void Cleanup()
        {
            // If the app goes to the background on the PIN page, it navigates from that page to
            // Profile as the new root. That way the PIN page is not the page left in place when
            // the user returns.
            var current = NavigationServiceParameters.CurrentNavigationKey;
            var isPinNumberPage = current.EqualsCI("PinNumber");
            if (isPinNumberPage)
            {
                var navigationService = Container.Current.Resolve<INavigationService>();
                navigationService.NavigateToAsync(current, "Profile", NavigationLink.Root);
            }
        }
    }
}
