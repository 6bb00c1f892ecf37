// Stand-in for the Android platform (Android.Views.ViewGroup): a view holding child views.
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    [Register("android/view/ViewGroup", DoNotGenerateAcw = true)]
    public abstract partial class ViewGroup : View, IViewParent, IViewManager
    {
        readonly List<View> _children = new List<View>();

        protected ViewGroup(Context context) : base(context) { }
        protected ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        protected ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal IReadOnlyList<View> Children => _children;
        public int ChildCount => _children.Count;
        public virtual DescendantFocusability DescendantFocusability { get; set; }
        public Android.Animation.LayoutTransition LayoutTransition { get; set; }

        public virtual bool ClipToPadding { get; set; } = true;
        public virtual void SetClipToPadding(bool clipToPadding) => ClipToPadding = clipToPadding;

        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index) => AddView(child, index, child.LayoutParameters ?? GenerateDefaultLayoutParams());
        public virtual void AddView(View child, LayoutParams @params) => AddView(child, -1, @params);
        public virtual void AddView(View child, int width, int height) => AddView(child, -1, new LayoutParams(width, height));

        public virtual void AddView(View child, int index, LayoutParams @params)
        {
            if (child.Parent != null)
                throw new Java.Lang.IllegalStateException("The specified child already has a parent. You must call removeView() on the child's parent first.");
            child.LayoutParameters = @params;
            child.Parent = this;
            // An index past the end appends the child here, where Android throws
            // IndexOutOfBoundsException. On Android only a negative index means append.
            if (index < 0 || index > _children.Count)
                _children.Add(child);
            else
                _children.Insert(index, child);
            if (IsAttachedToWindow)
                child.AttachedToWindow(true);
            OnViewAdded(child);
        }

        public virtual void RemoveView(View view)
        {
            if (!_children.Remove(view))
                return;
            Detach(view);
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children.ToList())
                RemoveView(child);
        }

        void Detach(View view)
        {
            var attached = IsAttachedToWindow;
            view.Parent = null;
            if (attached)
                view.AttachedToWindow(false);
            OnViewRemoved(view);
        }

        /// <summary>
        /// This stub only replaces the params. Android throws IllegalArgumentException when the
        /// view is not a child or the params fail checkLayoutParams.
        /// </summary>
        public virtual void UpdateViewLayout(View view, LayoutParams @params) => view.LayoutParameters = @params;

        public virtual void OnViewAdded(View child) { }
        public virtual void OnViewRemoved(View child) { }

        internal override View FindViewTraversal(int id)
        {
            if (id != NoId && Id == id)
                return this;
            foreach (var child in _children)
            {
                var found = child.FindViewTraversal(id);
                if (found != null)
                    return found;
            }
            return null;
        }

        protected virtual LayoutParams GenerateDefaultLayoutParams() => new LayoutParams(LayoutParams.WrapContent, LayoutParams.WrapContent);
        /// <summary>
        /// Android's ViewGroup builds a plain LayoutParams here, while this stub gives a
        /// MarginLayoutParams.
        /// </summary>
        public virtual LayoutParams GenerateLayoutParams(IAttributeSet attrs) => new MarginLayoutParams(Context, attrs);

        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        public virtual void RequestDisallowInterceptTouchEvent(bool disallowIntercept) { }
        IViewParent IViewParent.Parent => Parent;

        /// <summary>
        /// Android declares onLayout abstract. This stub gives it an empty body, so no child is
        /// positioned.
        /// </summary>
        protected override void OnLayout(bool changed, int l, int t, int r, int b) { }

        [Register("android/view/ViewGroup$LayoutParams", DoNotGenerateAcw = true)]
        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int FillParent = -1;
            public const int WrapContent = -2;

            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height) { }

            public LayoutParams(Context c, IAttributeSet attrs)
            {
                var xml = attrs as LayoutXml.AttributeSet;
                // A missing layout_width or layout_height falls back to WrapContent here, where
                // Android throws.
                Width = xml?.Size("layout_width") ?? WrapContent;
                Height = xml?.Size("layout_height") ?? WrapContent;
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        [Register("android/view/ViewGroup$MarginLayoutParams", DoNotGenerateAcw = true)]
        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m)
                    SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
            }

            public MarginLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
            {
                if (attrs is LayoutXml.AttributeSet xml)
                {
                    var all = xml.Size("layout_margin");
                    // Start/left and end/right take priority over layout_margin here. On Android,
                    // layout_margin, when present, sets all four margins.
                    LeftMargin = xml.Size("layout_marginStart") ?? xml.Size("layout_marginLeft") ?? xml.Size("layout_marginHorizontal") ?? all ?? 0;
                    RightMargin = xml.Size("layout_marginEnd") ?? xml.Size("layout_marginRight") ?? xml.Size("layout_marginHorizontal") ?? all ?? 0;
                    TopMargin = xml.Size("layout_marginTop") ?? xml.Size("layout_marginVertical") ?? all ?? 0;
                    BottomMargin = xml.Size("layout_marginBottom") ?? xml.Size("layout_marginVertical") ?? all ?? 0;
                }
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    public enum DescendantFocusability
    {
    }

    [Register("android/view/ViewManager", "", "Android.Views.IViewManagerInvoker")]
    public interface IViewManager : IJavaObject
    {
        void AddView(View view, ViewGroup.LayoutParams @params);
        void UpdateViewLayout(View view, ViewGroup.LayoutParams @params);
        void RemoveView(View view);
    }
}
