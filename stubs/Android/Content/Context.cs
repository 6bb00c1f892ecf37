// Stand-in for the Android platform (Android.Content): Context, ContextWrapper and the services the app asks for.
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Content
{
    /// <summary>Access to the app's resources and the stand-in device's services.</summary>
    [Register("android/content/Context", DoNotGenerateAcw = true)]
    public abstract partial class Context : Java.Lang.Object
    {
        public const string LayoutInflaterService = "layout_inflater";
        public const string InputMethodService = "input_method";
        public const string ClipboardService = "clipboard";
        public const string ConnectivityService = "connectivity";
        public const string DownloadService = "download";
        public const string WifiService = "wifi";
        public const string WindowService = "window";
        public const string NotificationService = "notification";
        public const string VibratorService = "vibrator";
        public const string KeyguardService = "keyguard";
        public const string FingerprintService = "fingerprint";
        public const string BiometricService = "biometric";

        protected Context() { }
        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>Resources of the assembly this context belongs to (see ResourceTable).</summary>
        public virtual Resources Resources => Resources.For(ResourceTable.For(this));
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual string PackageName => Android.Host.Device.PackageName;
        public virtual PackageManager PackageManager => PackageManager.Instance;
        public virtual ContentResolver ContentResolver => ContentResolver.Instance;
        /// <summary>
        /// Each read gives a new theme here, so changes made to one are lost, whereas Android
        /// returns the single theme the context holds.
        /// </summary>
        public virtual Resources.Theme Theme => Resources.NewTheme();
        public virtual Java.IO.File CacheDir => Dir("cache");
        public virtual ApplicationInfo ApplicationInfo => new ApplicationInfo { PackageName = PackageName };

        static Java.IO.File Dir(string name)
        {
            var path = Path.Combine(Android.Host.Device.DataDirectory, name);
            Directory.CreateDirectory(path);
            return new Java.IO.File(path);
        }

        /// <summary>
        /// A given type becomes a folder beside external/files here, whereas Android puts it inside
        /// the external files folder.
        /// </summary>
        public virtual Java.IO.File GetExternalFilesDir(string type) => Dir(Path.Combine("external", type ?? "files"));

        public string GetString(int resId) => Resources.GetString(resId);
        public string GetString(int resId, params Java.Lang.Object[] formatArgs) => Resources.GetString(resId, formatArgs);
        public Java.Lang.ICharSequence GetText(int resId) => Resources.GetTextFormatted(resId);
        public Android.Graphics.Color GetColor(int id) => Resources.GetColor(id, Theme);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id, Theme);
        public ColorStateList GetColorStateList(int id) => Resources.GetColorStateList(id, Theme);

        public TypedArray ObtainStyledAttributes(int[] attrs) => new TypedArray(Resources, null, attrs);
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(Resources, set, attrs);
        /// <summary>
        /// defStyleAttr and defStyleRes are ignored here, whereas Android falls back to them for
        /// attributes the set does not give.
        /// </summary>
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs, int defStyleAttr, int defStyleRes) => new TypedArray(Resources, set, attrs);
        /// <summary>
        /// The style resid is ignored here, so no style values are read, whereas Android takes the
        /// attributes from that style.
        /// </summary>
        public TypedArray ObtainStyledAttributes(int resid, int[] attrs) => new TypedArray(Resources, null, attrs);

        public virtual Java.Lang.Object GetSystemService(string name) => SystemServices.Get(this, name);
        public Java.Lang.Object GetSystemService(Java.Lang.Class serviceClass) => SystemServices.Get(this, serviceClass);

        public virtual void StartActivity(Intent intent) => ActivityThread.Start(this, intent, null, -1, null);
        public virtual void StartActivity(Intent intent, Bundle options) => ActivityThread.Start(this, intent, options, -1, null);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public virtual ComponentName StartService(Intent service) => ServiceRegistry.Start(this, service);


        public virtual Permission CheckSelfPermission(string permission) => Android.Host.Device.IsGranted(permission) ? Permission.Granted : Permission.Denied;

        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) => BroadcastRegistry.Register(receiver, filter);
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, ActivityFlags flags) => BroadcastRegistry.Register(receiver, filter);
        /// <summary>Broadcasts here come from the device (Play services), which holds every sender permission.</summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter, string broadcastPermission, Android.OS.Handler scheduler) => BroadcastRegistry.Register(receiver, filter);
        public virtual void UnregisterReceiver(BroadcastReceiver receiver) => BroadcastRegistry.Unregister(receiver);
    }

    [Register("android/content/ContextWrapper", DoNotGenerateAcw = true)]
    public class ContextWrapper : Context
    {
        public ContextWrapper(Context @base) { BaseContext = @base; }
        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context BaseContext { get; private set; }

        protected virtual void AttachBaseContext(Context @base) => BaseContext = @base;

        internal void Attach(Context @base) => AttachBaseContext(@base);
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}
