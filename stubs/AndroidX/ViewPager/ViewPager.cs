// Stand-in for the AndroidX ViewPager library (AndroidX.ViewPager.Widget) and its fragment adapter (AndroidX.Fragment.App.FragmentPagerAdapter).
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace AndroidX.ViewPager.Widget
{
    /// <summary>
    /// Pages from a PagerAdapter: the current page and its neighbours within the offscreen limit are made
    /// (InstantiateItem) when the adapter is set or the current item moves; page listeners and PageSelected
    /// hear each change of the current item. Pages once made stay.
    /// </summary>
    [Register("androidx/viewpager/widget/ViewPager", DoNotGenerateAcw = true)]
    public class ViewPager : ViewGroup
    {
        readonly Dictionary<int, Java.Lang.Object> _items = new Dictionary<int, Java.Lang.Object>();
        readonly List<IOnPageChangeListener> _listeners = new List<IOnPageChangeListener>();
        PagerAdapter _adapter;
        int _currentItem;

        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public event EventHandler<PageSelectedEventArgs> PageSelected;

        /// <summary>
        /// Stored as given, unlike ViewPager, whose setter raises a value below 1 to 1 and
        /// repopulates.
        /// </summary>
        public int OffscreenPageLimit { get; set; } = 1;
        public int PageMargin { get; set; }

        public virtual PagerAdapter Adapter
        {
            get => _adapter;
            set
            {
                if (_adapter != null)
                {
                    _adapter.Pager = null;
                    foreach (var item in _items)
                        _adapter.DestroyItem(this, item.Key, item.Value);
                    _items.Clear();
                    RemoveAllViews();
                }
                _adapter = value;
                _currentItem = 0;
                if (value != null)
                {
                    value.Pager = this;
                    Populate();
                }
            }
        }

        public virtual int CurrentItem
        {
            get => _currentItem;
            set => SetCurrentItem(value, false);
        }

        /// <summary>
        /// smoothScroll is ignored, and OnPageScrolled and OnPageScrollStateChanged are never
        /// called, unlike ViewPager, which reports scrolling to its listeners.
        /// </summary>
        public virtual void SetCurrentItem(int item, bool smoothScroll)
        {
            var count = _adapter?.Count ?? 0;
            if (count <= 0)
                return;
            item = Math.Max(0, Math.Min(item, count - 1));
            var changed = item != _currentItem;
            _currentItem = item;
            Populate();
            if (changed)
                DispatchPageSelected(item);
        }

        public void AddOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Add(listener);
        public void RemoveOnPageChangeListener(IOnPageChangeListener listener) => _listeners.Remove(listener);

        void DispatchPageSelected(int position)
        {
            foreach (var listener in _listeners.ToList())
                listener.OnPageSelected(position);
            PageSelected?.Invoke(this, new PageSelectedEventArgs(position));
        }

        internal void Populate()
        {
            var count = _adapter.Count;
            if (count <= 0)
                return;
            _currentItem = Math.Min(_currentItem, count - 1);
            var first = Math.Max(0, _currentItem - OffscreenPageLimit);
            var last = Math.Min(count - 1, _currentItem + OffscreenPageLimit);
            for (var position = first; position <= last; position++)
            {
                if (!_items.ContainsKey(position))
                    _items[position] = _adapter.InstantiateItem(this, position);
            }
            _adapter.FinishUpdate(this);
        }

        [Register("androidx/viewpager/widget/ViewPager$OnPageChangeListener", "", "AndroidX.ViewPager.Widget.ViewPager/IOnPageChangeListenerInvoker")]
        public interface IOnPageChangeListener : IJavaObject
        {
            void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels);
            void OnPageScrollStateChanged(int state);
            void OnPageSelected(int position);
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position) { Position = position; }
            public int Position { get; }
        }
    }

    [Register("androidx/viewpager/widget/PagerAdapter", DoNotGenerateAcw = true)]
    public abstract class PagerAdapter : Java.Lang.Object
    {
        protected PagerAdapter() { }
        protected PagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        internal ViewPager Pager { get; set; }

        public abstract int Count { get; }
        public abstract bool IsViewFromObject(View view, Java.Lang.Object @object);

        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position)
            => throw new Java.Lang.UnsupportedOperationException("Required method instantiateItem was not overridden");

        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
            => throw new Java.Lang.UnsupportedOperationException("Required method destroyItem was not overridden");

        public virtual void FinishUpdate(ViewGroup container) { }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;

        /// <summary>
        /// Only makes missing pages here, unlike ViewPager, which asks GetItemPosition about each
        /// page and may move or destroy it.
        /// </summary>
        public virtual void NotifyDataSetChanged() => Pager?.Populate();
    }
}

namespace AndroidX.Fragment.App
{
    /// <summary>Each page is a fragment added (tagged by pager id and position) into the pager.</summary>
    [Register("androidx/fragment/app/FragmentPagerAdapter", DoNotGenerateAcw = true)]
    public abstract class FragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        public const int BehaviorResumeOnlyCurrentFragment = 1;

        readonly FragmentManager _fragmentManager;
        FragmentTransaction _transaction;

        /// <summary>
        /// behavior is ignored, unlike AndroidX, where BehaviorResumeOnlyCurrentFragment holds
        /// every fragment but the current one at STARTED.
        /// </summary>
        protected FragmentPagerAdapter(FragmentManager fm, int behavior) { _fragmentManager = fm; }
        protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (container.Id == View.NoId)
                throw new Java.Lang.IllegalStateException("ViewPager with adapter " + this + " requires a view id");
            var tag = "android:switcher:" + container.Id + ":" + position;
            var fragment = _fragmentManager.FindFragmentByTag(tag);
            if (fragment != null)
                return fragment;
            fragment = GetItem(position);
            _transaction ??= _fragmentManager.BeginTransaction();
            _transaction.Add(container.Id, fragment, tag);
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            _transaction ??= _fragmentManager.BeginTransaction();
            // The fragment is removed here, unlike FragmentPagerAdapter, which only detaches it
            // and so keeps its state for when the page returns.
            _transaction.Remove((Fragment)@object);
        }

        public override void FinishUpdate(ViewGroup container)
        {
            _transaction?.CommitNowAllowingStateLoss();
            _transaction = null;
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;
    }
}
