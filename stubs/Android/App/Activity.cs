// Stand-in for the Android platform (Android.App.Activity): a screen with its life cycle, window and results.
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.App
{
    public enum Result
    {
        Canceled = 0,
        Ok = -1,
        FirstUser = 1
    }

    internal enum ActivityState { Initialized, Created, Started, Resumed, Paused, Stopped, Destroyed }

    [Register("android/app/Activity", DoNotGenerateAcw = true)]
    public partial class Activity : ContextThemeWrapper, LayoutInflater.IFactory2
    {
        Window _window;
        Intent _intent;

        public Activity() : base(null) { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal ActivityState State { get; set; }
        internal Activity ResultTo { get; set; }
        internal int RequestCode { get; set; } = -1;
        internal Result ResultCode { get; private set; } = Result.Canceled;
        internal Intent ResultData { get; private set; }
        internal List<(int RequestCode, Result ResultCode, Intent Data)> PendingResults { get; } = new List<(int, Result, Intent)>();

        public Application Application { get; internal set; }
        public override Context ApplicationContext => Application ?? base.ApplicationContext;
        public Window Window => _window ??= new Window(this);
        public IWindowManager WindowManager => Window.WindowManager;
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public virtual MenuInflater MenuInflater => new MenuInflater();
        public View CurrentFocus => Window.CurrentFocus;
        public bool IsFinishing { get; internal set; }
        public bool IsDestroyed => State == ActivityState.Destroyed;
        public ComponentName ComponentName => new ComponentName(this, GetType());
        public string Title { get; set; }
        public Java.Lang.ICharSequence TitleFormatted { get => Title == null ? null : new Java.Lang.String(Title); set => Title = value?.ToString(); }
        /// <summary>
        /// Always null in this stub, unlike Android, which gives the window's action bar when it
        /// has one.
        /// </summary>
        public ActionBar ActionBar => null;
        public bool HasWindowFocus => State == ActivityState.Resumed;

        public virtual Intent Intent
        {
            get => _intent;
            set => _intent = value;
        }

        public void SetTitle(int titleId) => Title = GetString(titleId);

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnRestoreInstanceState(Bundle savedInstanceState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnUserInteraction() { }
        public virtual void OnContentChanged() { }
        public virtual void OnAttachedToWindow() { }
        public virtual void OnDetachedFromWindow() { }
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnLowMemory() { }
        public virtual void OnTrimMemory([GeneratedEnum] TrimMemory level) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public virtual View OnCreateView(View parent, string name, Context context, IAttributeSet attrs) => null;
        public virtual View OnCreateView(string name, Context context, IAttributeSet attrs) => null;

        public virtual void OnBackPressed() => Finish();

        public virtual bool OnKeyDown([GeneratedEnum] Keycode keyCode, KeyEvent e) => false;

        public virtual bool OnKeyUp([GeneratedEnum] Keycode keyCode, KeyEvent e)
        {
            if (keyCode != Keycode.Back)
                return false;
            OnBackPressed();
            return true;
        }

        public virtual bool DispatchTouchEvent(MotionEvent ev)
        {
            if (ev.Action == MotionEventActions.Down)
                OnUserInteraction();
            TouchReachedWindow = true;
            return Window.DecorView.DispatchTouchEvent(ev) || OnTouchEvent(ev);
        }

        /// <summary>Set when a touch got past the activity to its window (an override that returns without calling the base uses it up).</summary>
        internal static bool TouchReachedWindow;

        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public virtual void SetContentView(int layoutResID)
        {
            Window.SetContentView(layoutResID);
            OnContentChanged();
        }

        public virtual void SetContentView(View view)
        {
            Window.SetContentView(view);
            OnContentChanged();
        }

        public virtual void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            Window.SetContentView(view, @params);
            OnContentChanged();
        }

        public T FindViewById<T>(int id) where T : View => Window.FindViewById<T>(id);
        public View FindViewById(int id) => Window.FindViewById(id);

        public override void StartActivity(Intent intent) => StartActivity(intent, null);
        public override void StartActivity(Intent intent, Bundle options) => ActivityThread.Start(this, intent, options, -1, null);
        public virtual void StartActivityForResult(Intent intent, int requestCode) => StartActivityForResult(intent, requestCode, null);
        public virtual void StartActivityForResult(Intent intent, int requestCode, Bundle options) => ActivityThread.Start(this, intent, options, requestCode, this);
        public void StartActivityForResult(Type activityType, int requestCode) => StartActivityForResult(new Intent(this, activityType), requestCode);

        public void SetResult([GeneratedEnum] Result resultCode) => SetResult(resultCode, null);

        public void SetResult([GeneratedEnum] Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public virtual void Finish() => ActivityThread.Finish(this);
        public virtual void FinishAffinity() => ActivityThread.FinishAffinity(this);
        public virtual void FinishAfterTransition() => Finish();
        public bool MoveTaskToBack(bool nonRoot) => ActivityThread.MoveTaskToBack(this, nonRoot);
        public virtual void Recreate() => ActivityThread.Recreate(this);

        public void RunOnUiThread(Action action)
        {
            if (Looper.MainLooper.IsCurrentThread)
                action();
            else
                new Handler(Looper.MainLooper).Post(action);
        }

        public void RunOnUiThread(Java.Lang.IRunnable action) => RunOnUiThread(action.Run);

        public void RequestPermissions(string[] permissions, int requestCode) => ActivityThread.RequestPermissions(this, permissions, requestCode);
        /// <summary>
        /// Always false in this stub. Android gives true once the user has denied the permission
        /// without choosing not to be asked again.
        /// </summary>
        public virtual bool ShouldShowRequestPermissionRationale(string permission) => false;
        internal void DeliverPermissions(int requestCode, string[] permissions, Permission[] results) => OnRequestPermissionsResult(requestCode, permissions, results);

        public bool RequestWindowFeature(WindowFeatures featureId) => Window.RequestFeature(featureId);

        // life cycle steps run by ActivityThread

        internal void PerformCreate(Bundle state)
        {
            OnCreate(state);
            State = ActivityState.Created;
            Application?.DispatchActivityCreated(this, state);
        }

        internal void PerformStart(bool restart)
        {
            if (restart)
                OnRestart();
            OnStart();
            State = ActivityState.Started;
            Application?.DispatchActivityStarted(this);
        }

        internal void PerformResume(bool first)
        {
            // OnPostCreate always gets null, even after a Recreate, unlike Android, which passes
            // it the same saved state that OnCreate got.
            if (first)
                OnPostCreate(null);
            foreach (var pending in PendingResults.ToList())
            {
                PendingResults.Remove(pending);
                OnActivityResult(pending.RequestCode, pending.ResultCode, pending.Data);
            }
            OnResume();
            State = ActivityState.Resumed;
            OnPostResume();
            Application?.DispatchActivityResumed(this);
            if (!Window.Decor.Attached)
            {
                Window.Decor.SetAttached(true);
                OnAttachedToWindow();
            }
            // Focus is only ever reported as gained: pausing here sends no
            // OnWindowFocusChanged(false), unlike Android, which reports the loss when another
            // window takes focus.
            OnWindowFocusChanged(true);
        }

        internal void PerformPause()
        {
            OnPause();
            State = ActivityState.Paused;
            Application?.DispatchActivityPaused(this);
        }

        internal void PerformStop()
        {
            // The bundle filled here goes only to the lifecycle callbacks and is then dropped,
            // unlike Android, which keeps it to restore the activity if it is recreated.
            var outState = new Bundle();
            OnSaveInstanceState(outState);
            Application?.DispatchActivitySaveInstanceState(this, outState);
            OnStop();
            State = ActivityState.Stopped;
            Application?.DispatchActivityStopped(this);
        }

        internal void PerformDestroy()
        {
            OnDestroy();
            State = ActivityState.Destroyed;
            Application?.DispatchActivityDestroyed(this);
            if (Window.Decor.Attached)
            {
                Window.Decor.SetAttached(false);
                OnDetachedFromWindow();
            }
        }

        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) => PendingResults.Add((requestCode, resultCode, data));

        public override string ToString() => GetType().Name + (IsFinishing ? " (finishing)" : "");
    }

    public enum TrimMemory
    {
        Complete = 80,
        Background = 40,
    }

    [Register("android/app/ActionBar", DoNotGenerateAcw = true)]
    public abstract class ActionBar : Java.Lang.Object
    {
    }
}

namespace Android.Views
{
    [Register("android/view/ContextThemeWrapper", DoNotGenerateAcw = true)]
    public class ContextThemeWrapper : ContextWrapper
    {
        public ContextThemeWrapper() : base(null) { }
        public ContextThemeWrapper(Context @base, int themeResId) : base(@base) { ThemeResId = themeResId; }
        protected ContextThemeWrapper(Context @base) : base(@base) { }
        protected ContextThemeWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal int ThemeResId { get; private set; }
    }
}
