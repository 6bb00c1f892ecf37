// Stand-in for the AndroidX RecyclerView library (AndroidX.RecyclerView.Widget): a list that binds its adapter's items into child views.
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.RecyclerView.Widget
{
    /// <summary>
    /// Lays out every item of its adapter (no screen to fill, so nothing is left out): each item gets a view
    /// holder created and bound by the adapter, and its item view becomes a child, where a host can find and click it.
    /// Layout happens once both an adapter and a layout manager are set, and again on each adapter notification;
    /// a layout pass (posted on RequestLayout, as setting the adapter, notifying, removing the views or attaching
    /// to a window asks for one) binds the items the adapter holds by then without rebinding the bound ones.
    /// </summary>
    [Register("androidx/recyclerview/widget/RecyclerView", DoNotGenerateAcw = true)]
    public partial class RecyclerView : ViewGroup
    {
        internal const int NoPosition = -1;
        public const int ScrollStateDragging = 1;

        readonly List<ViewHolder> _holders = new List<ViewHolder>();
        readonly List<ItemDecoration> _decorations = new List<ItemDecoration>();
        Adapter _adapter;
        LayoutManager _layoutManager;
        OnFlingListener _onFlingListener;
        bool _layoutRequested;

        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected RecyclerView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual bool NestedScrollingEnabled { get; set; } = true;
        /// <summary>Idle: nothing is ever dragged here.</summary>
        public int ScrollState => 0;
        public virtual SimpleItemAnimator ItemAnimator { get; set; } = new DefaultItemAnimator();

        public virtual Adapter GetAdapter() => _adapter;

        public virtual void SetAdapter(Adapter adapter)
        {
            _adapter?.Observers.Remove(this);
            ClearHolders();
            _adapter = adapter;
            adapter?.Observers.Add(this);
            LayoutItems();
            RequestLayout();
        }

        public virtual LayoutManager GetLayoutManager() => _layoutManager;

        public virtual void SetLayoutManager(LayoutManager layout)
        {
            if (_layoutManager != null)
                _layoutManager.RecyclerView = null;
            _layoutManager = layout;
            if (layout != null)
                layout.RecyclerView = this;
            LayoutItems();
            RequestLayout();
        }

        /// <summary>The layout pass runs after the current message, as the next frame would.</summary>
        public override void RequestLayout()
        {
            base.RequestLayout();
            if (_layoutRequested)
                return;
            _layoutRequested = true;
            Post(() =>
            {
                _layoutRequested = false;
                LayoutItems(rebind: false);
            });
        }

        public override void RemoveAllViews()
        {
            base.RemoveAllViews();
            RequestLayout();
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            RequestLayout();
        }

        /// <summary>
        /// Adding or removing a decoration asks for no new layout here, and OnDraw is never called,
        /// unlike RecyclerView, which relayouts and has each decoration draw.
        /// </summary>
        public virtual void AddItemDecoration(ItemDecoration decor) => _decorations.Add(decor);
        public virtual void RemoveItemDecoration(ItemDecoration decor) => _decorations.Remove(decor);
        public int ItemDecorationCount => _decorations.Count;

        /// <summary>
        /// The listener is only kept, and no fling ever happens here to reach it.
        /// </summary>
        public virtual void SetOnFlingListener(OnFlingListener onFlingListener) => _onFlingListener = onFlingListener;
        /// <summary>
        /// Always false here, unlike RecyclerView, which passes the fling to a nested-scrolling
        /// parent when nested scrolling is enabled.
        /// </summary>
        public bool DispatchNestedFling(float velocityX, float velocityY, bool consumed) => false;

        /// <summary>Every item is laid out already: there is nothing to scroll to.</summary>
        public virtual void SmoothScrollToPosition(int position) { }

        public int GetChildAdapterPosition(View child) => _holders.FirstOrDefault(h => h.ItemView == child)?.AdapterPosition ?? NoPosition;
        internal ViewHolder FindViewHolderForAdapterPosition(int position) => _holders.FirstOrDefault(h => h.AdapterPosition == position);

        protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new LayoutParams(Context, attrs);

        /// <summary>
        /// Binds the adapter's items: holders already shown are bound again when their view type still fits (on a
        /// layout pass, <paramref name="rebind"/> false, only new items are bound); views taken out are put back.
        /// </summary>
        internal void LayoutItems(bool rebind = true)
        {
            if (_adapter == null || _layoutManager == null)
                return;
            var count = _adapter.ItemCount;
            var state = new State { ItemCount = count };
            for (var position = 0; position < count; position++)
            {
                var viewType = _adapter.GetItemViewType(position);
                var holder = position < _holders.Count ? _holders[position] : null;
                var isNew = holder == null || holder.ItemViewType != viewType;
                if (isNew)
                {
                    if (holder != null)
                        Recycle(holder);
                    holder = _adapter.CreateViewHolder(this, viewType);
                    if (position < _holders.Count)
                        _holders[position] = holder;
                    else
                        _holders.Add(holder);
                    var itemView = holder.ItemView;
                    if (itemView.Parent is ViewGroup oldParent)
                        oldParent.RemoveView(itemView);
                    var layoutParams = itemView.LayoutParameters is LayoutParams own ? own
                        : itemView.LayoutParameters is MarginLayoutParams margins ? new LayoutParams(margins)
                        : itemView.LayoutParameters != null ? new LayoutParams(itemView.LayoutParameters)
                        : (LayoutParams)GenerateDefaultLayoutParams();
                    AddView(itemView, position, layoutParams);
                }
                else if (holder.ItemView.Parent != this)
                {
                    (holder.ItemView.Parent as ViewGroup)?.RemoveView(holder.ItemView);
                    AddView(holder.ItemView, Math.Min(position, ChildCount), holder.ItemView.LayoutParameters);
                }
                if (isNew || rebind)
                    _adapter.BindViewHolder(holder, position);
                // The offsets are collected and then dropped here, unlike RecyclerView, which adds
                // them around each child when laying it out.
                var offsets = new Rect();
                foreach (var decoration in _decorations.ToList())
                    decoration.GetItemOffsets(offsets, holder.ItemView, this, state);
            }
            while (_holders.Count > count)
            {
                Recycle(_holders[_holders.Count - 1]);
                _holders.RemoveAt(_holders.Count - 1);
            }
        }

        /// <summary>Takes a holder's view out of the list and hands the holder back to the adapter.</summary>
        void Recycle(ViewHolder holder)
        {
            RemoveView(holder.ItemView);
            holder.Position = NoPosition;
            _adapter?.OnViewRecycled(holder);
        }

        void ClearHolders()
        {
            foreach (var holder in _holders)
                Recycle(holder);
            _holders.Clear();
        }

        [Register("androidx/recyclerview/widget/RecyclerView$Adapter", DoNotGenerateAcw = true)]
        public abstract class Adapter : Java.Lang.Object
        {
            internal readonly List<RecyclerView> Observers = new List<RecyclerView>();

            protected Adapter() { }
            protected Adapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract int ItemCount { get; }

            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public virtual void OnViewRecycled(ViewHolder holder) { }

            internal ViewHolder CreateViewHolder(ViewGroup parent, int viewType)
            {
                var holder = OnCreateViewHolder(parent, viewType);
                holder.ItemViewType = viewType;
                return holder;
            }

            internal void BindViewHolder(ViewHolder holder, int position)
            {
                holder.Position = position;
                OnBindViewHolder(holder, position);
            }

            /// <summary>
            /// Each notification relayouts at once and rebinds every shown item, whatever range it
            /// names, unlike RecyclerView, which waits for the next layout pass and rebinds only
            /// the changed items.
            /// </summary>
            public void NotifyDataSetChanged() => Relayout();
            public void NotifyItemChanged(int position) => Relayout();
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Relayout();
            public void NotifyItemRangeInserted(int positionStart, int itemCount) => Relayout();

            void Relayout()
            {
                foreach (var recyclerView in Observers.ToList())
                    recyclerView.LayoutItems();
            }
        }

        [Register("androidx/recyclerview/widget/RecyclerView$ViewHolder", DoNotGenerateAcw = true)]
        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView)
            {
                ItemView = itemView ?? throw new Java.Lang.IllegalArgumentException("itemView may not be null");
            }

            protected ViewHolder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public View ItemView { get; set; }
            internal int Position { get; set; } = NoPosition;
            /// <summary>
            /// All three give the last bound position, since notifications apply at once here; in
            /// RecyclerView the layout and adapter positions can differ while updates wait.
            /// </summary>
            public int AdapterPosition => Position;
            public int AbsoluteAdapterPosition => Position;
            public int LayoutPosition => Position;
            internal int ItemViewType { get; set; }
        }

        [Register("androidx/recyclerview/widget/RecyclerView$LayoutManager", DoNotGenerateAcw = true)]
        public abstract class LayoutManager : Java.Lang.Object
        {
            protected LayoutManager() { }
            protected LayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            internal RecyclerView RecyclerView { get; set; }
            public int ChildCount => RecyclerView?.ChildCount ?? 0;
            public View FindViewByPosition(int position) => RecyclerView?.FindViewHolderForAdapterPosition(position)?.ItemView;
        }

        [Register("androidx/recyclerview/widget/RecyclerView$ItemDecoration", DoNotGenerateAcw = true)]
        public abstract class ItemDecoration : Java.Lang.Object
        {
            protected ItemDecoration() { }
            protected ItemDecoration(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public virtual void GetItemOffsets(Rect outRect, View view, RecyclerView parent, State state) => outRect.Set(0, 0, 0, 0);
            public virtual void OnDraw(Canvas c, RecyclerView parent, State state) { }
        }

        [Register("androidx/recyclerview/widget/RecyclerView$OnFlingListener", DoNotGenerateAcw = true)]
        public abstract class OnFlingListener : Java.Lang.Object
        {
            protected OnFlingListener() { }
            protected OnFlingListener(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public abstract bool OnFling(int velocityX, int velocityY);
        }

        [Register("androidx/recyclerview/widget/RecyclerView$State", DoNotGenerateAcw = true)]
        public class State : Java.Lang.Object
        {
            public int ItemCount { get; internal set; }
        }

        [Register("androidx/recyclerview/widget/RecyclerView$LayoutParams", DoNotGenerateAcw = true)]
        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public LayoutParams(MarginLayoutParams source) : base(source) { }
            public LayoutParams(ViewGroup.LayoutParams source) : base(source) { }
            public LayoutParams(Context c, IAttributeSet attrs) : base(c, attrs) { }
        }
    }

    /// <summary>Animates item changes; nothing is drawn here, so it only keeps its settings.</summary>
    [Register("androidx/recyclerview/widget/SimpleItemAnimator", DoNotGenerateAcw = true)]
    public abstract class SimpleItemAnimator : Java.Lang.Object
    {
        public bool SupportsChangeAnimations { get; set; } = true;
    }

    [Register("androidx/recyclerview/widget/DefaultItemAnimator", DoNotGenerateAcw = true)]
    public class DefaultItemAnimator : SimpleItemAnimator
    {
    }

    [Register("androidx/recyclerview/widget/LinearLayoutManager", DoNotGenerateAcw = true)]
    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Horizontal = 0;
        public const int Vertical = 1;

        public LinearLayoutManager(Context context) : this(context, Vertical, false) { }

        /// <summary>
        /// reverseLayout is ignored and the orientation is not checked, unlike AndroidX, which
        /// keeps the flag and throws on an orientation other than Horizontal or Vertical.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout)
        {
            Orientation = orientation;
        }

        protected LinearLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual int Orientation { get; set; }
    }

    [Register("androidx/recyclerview/widget/GridLayoutManager", DoNotGenerateAcw = true)]
    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : this(context, spanCount, Vertical, false) { }

        /// <summary>
        /// spanCount is ignored here, unlike AndroidX, which lays items out in that many columns or
        /// rows and throws when it is below 1.
        /// </summary>
        public GridLayoutManager(Context context, int spanCount, int orientation, bool reverseLayout) : base(context, orientation, reverseLayout) { }

        protected GridLayoutManager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    [Register("androidx/recyclerview/widget/DividerItemDecoration", DoNotGenerateAcw = true)]
    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        /// <summary>
        /// The orientation is ignored and Drawable is only stored, unlike AndroidX, which takes the
        /// theme's list divider, leaves room for it after each item and draws it.
        /// </summary>
        public DividerItemDecoration(Context context, int orientation) { }

        public Android.Graphics.Drawables.Drawable Drawable { get; set; }
    }
}
