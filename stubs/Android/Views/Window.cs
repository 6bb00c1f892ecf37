// Stand-in for the Android platform (Android.Views.Window): the window of an activity or dialog, holding its view tree.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;

namespace Android.Views
{
    [Flags]
    public enum WindowManagerFlags
    {
        LayoutNoLimits = 512,
        Fullscreen = 1024,
        Secure = 8192,
        TranslucentStatus = 67108864,
        DrawsSystemBarBackgrounds = int.MinValue
    }

    [Flags]
    public enum SoftInput
    {
        StateVisible = 4,
        AdjustResize = 16,
        AdjustNothing = 48
    }

    /// <summary>The root of a window's view tree; its views count as attached while the window is shown.</summary>
    public sealed class DecorView : FrameLayout
    {
        internal DecorView(Context context) : base(context)
        {
            Content = new FrameLayout(context) { Id = Android.Resource.Id.Content };
            AddView(Content, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));
        }

        internal FrameLayout Content { get; }
        internal bool Attached { get; private set; }

        internal void SetAttached(bool attached)
        {
            if (Attached == attached)
                return;
            Attached = attached;
            AttachedToWindow(attached);
        }
    }

    [Register("android/view/Window", DoNotGenerateAcw = true)]
    public class Window : Java.Lang.Object
    {
        DecorView _decor;

        public Window(Context context) { Context = context; }

        public Context Context { get; }
        public View DecorView => _decor ??= new DecorView(Context);
        internal DecorView Decor => (DecorView)DecorView;
        public WindowManagerLayoutParams Attributes { get; set; } = new WindowManagerLayoutParams();
        public Color StatusBarColor { get; set; }
        public Color NavigationBarColor { get; set; }
        public bool SharedElementsUseOverlay { get; set; }
        public Android.Transitions.Transition EnterTransition { get; set; }
        public Android.Transitions.Transition ExitTransition { get; set; }
        public SoftInput SoftInputMode { get; private set; }
        public Drawable Background { get; private set; }
        public View CurrentFocus => DecorView.FindFocus();
        public IWindowManager WindowManager => (IWindowManager)Context.GetSystemService(Context.WindowService);

        public void SetContentView(int layoutResId)
        {
            Decor.Content.RemoveAllViews();
            LayoutInflater.From(Context).Inflate(layoutResId, Decor.Content, true);
        }

        public void SetContentView(View view) => SetContentView(view, new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent));

        public void SetContentView(View view, ViewGroup.LayoutParams @params)
        {
            Decor.Content.RemoveAllViews();
            Decor.Content.AddView(view, @params);
        }

        public T FindViewById<T>(int id) where T : View => DecorView.FindViewById<T>(id);
        public View FindViewById(int id) => DecorView.FindViewById(id);

        public void AddFlags(WindowManagerFlags flags) => Attributes.Flags |= flags;
        public void ClearFlags(WindowManagerFlags flags) => Attributes.Flags &= ~flags;
        public void SetFlags(WindowManagerFlags flags, WindowManagerFlags mask) => Attributes.Flags = (Attributes.Flags & ~mask) | (flags & mask);
        /// <summary>
        /// Status and navigation bar colors are only stored here, while Android paints the system
        /// bars with them.
        /// </summary>
        public void SetStatusBarColor(Color color) => StatusBarColor = color;
        public void SetNavigationBarColor(Color color) => NavigationBarColor = color;
        public void SetSoftInputMode(SoftInput mode) => SoftInputMode = mode;
        public void SetLayout(int width, int height) { Attributes.Width = width; Attributes.Height = height; }
        public void SetGravity(GravityFlags gravity) => Attributes.Gravity = gravity;
        public void SetBackgroundDrawable(Drawable drawable) => Background = drawable;
        public void SetBackgroundDrawableResource(int resId) => Background = Context.Resources.GetDrawable(resId);
        /// <summary>
        /// Always true here. Android returns whether the feature is supported and throws once
        /// content has been added.
        /// </summary>
        public bool RequestFeature(WindowFeatures featureId) => true;
    }

    public enum WindowFeatures { NoTitle = 1, ContentTransitions = 12, ActivityTransitions = 13 }

    [Register("android/view/WindowManager$LayoutParams", DoNotGenerateAcw = true)]
    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
        public WindowManagerFlags Flags { get; set; }
        public GravityFlags Gravity { get; set; }
        public float Alpha { get; set; } = 1f;
        public int X { get; set; }
        public int Y { get; set; }
        public SoftInput SoftInputMode { get; set; }
    }

    [Register("android/view/WindowManager", "", "Android.Views.IWindowManagerInvoker")]
    public partial interface IWindowManager : IViewManager
    {
        Display DefaultDisplay { get; }
    }

    internal sealed partial class WindowManagerImpl : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
        /// <summary>
        /// These three do nothing here, so no window is added, updated or removed, unlike Android's
        /// WindowManager.
        /// </summary>
        public void AddView(View view, ViewGroup.LayoutParams @params) { }
        public void UpdateViewLayout(View view, ViewGroup.LayoutParams @params) { }
        public void RemoveView(View view) { }
    }

    /// <summary>The stand-in device's screen: 1080 x 2340 pixels at density 3.</summary>
    [Register("android/view/Display", DoNotGenerateAcw = true)]
    public class Display : Java.Lang.Object
    {
        public int Width => 1080;
        public int Height => 2340;
        /// <summary>
        /// Fixed at Rotation0, where Android reports the display's current rotation.
        /// </summary>
        public SurfaceOrientation Rotation => SurfaceOrientation.Rotation0;
        public void GetSize(Point outSize) { outSize.X = Width; outSize.Y = Height; }
        public void GetMetrics(Android.Util.DisplayMetrics outMetrics) => outMetrics.SetTo(new Android.Util.DisplayMetrics());
    }

    public enum SurfaceOrientation { Rotation0 = 0, Rotation90 = 1, Rotation180 = 2, Rotation270 = 3 }
}
