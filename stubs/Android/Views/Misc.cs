// Stand-in for the Android platform (Android.Views): input events, menus, tree observer, animator, window.
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;

namespace Android.Views
{
    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        Mask = 255
    }

    /// <summary>
    /// Unlike Android, where GetX and GetY are relative to the view and RawX and RawY to the
    /// screen, this stub keeps one point for both and ignores the pointer index.
    /// </summary>
    [Register("android/view/MotionEvent", DoNotGenerateAcw = true)]
    public sealed class MotionEvent : Java.Lang.Object
    {
        MotionEvent(MotionEventActions action, float x, float y)
        {
            Action = action;
            ActionMasked = action;
            RawX = x;
            RawY = y;
        }

        public MotionEventActions Action { get; }
        public MotionEventActions ActionMasked { get; }
        public float RawX { get; }
        public float RawY { get; }
        public float GetX() => RawX;
        public float GetY() => RawY;
        public float GetX(int pointerIndex) => RawX;
        public float GetY(int pointerIndex) => RawY;

        /// <summary>
        /// The down time, event time and meta state are dropped here, where Android stores them on
        /// the event.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, MetaKeyStates metaState) => new MotionEvent(action, x, y);
        /// <summary>
        /// Does nothing in this stub, where Android returns the event to its pool.
        /// </summary>
        public void Recycle() { }
    }

    [Flags]
    public enum MetaKeyStates { None = 0 }

    public enum Keycode
    {
        Unknown = 0,
        Back = 4,
        DpadCenter = 23,
        Space = 62,
        Enter = 66,
        NumpadEnter = 160
    }

    public enum KeyEventActions { Down = 0, Up = 1, Multiple = 2 }

    [Register("android/view/KeyEvent", DoNotGenerateAcw = true)]
    public class KeyEvent : Java.Lang.Object
    {
        public KeyEvent(KeyEventActions action, Keycode code)
        {
            Action = action;
            KeyCode = code;
        }

        public KeyEventActions Action { get; }
        public Keycode KeyCode { get; }
        /// <summary>
        /// Always 0 in this stub, where Android counts the key's repeats.
        /// </summary>
        public int RepeatCount => 0;
    }

    [Register("android/view/Menu", "", "Android.Views.IMenuInvoker")]
    public interface IMenu : IJavaObject
    {
        int Size();
        IMenuItem GetItem(int index);
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IMenuItem Add(string title);
        void Clear();
        void RemoveItem(int id);
    }

    [Register("android/view/MenuItem", "", "Android.Views.IMenuItemInvoker")]
    public interface IMenuItem : IJavaObject
    {
        int ItemId { get; }
        int GroupId { get; }
        int Order { get; }
        string TitleFormatted { get; }
        bool IsChecked { get; }
        bool IsVisible { get; }
        bool IsEnabled { get; }
        IMenuItem SetTitle(string title);
        IMenuItem SetChecked(bool @checked);
        IMenuItem SetVisible(bool visible);
        IMenuItem SetEnabled(bool enabled);
        IMenuItem SetIcon(int iconRes);
        IMenuItem SetIcon(Drawable icon);
        Drawable Icon { get; }
    }

    /// <summary>Menus built by code (menu XML is not inflated).</summary>
    public class Menu : Java.Lang.Object, IMenu
    {
        readonly List<IMenuItem> _items = new List<IMenuItem>();

        public int Size() => _items.Count;
        public IMenuItem GetItem(int index) => _items[index];
        public IMenuItem FindItem(int id) => _items.FirstOrDefault(i => i.ItemId == id);
        public IMenuItem Add(string title) => Add(0, 0, 0, title);
        public void Clear() => _items.Clear();
        public void RemoveItem(int id) => _items.RemoveAll(i => i.ItemId == id);

        /// <summary>
        /// Items keep the order they were added in, and order is only stored, where Android sorts a
        /// menu's items by their order.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(groupId, itemId, order, title);
            _items.Add(item);
            return item;
        }

        sealed class MenuItem : Java.Lang.Object, IMenuItem
        {
            public MenuItem(int groupId, int itemId, int order, string title)
            {
                GroupId = groupId;
                ItemId = itemId;
                Order = order;
                TitleFormatted = title;
            }

            public int ItemId { get; }
            public int GroupId { get; }
            public int Order { get; }
            public string TitleFormatted { get; private set; }
            public bool IsChecked { get; private set; }
            public bool IsVisible { get; private set; } = true;
            public bool IsEnabled { get; private set; } = true;
            public Drawable Icon { get; private set; }
            public IMenuItem SetTitle(string title) { TitleFormatted = title; return this; }
            public IMenuItem SetChecked(bool @checked) { IsChecked = @checked; return this; }
            public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
            public IMenuItem SetEnabled(bool enabled) { IsEnabled = enabled; return this; }
            public IMenuItem SetIcon(int iconRes) { Icon = new ResourceDrawable(iconRes, null); return this; }
            public IMenuItem SetIcon(Drawable icon) { Icon = icon; return this; }
        }
    }

    [Register("android/view/MenuInflater", DoNotGenerateAcw = true)]
    public class MenuInflater : Java.Lang.Object
    {
        /// <summary>
        /// Empty in this stub, so no items are added, where Android fills the menu from the menu
        /// resource.
        /// </summary>
        public virtual void Inflate(int menuRes, IMenu menu) { }
    }

    /// <summary>
    /// Listeners of a view's tree. Global layout listeners are told once the view is in a shown window (and when one is
    /// added while it is); there is no other layout pass.
    /// </summary>
    [Register("android/view/ViewTreeObserver", DoNotGenerateAcw = true)]
    public sealed class ViewTreeObserver : Java.Lang.Object
    {
        readonly View _owner;
        readonly List<IOnGlobalLayoutListener> _globalLayout = new List<IOnGlobalLayoutListener>();
        readonly List<IOnScrollChangedListener> _scrollChanged = new List<IOnScrollChangedListener>();

        internal ViewTreeObserver(View owner) { _owner = owner; }


        public void AddOnGlobalLayoutListener(IOnGlobalLayoutListener listener)
        {
            _globalLayout.Add(listener);
            if (_owner.IsAttachedToWindow)
                PostGlobalLayout();
        }

        public void RemoveOnGlobalLayoutListener(IOnGlobalLayoutListener listener) => _globalLayout.Remove(listener);
        public void RemoveGlobalOnLayoutListener(IOnGlobalLayoutListener listener) => _globalLayout.Remove(listener);
        public void AddOnScrollChangedListener(IOnScrollChangedListener listener) => _scrollChanged.Add(listener);
        public void RemoveOnScrollChangedListener(IOnScrollChangedListener listener) => _scrollChanged.Remove(listener);

        public event EventHandler GlobalLayout
        {
            add => AddOnGlobalLayoutListener(new GlobalLayoutImpl(value));
            remove => _globalLayout.RemoveAll(l => l is GlobalLayoutImpl g && g.Handler == value);
        }

        public event EventHandler ScrollChanged
        {
            add => _scrollChanged.Add(new ScrollChangedImpl(value));
            remove => _scrollChanged.RemoveAll(l => l is ScrollChangedImpl s && s.Handler == value);
        }

        internal void PostGlobalLayout() => _owner.Post(() =>
        {
            if (!_owner.IsAttachedToWindow)
                return;
            foreach (var l in _globalLayout.ToList())
                l.OnGlobalLayout();
        });

        internal void DispatchScrollChanged()
        {
            foreach (var l in _scrollChanged.ToList())
                l.OnScrollChanged();
        }

        [Register("android/view/ViewTreeObserver$OnGlobalLayoutListener", "", "Android.Views.ViewTreeObserver/IOnGlobalLayoutListenerInvoker")]
        public interface IOnGlobalLayoutListener : IJavaObject
        {
            void OnGlobalLayout();
        }

        [Register("android/view/ViewTreeObserver$OnScrollChangedListener", "", "Android.Views.ViewTreeObserver/IOnScrollChangedListenerInvoker")]
        public interface IOnScrollChangedListener : IJavaObject
        {
            void OnScrollChanged();
        }

        sealed class GlobalLayoutImpl : Java.Lang.Object, IOnGlobalLayoutListener
        {
            public GlobalLayoutImpl(EventHandler handler) { Handler = handler; }
            public EventHandler Handler { get; }
            public void OnGlobalLayout() => Handler?.Invoke(this, EventArgs.Empty);
        }

        sealed class ScrollChangedImpl : Java.Lang.Object, IOnScrollChangedListener
        {
            public ScrollChangedImpl(EventHandler handler) { Handler = handler; }
            public EventHandler Handler { get; }
            public void OnScrollChanged() => Handler?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Property animations end at once: the target values are set when Start runs.</summary>
    [Register("android/view/ViewPropertyAnimator", DoNotGenerateAcw = true)]
    public class ViewPropertyAnimator : Java.Lang.Object
    {
        readonly View _view;
        readonly List<Action> _changes = new List<Action>();
        Action _endAction;
        Android.Animation.Animator.IAnimatorListener _listener;

        internal ViewPropertyAnimator(View view) { _view = view; }

        /// <summary>
        /// Only the first queued change posts Start, so changes set in the same turn run together
        /// once.
        /// </summary>
        ViewPropertyAnimator Change(Action change)
        {
            _changes.Add(change);
            if (_changes.Count == 1)
                _view.Post(Start);
            return this;
        }

        public ViewPropertyAnimator Alpha(float value) => Change(() => _view.Alpha = value);
        public ViewPropertyAnimator TranslationX(float value) => Change(() => _view.TranslationX = value);
        public ViewPropertyAnimator TranslationY(float value) => Change(() => _view.TranslationY = value);
        public ViewPropertyAnimator X(float value) => Change(() => _view.SetX(value));
        public ViewPropertyAnimator Y(float value) => Change(() => _view.SetY(value));
        public ViewPropertyAnimator ScaleX(float value) => Change(() => _view.ScaleX = value);
        public ViewPropertyAnimator ScaleY(float value) => Change(() => _view.ScaleY = value);
        public ViewPropertyAnimator Rotation(float value) => Change(() => _view.Rotation = value);
        /// <summary>
        /// The duration and the interpolator are ignored in this stub, where Android uses them to
        /// run the animation over time.
        /// </summary>
        public ViewPropertyAnimator SetDuration(long duration) => this;
        public ViewPropertyAnimator SetInterpolator(Android.Animation.ITimeInterpolator interpolator) => this;
        public ViewPropertyAnimator WithEndAction(Java.Lang.IRunnable runnable) { _endAction = runnable.Run; return this; }
        public ViewPropertyAnimator WithEndAction(Action action) { _endAction = action; return this; }
        public ViewPropertyAnimator SetListener(Android.Animation.Animator.IAnimatorListener listener) { _listener = listener; return this; }

        public void Start()
        {
            if (_changes.Count == 0)
                return;
            var changes = _changes.ToList();
            _changes.Clear();
            foreach (var change in changes)
                change();
            // The listener gets null and no start call in this stub, where Android passes the
            // animator and calls OnAnimationStart first.
            _listener?.OnAnimationEnd(null);
            _endAction?.Invoke();
        }

        /// <summary>
        /// Only drops the queued changes, with no cancel callback, where Android stops the
        /// animation and calls OnAnimationCancel.
        /// </summary>
        public void Cancel() => _changes.Clear();
    }

    [Flags]
    public enum GravityFlags
    {
        NoGravity = 0,
        Left = 3,
        Right = 5,
        Top = 48,
        Bottom = 80,
        CenterHorizontal = 1,
        CenterVertical = 16,
        Center = 17,
        Fill = 119,
        Start = 8388611,
        End = 8388613
    }

    [Register("android/view/Gravity", DoNotGenerateAcw = true)]
    public class Gravity : Java.Lang.Object
    {
    }
}
