// Stand-in for the small libraries the app calls: UXCam (Com.UXCam, Com.Uxcam.Datamodel), RootBeer (Com.Scottyab.Rootbeer),
// the Facebook SDK (Xamarin.Facebook) and BlurView (Com.EightbitLab.BlurViewBinding). No session recording, no Facebook, no blur here.
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Com.Uxcam.Datamodel
{
    [Register("com/uxcam/datamodel/UXConfig", DoNotGenerateAcw = true)]
    public sealed class UXConfig : Java.Lang.Object
    {
        UXConfig(string appKey) { AppKey = appKey; }

        internal string AppKey { get; }

        [Register("com/uxcam/datamodel/UXConfig$Builder", DoNotGenerateAcw = true)]
        public sealed class Builder : Java.Lang.Object
        {
            readonly string _appKey;

            public Builder(string appKey) { _appKey = appKey; }

            public UXConfig Build() => new UXConfig(_appKey);
        }
    }
}

namespace Com.UXCam
{
    /// <summary>Session recording with nothing to record to: every call is accepted and nothing is sent.</summary>
    [Register("com/uxcam/UXCam", DoNotGenerateAcw = true)]
    public sealed class UXCam : Java.Lang.Object
    {
        public static void StartWithConfiguration(Com.Uxcam.Datamodel.UXConfig config) { }
        public static void OptIntoVideoRecording() { }
        public static void OccludeSensitiveView(View view) { }
        public static void OccludeSensitiveScreen(bool occlude) { }
        public static void LogEvent(string eventName, Org.Json.JSONObject properties) { }
    }
}

namespace Com.Scottyab.Rootbeer
{
    /// <summary>
    /// Root checks against the stand-in device: it has no Android system partition (so no su, busybox or magisk
    /// binaries, no writable system paths, no dangerous system properties, no native root), its build is signed
    /// with release keys unless Build.Tags says otherwise, and root apps count only if its package manager knows them.
    /// </summary>
    [Register("com/scottyab/rootbeer/RootBeer", DoNotGenerateAcw = true)]
    public sealed class RootBeer : Java.Lang.Object
    {
        static readonly string[] RootManagementApps = { "com.topjohnwu.magisk", "eu.chainfire.supersu", "com.koushikdutta.superuser", "com.noshufou.android.su" };
        static readonly string[] DangerousApps = { "com.chelpus.lackypatch" };
        static readonly string[] RootCloakingApps = { "com.devadvance.rootcloak", "com.devadvance.rootcloakplus" };

        readonly Context _context;

        public RootBeer(Context context) { _context = context; }

        public bool DetectRootManagementApps() => AnyInstalled(RootManagementApps);
        public bool DetectPotentiallyDangerousApps() => AnyInstalled(DangerousApps);
        public bool DetectRootCloakingApps() => AnyInstalled(RootCloakingApps);
        public bool DetectTestKeys() => Android.OS.Build.Tags?.Contains("test-keys") == true;
        public bool CheckForBusyBoxBinary() => false;
        public bool CheckForSuBinary() => false;
        public bool CheckSuExists() => false;
        public bool CheckForRWPaths() => false;
        public bool CheckForDangerousProps() => false;
        public bool CheckForRootNative() => false;
        public bool CheckForMagiskBinary() => false;

        bool AnyInstalled(string[] packages)
        {
            foreach (var package in packages)
            {
                try
                {
                    _context.PackageManager.GetPackageInfo(package, 0);
                    return true;
                }
                catch (Android.Content.PM.PackageManager.NameNotFoundException)
                {
                }
            }
            return false;
        }
    }
}

namespace Xamarin.Facebook
{
    [Register("com/facebook/FacebookSdk", DoNotGenerateAcw = true)]
    public sealed class FacebookSdk : Java.Lang.Object
    {
        public static string ApplicationId { get; set; }

        public static void SdkInitialize(Context applicationContext) { }
    }
}

namespace Com.EightbitLab.BlurViewBinding
{
    [Register("eightbitlab/com/blurview/BlurAlgorithm", "", "Com.EightbitLab.BlurViewBinding.IBlurAlgorithmInvoker")]
    public interface IBlurAlgorithm : IJavaObject
    {
    }

    [Register("eightbitlab/com/blurview/RenderEffectBlur", DoNotGenerateAcw = true)]
    public sealed class RenderEffectBlur : Java.Lang.Object, IBlurAlgorithm
    {
    }

    [Register("eightbitlab/com/blurview/RenderScriptBlur", DoNotGenerateAcw = true)]
    public sealed class RenderScriptBlur : Java.Lang.Object, IBlurAlgorithm
    {
        public RenderScriptBlur(Context context) { }
    }

    [Register("eightbitlab/com/blurview/BlurViewFacade", "", "Com.EightbitLab.BlurViewBinding.IBlurViewFacadeInvoker")]
    public interface IBlurViewFacade : IJavaObject
    {
        IBlurViewFacade SetFrameClearDrawable(Drawable frameClearDrawable);
        IBlurViewFacade SetOverlayColor(int overlayColor);
        IBlurViewFacade SetBlurRadius(float radius);
    }

    /// <summary>A frame that would blur what is behind it: nothing is drawn here, so it shows its children unblurred.</summary>
    [Register("eightbitlab/com/blurview/BlurView", DoNotGenerateAcw = true)]
    public class BlurView : FrameLayout, IBlurViewFacade
    {
        public BlurView(Context context) : base(context) { }
        public BlurView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected BlurView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public IBlurViewFacade SetupWith(ViewGroup rootView, IBlurAlgorithm algorithm) => this;
        public IBlurViewFacade SetFrameClearDrawable(Drawable frameClearDrawable) => this;
        public IBlurViewFacade SetOverlayColor(int overlayColor) => this;
        public IBlurViewFacade SetBlurRadius(float radius) => this;
    }
}
