// Stand-in for the Android platform (Android.Widget adapters, lists, spinner, toast, popup window).
using Android.Content;
using Android.Database;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// Mimics the Android.Widget adapter and list widgets, spinner, toast and popup window,
    /// together with DataSetObserver. Item views, toasts and popups here are built and recorded on
    /// the host instead of being drawn or laid out on screen.
    /// </summary>
    [Register("android/widget/Adapter", "", "Android.Widget.IAdapterInvoker")]
    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        bool HasStableIds { get; }
        bool IsEmpty { get; }
        int ViewTypeCount { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        int GetItemViewType(int position);
        View GetView(int position, View convertView, ViewGroup parent);
        void RegisterDataSetObserver(DataSetObserver observer);
        void UnregisterDataSetObserver(DataSetObserver observer);
    }

    [Register("android/widget/ListAdapter", "", "Android.Widget.IListAdapterInvoker")]
    public interface IListAdapter : IAdapter
    {
        bool AreAllItemsEnabled();
        bool IsEnabled(int position);
    }

    [Register("android/widget/SpinnerAdapter", "", "Android.Widget.ISpinnerAdapterInvoker")]
    public interface ISpinnerAdapter : IAdapter
    {
        View GetDropDownView(int position, View convertView, ViewGroup parent);
    }

    [Register("android/widget/BaseAdapter", DoNotGenerateAcw = true)]
    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        readonly List<DataSetObserver> _observers = new List<DataSetObserver>();

        protected BaseAdapter() { }
        protected BaseAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract int Count { get; }
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public virtual int GetItemViewType(int position) => 0;
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool AreAllItemsEnabled() => true;
        public virtual bool IsEnabled(int position) => true;
        public virtual void RegisterDataSetObserver(DataSetObserver observer) => _observers.Add(observer);
        public virtual void UnregisterDataSetObserver(DataSetObserver observer) => _observers.Remove(observer);

        public virtual void NotifyDataSetChanged()
        {
            foreach (var o in _observers.ToList())
                o.OnChanged();
        }
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        protected BaseAdapter() { }
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object ?? new Android.OS.JavaObjectWrapper(this[position]);
    }

    /// <summary>Items shown as text views (the item's ToString), in the given layout or a plain TextView.</summary>
    [Register("android/widget/ArrayAdapter", DoNotGenerateAcw = true)]
    public class ArrayAdapter<T> : BaseAdapter<T>, IFilterable
    {
        readonly List<T> _items;
        readonly int _resource;
        readonly int _textViewResourceId;
        int _dropDownResource;

        public ArrayAdapter(Context context, int textViewResourceId) : this(context, textViewResourceId, 0, new List<T>()) { }
        public ArrayAdapter(Context context, int textViewResourceId, T[] objects) : this(context, textViewResourceId, 0, objects.ToList()) { }
        public ArrayAdapter(Context context, int textViewResourceId, IList<T> objects) : this(context, textViewResourceId, 0, objects) { }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects)
        {
            Context = context;
            _resource = resource;
            _dropDownResource = resource;
            _textViewResourceId = textViewResourceId;
            _items = objects as List<T> ?? objects.ToList();
        }

        public Context Context { get; }
        public override int Count => _items.Count;
        public override T this[int position] => _items[position];
        public new T GetItem(int position) => _items[position];
        public override long GetItemId(int position) => position;
        public int GetPosition(T item) => _items.IndexOf(item);
        public void Add(T item) { _items.Add(item); NotifyDataSetChanged(); }
        public void Insert(T item, int index) { _items.Insert(index, item); NotifyDataSetChanged(); }
        public void Remove(T item) { _items.Remove(item); NotifyDataSetChanged(); }
        public void Clear() { _items.Clear(); NotifyDataSetChanged(); }
        public void SetDropDownViewResource(int resource) => _dropDownResource = resource;
        /// <summary>
        /// Always gives null in this stub; Android's ArrayAdapter returns a working filter that
        /// narrows the items.
        /// </summary>
        public virtual Filter Filter => null;

        public override View GetView(int position, View convertView, ViewGroup parent) => Create(_resource, position, convertView, parent);
        public override View GetDropDownView(int position, View convertView, ViewGroup parent) => Create(_dropDownResource, position, convertView, parent);

        View Create(int resource, int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
            {
                var isAppLayout = resource != 0 && Android.Content.Res.ResourceTable.For(Context).TryGetName(resource, out var kind, out _) && kind == "layout";
                view = isAppLayout ? LayoutInflater.From(Context).Inflate(resource, parent, false) : new TextView(Context) { Id = Android.Resource.Id.Text1 };
            }
            // If no text view is found, the text is left unset; Android's ArrayAdapter throws
            // IllegalStateException instead.
            var text = _textViewResourceId != 0 ? view.FindViewById<TextView>(_textViewResourceId) : view as TextView ?? view.FindViewById<TextView>(Android.Resource.Id.Text1);
            if (text != null)
                text.Text = _items[position]?.ToString() ?? "";
            return view;
        }
    }

    [Register("android/widget/Filterable", "", "Android.Widget.IFilterableInvoker")]
    public interface IFilterable : IJavaObject
    {
        Filter Filter { get; }
    }

    [Register("android/widget/Filter", DoNotGenerateAcw = true)]
    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);
        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);

        /// <summary>
        /// Filtering runs synchronously on the calling thread in this stub; Android runs
        /// PerformFiltering on a worker thread and then publishes on the main thread.
        /// </summary>
        public void InvokeFilter(Java.Lang.ICharSequence constraint)
        {
            var results = PerformFiltering(constraint);
            new Android.OS.Handler(Android.OS.Looper.MainLooper).Post(() => PublishResults(constraint, results));
        }

        public void InvokeFilter(string constraint) => InvokeFilter(new Java.Lang.String(constraint ?? ""));

        [Register("android/widget/Filter$FilterResults", DoNotGenerateAcw = true)]
        public class FilterResults : Java.Lang.Object
        {
            public int Count { get; set; }
            public Java.Lang.Object Values { get; set; }
        }
    }

    /// <summary>
    /// A view showing adapter items: the items' views are its children (all items, no recycling), rebuilt when the adapter
    /// reports a change. The host selects an item with PerformItemClick / SetSelection.
    /// </summary>
    [Register("android/widget/AdapterView", DoNotGenerateAcw = true)]
    public abstract class AdapterView : ViewGroup
    {
        IAdapter _adapter;
        readonly Observer _observer;
        IOnItemClickListener _onItemClick;
        IOnItemSelectedListener _onItemSelected;

        protected AdapterView(Context context) : this(context, null) { }
        protected AdapterView(Context context, IAttributeSet attrs) : this(context, attrs, 0) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { _observer = new Observer(this); }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { _observer = new Observer(this); }

        public const int InvalidPosition = -1;

        protected IAdapter RawAdapter
        {
            get => _adapter;
            set
            {
                _adapter?.UnregisterDataSetObserver(_observer);
                _adapter = value;
                _adapter?.RegisterDataSetObserver(_observer);
                OnAdapterChanged();
            }
        }

        public int Count => _adapter?.Count ?? 0;
        public virtual int SelectedItemPosition { get; protected set; } = InvalidPosition;
        public View EmptyView { get; set; }

        protected virtual void OnAdapterChanged() => Populate();

        internal virtual void Populate()
        {
            RemoveAllViews();
            if (_adapter == null)
                return;
            for (var i = 0; i < _adapter.Count; i++)
                AddView(_adapter.GetView(i, null, this));
            if (EmptyView != null)
                EmptyView.Visibility = _adapter.Count == 0 ? ViewStates.Visible : ViewStates.Gone;
        }

        public virtual void SetSelection(int position) => SelectedItemPosition = position;

        public bool PerformItemClick(View view, int position, long id)
        {
            if (_onItemClick == null)
                return false;
            _onItemClick.OnItemClick(this, view, position, id);
            return true;
        }

        /// <summary>Taps item <paramref name="position"/> (host helper over PerformItemClick).</summary>
        public bool PerformItemClick(int position) => PerformItemClick(GetChildAt(position), position, _adapter?.GetItemId(position) ?? position);

        internal void NotifySelected(int position)
        {
            if (_onItemSelected == null)
                return;
            if (position < 0)
                _onItemSelected.OnNothingSelected(this);
            else
                _onItemSelected.OnItemSelected(this, GetChildAt(position), position, _adapter.GetItemId(position));
        }

        public IOnItemClickListener OnItemClickListener { get => _onItemClick; set => _onItemClick = value; }
        public IOnItemSelectedListener OnItemSelectedListener { get => _onItemSelected; set => _onItemSelected = value; }

        public event EventHandler<ItemClickEventArgs> ItemClick
        {
            add { var impl = _onItemClick as ItemClickImpl ?? new ItemClickImpl(); impl.Handler += value; _onItemClick = impl; }
            remove { if (_onItemClick is ItemClickImpl impl) impl.Handler -= value; }
        }

        public event EventHandler<ItemSelectedEventArgs> ItemSelected
        {
            add { var impl = _onItemSelected as ItemSelectedImpl ?? new ItemSelectedImpl(); impl.Selected += value; _onItemSelected = impl; }
            remove { if (_onItemSelected is ItemSelectedImpl impl) impl.Selected -= value; }
        }

        public event EventHandler<NothingSelectedEventArgs> NothingSelected
        {
            add { var impl = _onItemSelected as ItemSelectedImpl ?? new ItemSelectedImpl(); impl.Nothing += value; _onItemSelected = impl; }
            remove { if (_onItemSelected is ItemSelectedImpl impl) impl.Nothing -= value; }
        }

        sealed class Observer : DataSetObserver
        {
            readonly AdapterView _owner;
            public Observer(AdapterView owner) { _owner = owner; }
            public override void OnChanged() => _owner.Populate();
            public override void OnInvalidated() => _owner.Populate();
        }

        [Register("android/widget/AdapterView$OnItemClickListener", "", "Android.Widget.AdapterView/IOnItemClickListenerInvoker")]
        public interface IOnItemClickListener : IJavaObject
        {
            void OnItemClick(AdapterView parent, View view, int position, long id);
        }

        [Register("android/widget/AdapterView$OnItemSelectedListener", "", "Android.Widget.AdapterView/IOnItemSelectedListenerInvoker")]
        public interface IOnItemSelectedListener : IJavaObject
        {
            void OnItemSelected(AdapterView parent, View view, int position, long id);
            void OnNothingSelected(AdapterView parent);
        }

        sealed class ItemClickImpl : Java.Lang.Object, IOnItemClickListener
        {
            public EventHandler<ItemClickEventArgs> Handler;
            public void OnItemClick(AdapterView parent, View view, int position, long id) => Handler?.Invoke(parent, new ItemClickEventArgs(parent, view, position, id));
        }

        sealed class ItemSelectedImpl : Java.Lang.Object, IOnItemSelectedListener
        {
            public EventHandler<ItemSelectedEventArgs> Selected;
            public EventHandler<NothingSelectedEventArgs> Nothing;
            public void OnItemSelected(AdapterView parent, View view, int position, long id) => Selected?.Invoke(parent, new ItemSelectedEventArgs(parent, view, position, id));
            public void OnNothingSelected(AdapterView parent) => Nothing?.Invoke(parent, new NothingSelectedEventArgs(parent));
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : EventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class NothingSelectedEventArgs : EventArgs
        {
            public NothingSelectedEventArgs(AdapterView parent) { Parent = parent; }
            public AdapterView Parent { get; }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        protected AdapterView(Context context) : base(context) { }
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AdapterView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected AdapterView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual T Adapter
        {
            get => RawAdapter as T;
            set => RawAdapter = value;
        }
    }

    [Register("android/widget/AbsListView", DoNotGenerateAcw = true)]
    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected AbsListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public ChoiceMode ChoiceMode { get; set; }
        /// <summary>
        /// Empty body: nothing scrolls in this stub, unlike Android, which animates the list to the
        /// position.
        /// </summary>
        public void SmoothScrollToPosition(int position) { }
    }

    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

    [Register("android/widget/ListView", DoNotGenerateAcw = true)]
    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ListView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Drawable Divider { get; set; }
    }

    /// <summary>Shows its selected item; ItemSelected is posted when the selection changes (also for the first item once an adapter is set).</summary>
    [Register("android/widget/Spinner", DoNotGenerateAcw = true)]
    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        int _notified = InvalidPosition;

        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Spinner(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected Spinner(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }


        protected override void OnAdapterChanged()
        {
            SelectedItemPosition = Count > 0 ? 0 : InvalidPosition;
            base.OnAdapterChanged();
            PostNotify();
        }

        internal override void Populate()
        {
            RemoveAllViews();
            if (Count > 0 && SelectedItemPosition >= Count)
                SelectedItemPosition = Count - 1;
            if (Count > 0 && SelectedItemPosition < 0)
                SelectedItemPosition = 0;
            if (SelectedItemPosition >= 0 && Adapter != null)
                AddView(Adapter.GetView(SelectedItemPosition, null, this));
        }

        public override void SetSelection(int position)
        {
            SelectedItemPosition = position;
            Populate();
            PostNotify();
        }

        public void SetSelection(int position, bool animate) => SetSelection(position);

        void PostNotify() => Post(() =>
        {
            if (_notified == SelectedItemPosition)
                return;
            _notified = SelectedItemPosition;
            NotifySelected(SelectedItemPosition);
        });

        /// <summary>
        /// No dropdown opens in this stub; Android's Spinner shows its popup list of items when
        /// clicked.
        /// </summary>
        public override bool PerformClick() => base.PerformClick() || true;
    }

    public enum ToastLength { Short = 0, Long = 1 }

    /// <summary>A toast is recorded on the device (Device.Toasts) when shown.</summary>
    [Register("android/widget/Toast", DoNotGenerateAcw = true)]
    public class Toast : Java.Lang.Object
    {
        public Toast(Context context) { Context = context; }

        public Context Context { get; }
        public string Text { get; private set; }
        public View View { get; set; }
        public ToastLength Duration { get; set; }
        public GravityFlags Gravity { get; private set; }

        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { Text = text, Duration = duration };
        public static Toast MakeText(Context context, Java.Lang.ICharSequence text, ToastLength duration) => MakeText(context, text?.ToString(), duration);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => MakeText(context, context.GetString(resId), duration);

        public void SetText(string text) => Text = text;
        public void SetText(int resId) => Text = Context.GetString(resId);
        /// <summary>
        /// The x and y offsets are ignored in this stub; Android keeps them for placing the toast.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int xOffset, int yOffset) => Gravity = gravity;

        public virtual void Show() => Android.Host.Device.ToastShown(this);
        /// <summary>
        /// Empty body: a shown toast stays recorded in this stub, whereas Android hides it.
        /// </summary>
        public virtual void Cancel() { }

        /// <summary>The toast's text, or the texts of its custom view.</summary>
        public override string ToString() => Text ?? string.Join(" ", Android.Host.Device.Texts(View));
    }

    /// <summary>A popup is recorded on the device (Device.Popups) while shown; its content view is its tree.</summary>
    [Register("android/widget/PopupWindow", DoNotGenerateAcw = true)]
    public class PopupWindow : Java.Lang.Object
    {
        IOnDismissListener _onDismiss;
        Window _window;

        public PopupWindow(Context context) { Context = context; }
        public PopupWindow(View contentView) : this(contentView, 0, 0, false) { }
        public PopupWindow(View contentView, int width, int height) : this(contentView, width, height, false) { }

        public PopupWindow(View contentView, int width, int height, bool focusable)
        {
            Context = contentView?.Context;
            ContentView = contentView;
            Width = width;
            Height = height;
            Focusable = focusable;
        }

        public PopupWindow(int width, int height) { Width = width; Height = height; }
        public PopupWindow(Context context, IAttributeSet attrs, int defStyleAttr) { Context = context; }

        public Context Context { get; private set; }
        public View ContentView { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Focusable { get; set; }
        public bool OutsideTouchable { get; set; }
        public bool Touchable { get; set; } = true;
        public bool IsShowing { get; private set; }
        public float Elevation { get; set; }
        public Drawable Background { get; private set; }
        public View Anchor { get; private set; }
        public SoftInput SoftInputMode { get; set; }

        public void SetBackgroundDrawable(Drawable background) => Background = background;
        public void SetOnDismissListener(IOnDismissListener listener) => _onDismiss = listener;
        public void ShowAsDropDown(View anchor) => ShowAsDropDown(anchor, 0, 0);
        public void ShowAsDropDown(View anchor, int xoff, int yoff) => ShowAsDropDown(anchor, xoff, yoff, GravityFlags.Top | GravityFlags.Start);
        /// <summary>
        /// The offsets and gravity are ignored in this stub; Android uses them to place the popup
        /// relative to the anchor.
        /// </summary>
        public void ShowAsDropDown(View anchor, int xoff, int yoff, GravityFlags gravity) => Show(anchor);
        /// <summary>
        /// The gravity and coordinates are ignored in this stub; Android places the popup at that
        /// location in the parent's window.
        /// </summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y) => Show(parent);
        /// <summary>
        /// Empty body in this stub; Android re-applies the popup's current state to the shown
        /// window.
        /// </summary>
        public void Update() { }
        /// <summary>
        /// The x and y values are ignored in this stub; only the size is stored, while Android also
        /// moves the popup.
        /// </summary>
        public void Update(int x, int y, int width, int height) { Width = width; Height = height; }
        public void Update(int width, int height) { Width = width; Height = height; }
        public bool ClippingEnabled { get; set; } = true;
        public void SetTouchInterceptor(View.IOnTouchListener l) => TouchInterceptor = l;
        public View.IOnTouchListener TouchInterceptor { get; private set; }
        public void Update(View anchor, int width, int height) { Anchor = anchor; Width = width; Height = height; }

        void Show(View anchor)
        {
            // Showing a popup that is already showing throws here; Android returns without doing
            // anything. Android also declines to show a popup that has no content view, while this
            // stub shows it anyway.
            if (IsShowing)
                throw new Java.Lang.IllegalStateException("PopupWindow is already showing");
            Anchor = anchor;
            Context ??= anchor?.Context;
            _window = new Window(Context);
            if (ContentView != null)
            {
                ContentView.Parent = null;
                _window.SetContentView(ContentView);
            }
            _window.Decor.SetAttached(true);
            IsShowing = true;
            Android.Host.Device.WindowShown(this);
        }

        public void Dismiss()
        {
            if (!IsShowing)
                return;
            IsShowing = false;
            _window?.Decor.SetAttached(false);
            Android.Host.Device.WindowHidden(this);
            _onDismiss?.OnDismiss();
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler DismissEvent;

        [Register("android/widget/PopupWindow$OnDismissListener", "", "Android.Widget.PopupWindow/IOnDismissListenerInvoker")]
        public interface IOnDismissListener : IJavaObject
        {
            void OnDismiss();
        }
    }
}

namespace Android.Database
{
    [Register("android/database/DataSetObserver", DoNotGenerateAcw = true)]
    public abstract class DataSetObserver : Java.Lang.Object
    {
        public virtual void OnChanged() { }
        public virtual void OnInvalidated() { }
    }
}
