// Stand-in for the AndroidX ViewPager2 library (AndroidX.ViewPager2.Widget, AndroidX.ViewPager2.Adapter): one page at a time from a RecyclerView adapter.
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using RV = AndroidX.RecyclerView.Widget.RecyclerView;

namespace AndroidX.ViewPager2.Widget
{
    /// <summary>
    /// Shows the adapter's current item only: a view holder is created and bound for it and its view is the
    /// pager's child. Moving CurrentItem recycles the old page, binds the new one and tells the page change callbacks.
    /// </summary>
    [Register("androidx/viewpager2/widget/ViewPager2", DoNotGenerateAcw = true)]
    public sealed class ViewPager2 : ViewGroup
    {
        readonly List<OnPageChangeCallback> _callbacks = new List<OnPageChangeCallback>();
        RV.Adapter _adapter;
        RV.ViewHolder _page;
        int _currentItem;

        public ViewPager2(Context context) : base(context) { }
        public ViewPager2(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public RV.Adapter Adapter
        {
            get => _adapter;
            set
            {
                ShowPage(-1);
                // Adapter data changes are not observed in this stub, so a later
                // NotifyDataSetChanged leaves the shown page as it is, unlike AndroidX.
                _adapter = value;
                _currentItem = 0;
                if (value == null || value.ItemCount <= 0)
                    return;
                ShowPage(0);
                // the first page is reported once laid out, as the device does after the adapter is set
                new Handler(Looper.MainLooper).Post(() =>
                {
                    if (_adapter == value && _page != null)
                        DispatchPageSelected(_currentItem);
                });
            }
        }

        public int CurrentItem
        {
            get => _currentItem;
            set => SetCurrentItem(value, true);
        }

        /// <summary>
        /// smoothScroll is ignored in this stub: the page changes at once and OnPageScrolled and
        /// OnPageScrollStateChanged are never called, unlike AndroidX, which animates and reports
        /// scrolling.
        /// </summary>
        public void SetCurrentItem(int item, bool smoothScroll)
        {
            var count = _adapter?.ItemCount ?? 0;
            if (count <= 0)
                return;
            item = Math.Max(0, Math.Min(item, count - 1));
            if (item == _currentItem && _page != null)
                return;
            _currentItem = item;
            ShowPage(item);
            DispatchPageSelected(item);
        }

        public void RegisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Add(callback);
        public void UnregisterOnPageChangeCallback(OnPageChangeCallback callback) => _callbacks.Remove(callback);

        void DispatchPageSelected(int position)
        {
            foreach (var callback in _callbacks.ToList())
                callback.OnPageSelected(position);
        }

        void ShowPage(int position)
        {
            if (_page != null)
            {
                RemoveView(_page.ItemView);
                _adapter.OnViewRecycled(_page);
                _page = null;
            }
            if (position < 0)
                return;
            _page = _adapter.CreateViewHolder(this, _adapter.GetItemViewType(position));
            AddView(_page.ItemView, new LayoutParams(LayoutParams.MatchParent, LayoutParams.MatchParent));
            _adapter.BindViewHolder(_page, position);
        }

        [Register("androidx/viewpager2/widget/ViewPager2$OnPageChangeCallback", DoNotGenerateAcw = true)]
        public abstract class OnPageChangeCallback : Java.Lang.Object
        {
            protected OnPageChangeCallback() { }
            protected OnPageChangeCallback(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

            public virtual void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels) { }
            public virtual void OnPageSelected(int position) { }
            public virtual void OnPageScrollStateChanged(int state) { }
        }
    }
}

namespace AndroidX.ViewPager2.Adapter
{
    /// <summary>Each page is a fragment made by CreateFragment and placed in the page's frame; it is removed when its page goes.</summary>
    [Register("androidx/viewpager2/adapter/FragmentStateAdapter", DoNotGenerateAcw = true)]
    public abstract class FragmentStateAdapter : RV.Adapter
    {
        readonly FragmentManager _fragmentManager;
        readonly Dictionary<RV.ViewHolder, AndroidX.Fragment.App.Fragment> _shown = new Dictionary<RV.ViewHolder, AndroidX.Fragment.App.Fragment>();

        protected FragmentStateAdapter(FragmentActivity fragmentActivity) { _fragmentManager = fragmentActivity.SupportFragmentManager; }

        public abstract AndroidX.Fragment.App.Fragment CreateFragment(int p0);

        public override RV.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var frame = new FrameLayout(parent.Context) { LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent) };
            return new FragmentViewHolder(frame);
        }

        public override void OnBindViewHolder(RV.ViewHolder holder, int position)
        {
            RemoveFragment(holder);
            // Every bind makes a new fragment, and a recycled page's fragment state is dropped in
            // this stub, unlike AndroidX, which saves and restores it.
            var fragment = CreateFragment(position);
            _shown[holder] = fragment;
            _fragmentManager.AddInto(fragment, (ViewGroup)holder.ItemView, "f" + position);
        }

        public override void OnViewRecycled(RV.ViewHolder holder) => RemoveFragment(holder);

        void RemoveFragment(RV.ViewHolder holder)
        {
            if (_shown.Remove(holder, out var fragment))
                _fragmentManager.RemoveNow(fragment);
        }

        sealed class FragmentViewHolder : RV.ViewHolder
        {
            public FragmentViewHolder(FrameLayout container) : base(container) { }
        }
    }
}
