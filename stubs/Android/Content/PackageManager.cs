// Stand-in for the Android platform (Android.Content.PM, ContentResolver, system services): the stand-in device's answers.
using Android.App;
using Android.Runtime;

namespace Android.Content.PM
{
    [Register("android/content/pm/PackageManager", DoNotGenerateAcw = true)]
    public class PackageManager : Java.Lang.Object
    {
        public const string FeatureFingerprint = "android.hardware.fingerprint";
        public const string FeatureFace = "android.hardware.biometrics.face";

        internal static readonly PackageManager Instance = new PackageManager();

        /// <summary>
        /// Only the fingerprint feature can be present here, and only when Device.Fingerprint is
        /// set, so every other feature, face included, reports false.
        /// </summary>
        public virtual bool HasSystemFeature(string name) => name == FeatureFingerprint && Android.Host.Device.Fingerprint;

        public virtual ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            // Any package but the app's own throws here, whereas Android answers for any installed
            // package the app can see.
            if (packageName != Android.Host.Device.PackageName)
                throw new NameNotFoundException(packageName);
            // MetaData is always an empty bundle here, whatever the flags, whereas Android fills
            // it from the manifest, and only when PackageInfoFlags.MetaData is asked for.
            return new ApplicationInfo { PackageName = packageName, MetaData = new Android.OS.Bundle() };
        }

        public virtual PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Android.Host.Device.PackageName)
                throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = Android.Host.Device.VersionName, LongVersionCode = Android.Host.Device.VersionCode };
        }

        public class NameNotFoundException : Android.Util.AndroidException
        {
            public NameNotFoundException() { }
            public NameNotFoundException(string name) : base(name) { }
        }
    }

    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 1,
        MetaData = 128,
    }

    [Register("android/content/pm/ApplicationInfo", DoNotGenerateAcw = true)]
    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public Android.OS.Bundle MetaData { get; set; }
        public ApplicationInfoFlags Flags { get; set; }
    }

    [Flags]
    public enum ApplicationInfoFlags
    {
        Debuggable = 2
    }

    [Register("android/content/pm/PackageInfo", DoNotGenerateAcw = true)]
    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public long LongVersionCode { get; set; }
        public int VersionCode => (int)LongVersionCode;
    }

    [Register("android/content/pm/ActivityInfo", DoNotGenerateAcw = true)]
    public class ActivityInfo : Java.Lang.Object
    {
        public string Name { get; set; }
    }

    [Register("android/content/pm/ResolveInfo", DoNotGenerateAcw = true)]
    public class ResolveInfo : Java.Lang.Object
    {
    }
}

namespace Android.Content
{
    /// <summary>There is no content provider on the stand-in device: queries find nothing.</summary>
    [Register("android/content/ContentResolver", DoNotGenerateAcw = true)]
    public partial class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Instance = new ContentResolver();

        public Stream OpenInputStream(Android.Net.Uri uri)
        {
            var path = uri?.Path;
            // The uri's path is read as a local file whatever its scheme, whereas Android routes
            // content uris through their provider.
            if (path == null || !File.Exists(path))
                throw new Java.IO.FileNotFoundException(uri?.ToString());
            return File.OpenRead(path);
        }

        public Stream OpenOutputStream(Android.Net.Uri uri) => File.Create(uri.Path);
        /// <summary>
        /// This is always null here, whereas Android asks the uri's content provider for its MIME
        /// type.
        /// </summary>
        public string GetType(Android.Net.Uri uri) => null;
    }

    /// <summary>The services Context.GetSystemService hands out on the stand-in device.</summary>
    internal static class SystemServices
    {
        static readonly Dictionary<string, Java.Lang.Object> _services = new Dictionary<string, Java.Lang.Object>();

        internal static Java.Lang.Object Get(Context context, string name)
        {
            if (name == Context.LayoutInflaterService)
                return Android.Views.LayoutInflater.For(context);
            lock (_services)
            {
                if (!_services.TryGetValue(name, out var service))
                    _services[name] = service = Create(name);
                return service;
            }
        }

        internal static Java.Lang.Object Get(Context context, Java.Lang.Class cls)
        {
            lock (_services)
                return _services.Values.FirstOrDefault(s => cls.Type.IsInstanceOfType(s)) ?? CreateOfType(cls.Type);
        }

        static Java.Lang.Object CreateOfType(Type type)
        {
            var service = type.GetConstructor(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(null) as Java.Lang.Object;
            return service;
        }

        static Java.Lang.Object Create(string name) => name switch
        {
            Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
            Context.ClipboardService => new ClipboardManager(),
            Context.ConnectivityService => new Android.Net.ConnectivityManager(),
            Context.DownloadService => new DownloadManager(),
            Context.WifiService => new Android.Net.Wifi.WifiManager(),
            Context.WindowService => new Android.Views.WindowManagerImpl(),
            Context.KeyguardService => new KeyguardManager(),
            Context.NotificationService => new NotificationManager(),
            Context.VibratorService => new Android.OS.Vibrator(),
            Context.FingerprintService => new Android.Hardware.Fingerprints.FingerprintManager(),
            Context.BiometricService => new Android.Hardware.Biometrics.BiometricManager(),
            _ => null
        };
    }
}

namespace Java.IO
{
    [Android.Runtime.Register("java/io/IOException", DoNotGenerateAcw = true)]
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    [Android.Runtime.Register("java/io/FileNotFoundException", DoNotGenerateAcw = true)]
    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }
}

namespace Android.Util
{
    [Register("android/util/AndroidException", DoNotGenerateAcw = true)]
    public class AndroidException : Java.Lang.Exception
    {
        public AndroidException() { }
        public AndroidException(string message) : base(message) { }
    }
}
