// Stand-in for the Android platform (activity manager): the back stack and the order of life cycle calls.
using System.Reflection;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    /// <summary>
    /// Runs activities on the UI thread: one task, a back stack (bottom first), launches and finishes posted
    /// to the looper as the platform does, results handed back before the caller resumes.
    /// </summary>
    internal static class ActivityThread
    {
        static readonly List<Activity> _stack = new List<Activity>();

        static Handler Main => new Handler(Looper.MainLooper);

        internal static IReadOnlyList<Activity> Stack
        {
            get { lock (_stack) return _stack.ToList(); }
        }

        internal static Activity Top
        {
            get { lock (_stack) return _stack.LastOrDefault(); }
        }

        internal static bool IsRoot(Activity activity)
        {
            lock (_stack)
                return _stack.FirstOrDefault() == activity;
        }

        internal static void Start(Context from, Intent intent, Bundle options, int requestCode, Activity caller)
        {
            var copy = new Intent(intent);
            Main.Post(() => Launch(copy, requestCode, caller));
        }

        static void Launch(Intent intent, int requestCode, Activity caller)
        {
            // This stub never throws ActivityNotFoundException. An intent that names no activity
            // of the app and that no intent filter of the app takes is recorded on the Device as
            // handled elsewhere, and a caller waiting for a result gets Canceled.
            var type = intent.Component?.Type ?? FindType(intent.Component?.ClassName) ?? Resolve(intent);
            if (type == null)
            {
                Android.Host.Device.RecordExternalIntent(intent);
                if (caller != null && requestCode >= 0)
                    caller.PerformActivityResult(requestCode, Result.Canceled, null);
                return;
            }
            var info = type.GetCustomAttribute<ActivityAttribute>();
            var flags = intent.Flags;
            if (info?.LaunchMode == LaunchMode.SingleTop)
                flags |= ActivityFlags.SingleTop;
            // In this stub's single task, singleTask and singleInstance act as ClearTop with
            // SingleTop, so an existing instance gets the intent and everything above it ends.
            // Android gives a singleInstance activity a task of its own.
            if (info?.LaunchMode == LaunchMode.SingleTask || info?.LaunchMode == LaunchMode.SingleInstance)
                flags |= ActivityFlags.ClearTop | ActivityFlags.SingleTop;

            var top = Top;
            var existing = Stack.LastOrDefault(a => a.GetType() == type && !a.IsFinishing);
            if (flags.HasFlag(ActivityFlags.ClearTask) && flags.HasFlag(ActivityFlags.NewTask))
            {
                foreach (var old in Stack.AsEnumerable().Reverse())
                    Remove(old);
                top = null;
            }
            else if (existing != null && flags.HasFlag(ActivityFlags.ClearTop))
            {
                foreach (var above in Stack.SkipWhile(a => a != existing).Skip(1).Reverse())
                    Remove(above);
                if (flags.HasFlag(ActivityFlags.SingleTop))
                {
                    Redeliver(existing, intent);
                    return;
                }
                Remove(existing);
                top = null;
            }
            else if (existing != null && (flags.HasFlag(ActivityFlags.ReorderToFront) || existing == top && flags.HasFlag(ActivityFlags.SingleTop)))
            {
                if (existing != top)
                {
                    top?.PerformPause();
                    lock (_stack)
                    {
                        _stack.Remove(existing);
                        _stack.Add(existing);
                    }
                }
                Redeliver(existing, intent);
                if (existing != top)
                    top?.PerformStop();
                return;
            }
            else
                top?.PerformPause();

            var activity = Create(type);
            activity.Intent = intent;
            activity.Application = Application.Current ?? Android.Host.Device.EnsureApplication();
            activity.Attach(activity.Application);
            if (caller != null && requestCode >= 0)
            {
                activity.ResultTo = caller;
                activity.RequestCode = requestCode;
            }
            lock (_stack)
                _stack.Add(activity);
            activity.PerformCreate(null);
            if (activity.IsFinishing)
            {
                Remove(activity);
                Resume(Top, restart: Top?.State == ActivityState.Stopped);
                return;
            }
            activity.PerformStart(false);
            activity.PerformResume(true);
            if (top != null && top.State == ActivityState.Paused)
            {
                var noHistory = flags.HasFlag(ActivityFlags.NoHistory) || top.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true
                    || top.Intent?.Flags.HasFlag(ActivityFlags.NoHistory) == true;
                if (noHistory)
                    Remove(top);
                else
                    top.PerformStop();
            }
        }

        static void Redeliver(Activity existing, Intent intent)
        {
            if (existing.State == ActivityState.Resumed)
                existing.PerformPause();
            existing.PerformNewIntent(intent);
            Resume(existing, restart: existing.State == ActivityState.Stopped);
        }

        static Type FindType(string className)
        {
            if (className == null)
                return null;
            return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Select(a => a.GetType(className, false)).FirstOrDefault(t => t != null && typeof(Activity).IsAssignableFrom(t));
        }

        /// <summary>The app's activity whose [IntentFilter] takes the intent's action and data (scheme, host, path prefix).</summary>
        static Type Resolve(Intent intent)
        {
            if (intent.Component != null || intent.Action == null)
                return null;
            Type[] types;
            try { types = Android.Content.Res.ResourceTable.Application.Assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            var data = intent.Data;
            return types.Where(t => typeof(Activity).IsAssignableFrom(t)).FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f =>
                f.Actions.Contains(intent.Action)
                && (f.DataScheme == null || f.DataScheme == data?.Scheme)
                && (f.DataHost == null || f.DataHost == data?.Host)
                && (f.DataPathPrefix == null || (data?.Path ?? "").StartsWith(f.DataPathPrefix))));
        }

        static Activity Create(Type type)
        {
            try
            {
                var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor != null)
                    return (Activity)ctor.Invoke(null);
                ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new[] { typeof(IntPtr), typeof(JniHandleOwnership) }, null)
                    ?? throw new Java.Lang.RuntimeException("Unable to instantiate activity " + type.FullName + ": no default constructor");
                return (Activity)ctor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer });
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        static void Resume(Activity activity, bool restart)
        {
            if (activity == null || activity.State == ActivityState.Resumed || activity.IsFinishing)
                return;
            if (activity.State == ActivityState.Stopped)
                activity.PerformStart(restart);
            activity.PerformResume(false);
        }

        /// <summary>Takes an activity off the stack and runs the rest of its life cycle; hands its result to its caller.</summary>
        static void Remove(Activity activity)
        {
            lock (_stack)
            {
                if (!_stack.Remove(activity))
                    return;
            }
            activity.IsFinishing = true;
            if (activity.State == ActivityState.Resumed)
                activity.PerformPause();
            if (activity.ResultTo != null && activity.RequestCode >= 0 && activity.ResultTo.State != ActivityState.Destroyed)
                activity.ResultTo.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            if (activity.State == ActivityState.Paused || activity.State == ActivityState.Started)
                activity.PerformStop();
            if (activity.State != ActivityState.Destroyed)
                activity.PerformDestroy();
            Android.Host.Device.DismissWindowsOf(activity);
        }

        internal static void Finish(Activity activity)
        {
            activity.IsFinishing = true;
            Main.Post(() =>
            {
                var wasTop = Top == activity;
                if (wasTop)
                    activity.PerformPause();
                lock (_stack)
                {
                    if (!_stack.Contains(activity))
                        return;
                }
                if (!wasTop)
                {
                    Remove(activity);
                    return;
                }
                lock (_stack)
                    _stack.Remove(activity);
                if (activity.ResultTo != null && activity.RequestCode >= 0 && activity.ResultTo.State != ActivityState.Destroyed)
                    activity.ResultTo.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
                var next = Top;
                Resume(next, restart: true);
                activity.PerformStop();
                activity.PerformDestroy();
                Android.Host.Device.DismissWindowsOf(activity);
            });
        }

        internal static void FinishAffinity(Activity activity)
        {
            activity.IsFinishing = true;
            Main.Post(() =>
            {
                var list = Stack.ToList();
                var index = list.IndexOf(activity);
                foreach (var a in list.Take(index + 1).Reverse())
                    Remove(a);
                Resume(Top, restart: true);
            });
        }

        internal static bool MoveTaskToBack(Activity activity, bool nonRoot)
        {
            if (!nonRoot && !IsRoot(activity))
                return false;
            Main.Post(() =>
            {
                var top = Top;
                if (top == null)
                    return;
                top.PerformPause();
                top.PerformStop();
                Android.Host.Device.InBackground = true;
            });
            return true;
        }

        /// <summary>Brings a task sent to the back (by MoveTaskToBack) to the front again.</summary>
        internal static void BringToFront()
        {
            Android.Host.Device.InBackground = false;
            Resume(Top, restart: true);
        }

        internal static void Recreate(Activity activity)
        {
            Main.Post(() =>
            {
                var index = Stack.ToList().IndexOf(activity);
                if (index < 0)
                    return;
                var wasTop = Top == activity;
                // The new instance is created from an empty bundle, and OnRestoreInstanceState is
                // never called, so state saved in OnSaveInstanceState is lost. Android hands the
                // saved state to OnCreate and OnRestoreInstanceState.
                var state = new Bundle();
                if (wasTop)
                    activity.PerformPause();
                activity.PerformStop();
                activity.PerformDestroy();
                Android.Host.Device.DismissWindowsOf(activity);
                var fresh = Create(activity.GetType());
                fresh.Intent = activity.Intent;
                fresh.Application = activity.Application;
                fresh.Attach(activity.Application);
                fresh.ResultTo = activity.ResultTo;
                fresh.RequestCode = activity.RequestCode;
                lock (_stack)
                    _stack[index] = fresh;
                fresh.PerformCreate(state);
                fresh.PerformStart(false);
                if (wasTop)
                    fresh.PerformResume(true);
                else
                    fresh.PerformStop();
            });
        }

        internal static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            Main.Post(() =>
            {
                // The system's permission prompt is an activity of its own: the asking activity pauses while it shows and resumes after the answer.
                var resumed = activity.State == ActivityState.Resumed;
                if (resumed)
                    activity.PerformPause();
                var results = permissions.Select(p => Android.Host.Device.Request(p) ? Permission.Granted : Permission.Denied).ToArray();
                activity.DeliverPermissions(requestCode, permissions, results);
                if (resumed && activity.State == ActivityState.Paused && !activity.IsFinishing)
                    activity.PerformResume(false);
            });
        }

        /// <summary>Ends every activity (host reset).</summary>
        internal static void Clear()
        {
            foreach (var activity in Stack.AsEnumerable().Reverse())
                Remove(activity);
        }
    }
}
