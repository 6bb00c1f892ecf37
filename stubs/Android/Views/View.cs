// Stand-in for the Android platform (Android.Views.View): a view object that keeps what is set on it and raises its events.
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    [Register("android/view/ViewParent", "", "Android.Views.IViewParentInvoker")]
    public interface IViewParent : IJavaObject
    {
        IViewParent Parent { get; }
        void RequestLayout();
        void RequestDisallowInterceptTouchEvent(bool disallowIntercept);
    }

    [Register("android/view/View", DoNotGenerateAcw = true)]
    public partial class View : Java.Lang.Object
    {
        public const int NoId = -1;
        static int _nextGeneratedId = 1;

        readonly Dictionary<int, Java.Lang.Object> _keyedTags = new Dictionary<int, Java.Lang.Object>();
        ViewStates _visibility;
        bool _enabled = true;
        bool _focused;
        IOnClickListener _onClick;
        IOnLongClickListener _onLongClick;
        IOnTouchListener _onTouch;
        IOnFocusChangeListener _onFocusChange;
        IOnKeyListener _onKey;
        ViewTreeObserver _observer;

        public View(Context context) : this(context, null) { }

        public View(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0) { }

        public View(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
        {
            Context = context;
            if (attrs is LayoutXml.AttributeSet xml)
            {
                Id = xml.ViewId;
                _visibility = xml.Get("visibility") switch { "gone" => ViewStates.Gone, "invisible" => ViewStates.Invisible, _ => ViewStates.Visible };
                if (xml.Get("enabled") is string enabled)
                    _enabled = enabled != "false";
                if (xml.Get("tag") is string tag && !tag.StartsWith("@"))
                    Tag = tag;
            }
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            Context = Android.App.Application.Context;
        }

        public Context Context { get; private set; }
        public virtual int Id { get; set; } = NoId;
        public IViewParent Parent { get; internal set; }
        public View RootView { get { var v = this; while (v.Parent is View p) v = p; return v; } }
        public Resources Resources => Context.Resources;
        public virtual ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public virtual bool Clickable { get; set; }
        public virtual bool LongClickable { get; set; }
        public virtual bool Focusable { get; set; }
        public virtual bool FocusableInTouchMode { get; set; }
        public virtual bool Selected { get; set; }
        public virtual bool Activated { get; set; }
        public virtual bool Pressed { get; set; }
        public virtual float Alpha { get; set; } = 1f;
        public virtual float Elevation { get; set; }
        public virtual float Rotation { get; set; }
        public virtual float TranslationX { get; set; }
        public virtual float TranslationY { get; set; }
        public virtual float ScaleX { get; set; } = 1f;
        public virtual float ScaleY { get; set; } = 1f;
        public virtual float GetX() => Left + TranslationX;
        public virtual float GetY() => Top + TranslationY;
        public virtual void SetX(float x) => TranslationX = x - Left;
        public virtual void SetY(float y) => TranslationY = y - Top;
        public virtual int Left { get; set; }
        public virtual int Top { get; set; }
        public virtual int Right { get; set; }
        public virtual int Bottom { get; set; }
        public int Width => Right - Left;
        public int Height => Bottom - Top;
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        public virtual int PaddingLeft { get; private set; }
        public virtual int PaddingTop { get; private set; }
        public virtual int PaddingRight { get; private set; }
        public virtual int PaddingBottom { get; private set; }
        public virtual int ScrollX { get; set; }
        public virtual int ScrollY { get; set; }
        public virtual Drawable Background { get; set; }
        public virtual ImportantForAccessibility ImportantForAccessibility { get; set; }
        public virtual LayoutDirection LayoutDirection { get; set; }
        public virtual TextDirection TextDirection { get; set; }
        public virtual TextAlignment TextAlignment { get; set; }
        /// <summary>
        /// Calls on this view's Handler and its posting methods reach the main looper even when the
        /// view is not attached, where Android gives a null Handler while detached.
        /// </summary>
        public virtual StatusBarVisibility SystemUiVisibility { get; set; }
        public virtual ImportantForAutofill ImportantForAutofill { get; set; }
        public virtual bool FocusedByDefault { get; set; }
        public string TransitionName { get; set; }
        public bool HasWindowFocus => IsAttachedToWindow;
        public int Baseline => -1;
        public virtual bool IsAttachedToWindow => RootView is DecorView decor && decor.Attached;
        public virtual bool IsShown { get { for (View v = this; v != null; v = v.Parent as View) if (v.Visibility != ViewStates.Visible) return false; return true; } }
        public virtual bool IsInEditMode => false;
        /// <summary>
        /// Each call gives a new Binder here, where Android gives the same window token while the
        /// view stays attached.
        /// </summary>
        public IBinder WindowToken => IsAttachedToWindow ? new Binder() : null;
        public Handler Handler => new Handler(Looper.MainLooper);
        public ViewTreeObserver ViewTreeObserver => _observer ??= new ViewTreeObserver(this);

        public virtual ViewStates Visibility
        {
            get => _visibility;
            // Only stores the value in this stub, where Android also clears focus when a focused
            // view becomes gone or invisible and requests layout.
            set => _visibility = value;
        }

        public virtual bool Enabled
        {
            get => _enabled;
            set => _enabled = value;
        }

        public virtual bool IsFocused => _focused;
        public virtual bool HasFocus => _focused || (this is ViewGroup g && g.Children.Any(c => c.HasFocus));

        public virtual void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public virtual void SetBackgroundResource(int resid) => Background = resid == 0 ? null : Context.Resources.GetDrawable(resid);
        public void SetBackgroundDrawable(Drawable background) => Background = background;

        public virtual void SetPadding(int left, int top, int right, int bottom)
        {
            PaddingLeft = left;
            PaddingTop = top;
            PaddingRight = right;
            PaddingBottom = bottom;
        }

        public T FindViewById<T>(int id) where T : View => FindViewTraversal(id) as T;

        /// <summary>An id no other generated id has, below the range the resource ids take (0x7f......).</summary>
        public static int GenerateViewId() => System.Threading.Interlocked.Increment(ref _nextGeneratedId) - 1;
        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.From(context).Inflate(resource, root);
        public View FindViewById(int id) => FindViewTraversal(id);

        internal virtual View FindViewTraversal(int id) => id != NoId && Id == id ? this : null;

        public T FindViewWithTag<T>(Java.Lang.Object tag) where T : View => FindViewWithTag(tag) as T;

        public View FindViewWithTag(Java.Lang.Object tag)
        {
            if (tag != null && tag.Equals(Tag))
                return this;
            return this is ViewGroup g ? g.Children.Select(c => c.FindViewWithTag(tag)).FirstOrDefault(v => v != null) : null;
        }

        public virtual void SetOnClickListener(IOnClickListener l)
        {
            if (l != null)
                Clickable = true;
            _onClick = l;
        }

        public virtual void SetOnLongClickListener(IOnLongClickListener l)
        {
            if (l != null)
                LongClickable = true;
            _onLongClick = l;
        }

        public virtual void SetOnTouchListener(IOnTouchListener l) => _onTouch = l;
        public virtual void SetOnFocusChangeListener(IOnFocusChangeListener l) => _onFocusChange = l;
        public IOnFocusChangeListener OnFocusChangeListener { get => _onFocusChange; set => _onFocusChange = value; }
        public virtual void SetOnKeyListener(IOnKeyListener l) => _onKey = l;

        /// <summary>Calls the click listener as a tap does; false when there is none.</summary>
        public virtual bool PerformClick()
        {
            if (_onClick == null)
                return false;
            _onClick.OnClick(this);
            return true;
        }

        public virtual bool DispatchTouchEvent(MotionEvent e)
        {
            if (_onTouch != null && Enabled && _onTouch.OnTouch(this, e))
                return true;
            return OnTouchEvent(e);
        }

        /// <summary>
        /// Android lets a disabled clickable view consume the event and clicks only after a down
        /// and up over the view, while this stub gives false when disabled and clicks on any up.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent e)
        {
            if (!Enabled || !(Clickable || LongClickable))
                return false;
            if (e.Action == MotionEventActions.Up)
                PerformClick();
            return true;
        }

        internal bool DispatchKey(Keycode keyCode, KeyEvent e) => _onKey != null && _onKey.OnKey(this, keyCode, e);

        public bool RequestFocus() => RequestFocus(FocusSearchDirection.Down);

        /// <summary>
        /// Focusable and the direction are not checked in this stub, where Android refuses focus to
        /// a view that is not focusable.
        /// </summary>
        public virtual bool RequestFocus(FocusSearchDirection direction)
        {
            if (!Enabled || Visibility != ViewStates.Visible)
                return false;
            if (_focused)
                return true;
            var previous = RootView.FindFocus();
            previous?.SetFocused(false);
            SetFocused(true);
            return true;
        }

        public virtual void ClearFocus() => SetFocused(false);

        void SetFocused(bool focused)
        {
            if (_focused == focused)
                return;
            _focused = focused;
            OnFocusChanged(focused, FocusSearchDirection.Down, null);
            _onFocusChange?.OnFocusChange(this, focused);
        }

        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
        }

        public virtual View FindFocus()
        {
            if (_focused)
                return this;
            return this is ViewGroup g ? g.Children.Select(c => c.FindFocus()).FirstOrDefault(v => v != null) : null;
        }

        public bool Post(Action action) => Handler.Post(action);
        public bool Post(Java.Lang.IRunnable action) => Handler.Post(action);
        public bool PostDelayed(Action action, long delayMillis) => Handler.PostDelayed(action, delayMillis);
        public bool PostDelayed(Java.Lang.IRunnable action, long delayMillis) => Handler.PostDelayed(action, delayMillis);
        public bool RemoveCallbacks(Action action) { Handler.RemoveCallbacks(action); return true; }
        public bool RemoveCallbacks(Java.Lang.IRunnable action) { Handler.RemoveCallbacks(action); return true; }

        /// <summary>
        /// Invalidate, RequestLayout, ForceLayout and BringToFront do nothing in this stub, where
        /// Android schedules a redraw or layout pass, or moves the view to the top of its parent.
        /// </summary>
        public virtual void Invalidate() { }
        public virtual void RequestLayout() { }
        public virtual void ForceLayout() { }
        public void BringToFront() { }
        public Android.Views.Animations.Animation Animation { get; set; }
        public void StartAnimation(Android.Views.Animations.Animation animation) { Animation = animation; animation?.RunOn(this); }
        /// <summary>
        /// A new animator each call, where Android returns the same one for a view.
        /// </summary>
        public ViewPropertyAnimator Animate() => new ViewPropertyAnimator(this);
        /// <summary>
        /// ScrollTo and ScrollBy only store the offsets and raise no ScrollChange, where Android
        /// calls OnScrollChanged and its listeners.
        /// </summary>
        public virtual void ScrollTo(int x, int y) { ScrollX = x; ScrollY = y; }
        public virtual void ScrollBy(int x, int y) { ScrollX += x; ScrollY += y; }
        /// <summary>
        /// Always false in this stub, even for scrolling containers, where Android works it out
        /// from the scroll range.
        /// </summary>
        public bool CanScrollVertically(int direction) => false;

        /// <summary>
        /// Only this view's own Left and Top are given, with no parent offsets added, where Android
        /// sums the positions of all ancestors and the window.
        /// </summary>
        public void GetLocationOnScreen(int[] location)
        {
            location[0] = Left;
            location[1] = Top;
        }

        public void GetLocationInWindow(int[] location) => GetLocationOnScreen(location);

        /// <summary>
        /// The rectangle is not clipped by or offset into any parent, where Android gives the
        /// visible part in root coordinates.
        /// </summary>
        public bool GetGlobalVisibleRect(Rect r)
        {
            r.Set(Left, Top, Right, Bottom);
            return IsShown;
        }

        public void GetHitRect(Rect outRect) => outRect.Set(Left, Top, Right, Bottom);

        /// <summary>Takes the size the parent offers (exact sizes as given, the stand-in does no real measuring).</summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec)
        {
            OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            SetMeasuredDimension(MeasureSpec.GetSize(widthMeasureSpec), MeasureSpec.GetSize(heightMeasureSpec));
        }

        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight)
        {
            MeasuredWidth = measuredWidth;
            MeasuredHeight = measuredHeight;
        }

        public void Layout(int l, int t, int r, int b)
        {
            var changed = l != Left || t != Top || r != Right || b != Bottom;
            Left = l;
            Top = t;
            Right = r;
            Bottom = b;
            // LayoutChange is not raised by this method, where Android tells its layout change
            // listeners when the bounds change.
            OnLayout(changed, l, t, r, b);
        }

        protected virtual void OnLayout(bool changed, int left, int top, int right, int bottom) { }
        protected virtual void OnDraw(Canvas canvas) { }
        protected virtual void DispatchDraw(Canvas canvas) { }
        public void PostInvalidateDelayed(long delayMilliseconds) { }
        public void SetForegroundGravity(GravityFlags gravity) { }
        public bool GetLocalVisibleRect(Rect r) { r.Set(0, 0, Width, Height); return IsShown; }
        /// <summary>
        /// Only OnDraw runs here, where Android also draws the background, children and
        /// decorations.
        /// </summary>
        public virtual void Draw(Canvas canvas) => OnDraw(canvas);
        protected virtual void OnFinishInflate() { }
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }
        public virtual void OnWindowFocusChanged(bool hasWindowFocus) { }
        protected virtual IParcelable OnSaveInstanceState() => null;
        protected virtual void OnRestoreInstanceState(IParcelable state) { }

        internal void FinishInflate() => OnFinishInflate();

        /// <summary>
        /// Detaching calls OnDetachedFromWindow on the parent before its children, where Android
        /// detaches children first, and no ViewAttachedToWindow or ViewDetachedFromWindow event is
        /// raised by this method.
        /// </summary>
        internal void AttachedToWindow(bool attached)
        {
            if (attached)
            {
                OnAttachedToWindow();
                _observer?.PostGlobalLayout();
            }
            else
                OnDetachedFromWindow();
            if (this is ViewGroup g)
                foreach (var child in g.Children.ToList())
                    child.AttachedToWindow(attached);
        }

        public override string ToString() => GetType().FullName + "{" + Id.ToString("x") + "}";

        public static class MeasureSpec
        {
            public const int Unspecified = 0;
            public static int GetSize(int measureSpec) => measureSpec & 0x3fffffff;
        }

        [Register("android/view/View$OnClickListener", "", "Android.Views.View/IOnClickListenerInvoker")]
        public interface IOnClickListener : IJavaObject
        {
            void OnClick(View v);
        }

        [Register("android/view/View$OnLongClickListener", "", "Android.Views.View/IOnLongClickListenerInvoker")]
        public interface IOnLongClickListener : IJavaObject
        {
            bool OnLongClick(View v);
        }

        [Register("android/view/View$OnTouchListener", "", "Android.Views.View/IOnTouchListenerInvoker")]
        public interface IOnTouchListener : IJavaObject
        {
            bool OnTouch(View v, MotionEvent e);
        }

        [Register("android/view/View$OnFocusChangeListener", "", "Android.Views.View/IOnFocusChangeListenerInvoker")]
        public interface IOnFocusChangeListener : IJavaObject
        {
            void OnFocusChange(View v, bool hasFocus);
        }

        [Register("android/view/View$OnKeyListener", "", "Android.Views.View/IOnKeyListenerInvoker")]
        public interface IOnKeyListener : IJavaObject
        {
            bool OnKey(View v, Keycode keyCode, KeyEvent e);
        }

        [Register("android/view/View$OnLayoutChangeListener", "", "Android.Views.View/IOnLayoutChangeListenerInvoker")]
        public interface IOnLayoutChangeListener : IJavaObject
        {
            void OnLayoutChange(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom);
        }

        [Register("android/view/View$OnScrollChangeListener", "", "Android.Views.View/IOnScrollChangeListenerInvoker")]
        public interface IOnScrollChangeListener : IJavaObject
        {
            void OnScrollChange(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY);
        }

        // C# events over the listeners, as Xamarin's bindings generate them

        sealed class ClickImpl : Java.Lang.Object, IOnClickListener
        {
            public EventHandler Handler;
            public void OnClick(View v) => Handler?.Invoke(v, EventArgs.Empty);
        }

        sealed class LongClickImpl : Java.Lang.Object, IOnLongClickListener
        {
            public EventHandler<LongClickEventArgs> Handler;
            public bool OnLongClick(View v)
            {
                var args = new LongClickEventArgs(true);
                Handler?.Invoke(v, args);
                return args.Handled;
            }
        }

        sealed class TouchImpl : Java.Lang.Object, IOnTouchListener
        {
            public EventHandler<TouchEventArgs> Handler;
            public bool OnTouch(View v, MotionEvent e)
            {
                var args = new TouchEventArgs(true, e);
                Handler?.Invoke(v, args);
                return args.Handled;
            }
        }

        sealed class FocusImpl : Java.Lang.Object, IOnFocusChangeListener
        {
            public EventHandler<FocusChangeEventArgs> Handler;
            public void OnFocusChange(View v, bool hasFocus) => Handler?.Invoke(v, new FocusChangeEventArgs(hasFocus));
        }

        sealed class KeyImpl : Java.Lang.Object, IOnKeyListener
        {
            public EventHandler<KeyEventArgs> Handler;
            public bool OnKey(View v, Keycode keyCode, KeyEvent e)
            {
                var args = new KeyEventArgs(true, keyCode, e);
                Handler?.Invoke(v, args);
                return args.Handled;
            }
        }

        public event EventHandler Click
        {
            add { var impl = _onClick as ClickImpl ?? new ClickImpl(); impl.Handler += value; SetOnClickListener(impl); }
            remove { if (_onClick is ClickImpl impl) { impl.Handler -= value; if (impl.Handler == null) _onClick = null; } }
        }

        public event EventHandler<LongClickEventArgs> LongClick
        {
            add { var impl = _onLongClick as LongClickImpl ?? new LongClickImpl(); impl.Handler += value; SetOnLongClickListener(impl); }
            remove { if (_onLongClick is LongClickImpl impl) { impl.Handler -= value; if (impl.Handler == null) _onLongClick = null; } }
        }

        public event EventHandler<TouchEventArgs> Touch
        {
            add { var impl = _onTouch as TouchImpl ?? new TouchImpl(); impl.Handler += value; SetOnTouchListener(impl); }
            remove { if (_onTouch is TouchImpl impl) { impl.Handler -= value; if (impl.Handler == null) _onTouch = null; } }
        }

        public event EventHandler<FocusChangeEventArgs> FocusChange
        {
            add { var impl = _onFocusChange as FocusImpl ?? new FocusImpl(); impl.Handler += value; SetOnFocusChangeListener(impl); }
            remove { if (_onFocusChange is FocusImpl impl) { impl.Handler -= value; if (impl.Handler == null) _onFocusChange = null; } }
        }

        public event EventHandler<KeyEventArgs> KeyPress
        {
            add { var impl = _onKey as KeyImpl ?? new KeyImpl(); impl.Handler += value; SetOnKeyListener(impl); }
            remove { if (_onKey is KeyImpl impl) { impl.Handler -= value; if (impl.Handler == null) _onKey = null; } }
        }

        public event EventHandler<LayoutChangeEventArgs> LayoutChange;
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;
        public event EventHandler<ViewAttachedToWindowEventArgs> ViewAttachedToWindow;
        public event EventHandler<ViewDetachedFromWindowEventArgs> ViewDetachedFromWindow;

        /// <summary>
        /// The listener is ignored in this stub, where Android keeps it and calls it on each scroll
        /// change.
        /// </summary>
        public void SetOnScrollChangeListener(IOnScrollChangeListener l) { }

        protected void RaiseScrollChange(int scrollX, int scrollY, int oldScrollX, int oldScrollY)
            => ScrollChange?.Invoke(this, new ScrollChangeEventArgs(this, scrollX, scrollY, oldScrollX, oldScrollY));

        public class LongClickEventArgs : EventArgs
        {
            public LongClickEventArgs(bool handled) { Handled = handled; }
            public bool Handled { get; set; }
        }

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class FocusChangeEventArgs : EventArgs
        {
            public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; }
            public bool HasFocus { get; }
        }

        public class KeyEventArgs : EventArgs
        {
            public KeyEventArgs(bool handled, Keycode keyCode, KeyEvent e) { Handled = handled; KeyCode = keyCode; Event = e; }
            public bool Handled { get; set; }
            public Keycode KeyCode { get; }
            public KeyEvent Event { get; }
        }

        public class LayoutChangeEventArgs : EventArgs
        {
            public LayoutChangeEventArgs(View v, int left, int top, int right, int bottom, int oldLeft, int oldTop, int oldRight, int oldBottom)
            {
                V = v; Left = left; Top = top; Right = right; Bottom = bottom; OldLeft = oldLeft; OldTop = oldTop; OldRight = oldRight; OldBottom = oldBottom;
            }
            public View V { get; }
            public int Left { get; }
            public int Top { get; }
            public int Right { get; }
            public int Bottom { get; }
            public int OldLeft { get; }
            public int OldTop { get; }
            public int OldRight { get; }
            public int OldBottom { get; }
        }

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(View v, int scrollX, int scrollY, int oldScrollX, int oldScrollY)
            {
                V = v; ScrollX = scrollX; ScrollY = scrollY; OldScrollX = oldScrollX; OldScrollY = oldScrollY;
            }
            public View V { get; }
            public int ScrollX { get; }
            public int ScrollY { get; }
            public int OldScrollX { get; }
            public int OldScrollY { get; }
        }

        public class ViewAttachedToWindowEventArgs : EventArgs
        {
            public ViewAttachedToWindowEventArgs(View attachedView) { AttachedView = attachedView; }
            public View AttachedView { get; }
        }

        public class ViewDetachedFromWindowEventArgs : EventArgs
        {
            public ViewDetachedFromWindowEventArgs(View detachedView) { DetachedView = detachedView; }
            public View DetachedView { get; }
        }
    }

    public enum FocusSearchDirection { Backward = 1, Forward = 2, Left = 17, Up = 33, Right = 66, Down = 130 }
    public enum ImportantForAccessibility { Auto = 0, Yes = 1, No = 2, NoHideDescendants = 4 }
    public enum LayoutDirection { Ltr = 0, Rtl = 1, Inherit = 2, Locale = 3 }
    public enum TextDirection { Inherit = 0, FirstStrong = 1, AnyRtl = 2, Ltr = 3, Rtl = 4, Locale = 5 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4, ViewStart = 5, ViewEnd = 6 }
}

namespace Android.OS
{
    [Register("android/os/IBinder", "", "Android.OS.IBinderInvoker")]
    public interface IBinder : IJavaObject { }

    public class Binder : Java.Lang.Object, IBinder { }
}
