// Stand-in for the AndroidX Core library (AndroidX.Core.*): compat helpers that forward to the platform stand-in.
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Util.Concurrent;

namespace AndroidX.Core.Content
{
    [Register("androidx/core/content/ContextCompat", DoNotGenerateAcw = true)]
    public class ContextCompat : Java.Lang.Object
    {
        public static int GetColor(Context context, int id) => context.GetColor(id).ToArgb();
        public static Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);
        public static Permission CheckSelfPermission(Context context, string permission) => context.CheckSelfPermission(permission);
        public static IExecutor GetMainExecutor(Context context) => new MainThreadExecutor();

        /// <summary>Runs each task on the main looper.</summary>
        sealed class MainThreadExecutor : Java.Lang.Object, IExecutor
        {
            public void Execute(Java.Lang.IRunnable command) => new Handler(Looper.MainLooper).Post(command);
        }
    }
}

namespace AndroidX.Core.Content.Resources
{
    [Register("androidx/core/content/res/ResourcesCompat", DoNotGenerateAcw = true)]
    public class ResourcesCompat : Java.Lang.Object
    {
        /// <summary>The typeface of a font resource, named after it; a missing font fails as on a device.</summary>
        public static Typeface GetFont(Context context, int id) => Typeface.Create(context.Resources.GetResourceEntryName(id), TypefaceStyle.Normal);
        public static Drawable GetDrawable(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetDrawable(id, theme);
        public static int GetColor(Android.Content.Res.Resources res, int id, Android.Content.Res.Resources.Theme theme) => res.GetColor(id, theme).ToArgb();
    }
}

namespace AndroidX.Core.Widget
{
    [Register("androidx/core/widget/ImageViewCompat", DoNotGenerateAcw = true)]
    public class ImageViewCompat : Java.Lang.Object
    {
        public static void SetImageTintList(ImageView view, ColorStateList tintList) => view.ImageTintList = tintList;
    }

    [Register("androidx/core/widget/TextViewCompat", DoNotGenerateAcw = true)]
    public class TextViewCompat : Java.Lang.Object
    {
        public static void SetTextAppearance(TextView textView, int resId) => textView.SetTextAppearance(resId);
    }

    /// <summary>A scroll view that reports each scroll change to its listener and its ScrollChange event.</summary>
    [Register("androidx/core/widget/NestedScrollView", DoNotGenerateAcw = true)]
    public class NestedScrollView : FrameLayout
    {
        IOnScrollChangeListener _onScrollChange;

        public NestedScrollView(Context context) : base(context) { }
        public NestedScrollView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public NestedScrollView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected NestedScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public new event EventHandler<ScrollChangeEventArgs> ScrollChange;

        public void SetOnScrollChangeListener(IOnScrollChangeListener l) => _onScrollChange = l;

        public override void ScrollTo(int x, int y)
        {
            int oldX = ScrollX, oldY = ScrollY;
            base.ScrollTo(x, y);
            if (oldX == ScrollX && oldY == ScrollY)
                return;
            _onScrollChange?.OnScrollChange(this, ScrollX, ScrollY, oldX, oldY);
            ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, ScrollX, ScrollY, oldX, oldY));
        }

        public override void ScrollBy(int x, int y) => ScrollTo(ScrollX + x, ScrollY + y);

        /// <summary>Scrolls to the top (Up) or to the end of the content (Down).</summary>
        public bool FullScroll(int direction)
        {
            // This jumps to the target at once, counts only the first child's height and always
            // returns true. The library smooth-scrolls, also counts the child's bottom margin and
            // the padding, moves focus to the first or last focusable view, and returns whether
            // that was handled.
            var bottom = Math.Max(0, (GetChildAt(0)?.Height ?? 0) - Height);
            ScrollTo(ScrollX, direction == (int)FocusSearchDirection.Down ? bottom : 0);
            return true;
        }

        [Register("androidx/core/widget/NestedScrollView$OnScrollChangeListener", "", "AndroidX.Core.Widget.NestedScrollView/IOnScrollChangeListenerInvoker")]
        public interface IOnScrollChangeListener : IJavaObject
        {
            void OnScrollChange(NestedScrollView v, int scrollX, int scrollY, int oldScrollX, int oldScrollY);
        }

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(NestedScrollView v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
            {
                V = v;
                ScrollX = scrollX;
                ScrollY = scrollY;
                OldScrollX = oldScrollX;
                OldScrollY = oldScrollY;
            }

            public NestedScrollView V { get; }
            public int ScrollX { get; }
            public int ScrollY { get; }
            public int OldScrollX { get; }
            public int OldScrollY { get; }
        }
    }
}

namespace AndroidX.Core.View
{
    [Register("androidx/core/view/ViewCompat", DoNotGenerateAcw = true)]
    public class ViewCompat : Java.Lang.Object
    {
        public static void SetTransitionName(Android.Views.View view, string transitionName) => view.TransitionName = transitionName;
    }
}

namespace AndroidX.Core.Graphics.Drawable
{
    [Register("androidx/core/graphics/drawable/DrawableCompat", DoNotGenerateAcw = true)]
    public class DrawableCompat : Java.Lang.Object
    {
        public static Android.Graphics.Drawables.Drawable Wrap(Android.Graphics.Drawables.Drawable drawable) => drawable;
        public static Android.Graphics.Drawables.Drawable Unwrap(Android.Graphics.Drawables.Drawable drawable) => drawable;
        public static void SetTint(Android.Graphics.Drawables.Drawable drawable, int tint) => drawable.SetTint(tint);
    }
}

namespace AndroidX.Core.Util
{
    [Register("androidx/core/util/Pair", DoNotGenerateAcw = true)]
    public class Pair : Java.Lang.Object
    {
        public Pair(Java.Lang.Object first, Java.Lang.Object second)
        {
            First = first;
            Second = second;
        }

        internal Java.Lang.Object First { get; }
        internal Java.Lang.Object Second { get; }
    }
}

namespace AndroidX.Core.App
{
    [Register("androidx/core/app/ActivityCompat", DoNotGenerateAcw = true)]
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }

    /// <summary>Options for a shared element transition; no animations run here, so the bundle only names the shared elements.</summary>
    [Register("androidx/core/app/ActivityOptionsCompat", DoNotGenerateAcw = true)]
    public class ActivityOptionsCompat : Java.Lang.Object
    {
        readonly string[] _sharedElementNames;

        ActivityOptionsCompat(string[] sharedElementNames) { _sharedElementNames = sharedElementNames; }

        public static ActivityOptionsCompat MakeSceneTransitionAnimation(Activity activity, Android.Views.View sharedElement, string sharedElementName)
            => new ActivityOptionsCompat(new[] { sharedElementName });

        public static ActivityOptionsCompat MakeSceneTransitionAnimation(Activity activity, params AndroidX.Core.Util.Pair[] sharedElements)
            => new ActivityOptionsCompat(sharedElements.Select(p => p.Second?.ToString()).ToArray());

        public Bundle ToBundle()
        {
            var bundle = new Bundle();
            bundle.PutStringArray("android:activity.sharedElementNames", _sharedElementNames);
            return bundle;
        }
    }

    [Register("androidx/core/app/NotificationCompat", DoNotGenerateAcw = true)]
    public class NotificationCompat : Java.Lang.Object
    {
        [Register("androidx/core/app/NotificationCompat$Builder", DoNotGenerateAcw = true)]
        public class Builder : Java.Lang.Object
        {
            readonly Notification _notification = new Notification();

            /// <summary>
            /// The context and channel id are ignored, and SetSmallIcon and SetAutoCancel below
            /// leave the notification unchanged. The library's builder keeps all of them in the
            /// notification it builds, so only the title and the text get through here.
            /// </summary>
            public Builder(Context context, string channelId) { }

            public Builder SetContentTitle(string title) { _notification.Title = title; return this; }
            public Builder SetContentText(string text) { _notification.Text = text; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) => this;
            public Notification Build() => _notification;
        }
    }

    [Register("androidx/core/app/NotificationManagerCompat", DoNotGenerateAcw = true)]
    public class NotificationManagerCompat : Java.Lang.Object
    {
        readonly NotificationManager _manager;

        NotificationManagerCompat(NotificationManager manager) { _manager = manager; }

        public static NotificationManagerCompat From(Context context)
            => new NotificationManagerCompat((NotificationManager)context.GetSystemService(Context.NotificationService));

        public void Notify(int id, Notification notification) => _manager.Notify(id, notification);
    }
}
