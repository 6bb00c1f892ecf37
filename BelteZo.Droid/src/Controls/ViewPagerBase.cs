/*
 * Abstract ViewPager that can block swiping and styles the tabs of a linked TabLayout through
 * custom header views whose typeface, text color and background switch on selection. A subclass
 * calls Setup from one of the context constructors. Setup resolves the styles, calls the
 * SetupAdapter hook so the subclass can attach its adapter, binds the TabLayout, then styles every
 * tab with the first one selected. The Subscribe methods attach the tab and page handlers after
 * first detaching them. Cleanup drops the stored resources and references.
 */
namespace BelteZo.Droid.Controls
{
    using System;
    using Android.Content;
    using Android.Graphics;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using AndroidX.ViewPager.Widget;
    using Google.Android.Material.Tabs;
    using BelteZo.Droid.Base;
    using BelteZo.Droid.Helpers;

    public abstract class ViewPagerBase : ViewPager
    {
        #region Private Fields

        /// <summary>
        /// Read by both touch overrides. It starts true, but Setup sets it from its own argument,
        /// which defaults to false.
        /// </summary>
        private bool _isPagingEnabled = true;

        private Context _context;

        private TabLayout _tabLayout;
        private int _tabLayoutId;
        private string[] _tabs;

        private Typeface _selectedTypeface;
        private Color _selectedTextColor;
        private int _selectedBackgroundResource;

        private Typeface _unselectedTypeface;
        private Color _unselectedTextColor;
        private int _unselectedBackgroundResource;

        #endregion Private Fields

        #region Constructors

        /// <summary>
        /// Constructor the runtime uses to wrap an existing Java object. It leaves _context null,
        /// so Setup then returns without doing anything.
        /// </summary>
        public ViewPagerBase(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected ViewPagerBase(Context context) : base(context)
        {
            _isPagingEnabled = true;
            // The cast throws if the context is not an ActivityBase.
            _context = (ActivityBase)context;
        }

        protected ViewPagerBase(Context context, IAttributeSet attributes) : base(context, attributes)
        {
            _isPagingEnabled = true;
            _context = (ActivityBase)context;
        }

        #endregion Constructors

        #region Public Methods

        public override bool OnTouchEvent(MotionEvent e)
        {
            // While disabled this returns false, so the pager neither intercepts nor consumes the
            // touch: swipes stop changing pages and child views still get their touches.
            return _isPagingEnabled && base.OnTouchEvent(e);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            return _isPagingEnabled && base.OnInterceptTouchEvent(ev);
        }

        #endregion Public Methods

        #region Protected Methods

        protected void Setup(
            TabLayout tabLayout,
            string[] tabs,
            int selectedTabTextTypeface = Resource.Font.montserrat_bold,
            int selectedTabTextColorResource = Resource.Color.text_primary,
            int selectedTabBackgroundResource = Resource.Drawable.tab_selected,
            int unselectedTabTextTypeface = Resource.Font.montserrat_light,
            int unselectedTabTextColorResource = Resource.Color.white,
            int unselectedTabBackgroundResource = Resource.Drawable.tab_deselected,
            int tabLayoutId = Resource.Layout.Layout_Tab_Header,
            bool isPagingEnabled = false)
        {
            // Without a context, which is the case after the handle constructor or after Cleanup,
            // resources can't be read, so nothing is set up.
            if (_context == null)
            {
                return;
            }

            // Colors
            _selectedBackgroundResource = selectedTabBackgroundResource;
            _selectedTypeface = _context.GetFont(selectedTabTextTypeface);
            // A negative color resource id falls back to c3_grey. The unselected color below falls
            // back to white instead.
            _selectedTextColor = ResourceHelpers.GetColor(_context, selectedTabTextColorResource >= 0 ? selectedTabTextColorResource : Resource.Color.c3_grey);

            _unselectedBackgroundResource = unselectedTabBackgroundResource;
            _unselectedTypeface = _context.GetFont(unselectedTabTextTypeface);
            _unselectedTextColor = ResourceHelpers.GetColor(_context, unselectedTabTextColorResource >= 0 ? unselectedTabTextColorResource : Resource.Color.white);

            // Paging
            _isPagingEnabled = isPagingEnabled;

            // Adapter
            _tabs = tabs;
            _tabLayout = tabLayout;
            _tabLayoutId = tabLayoutId;

            // Order matters here: the adapter must exist before SetupWithViewPager builds tabs
            // from it, and SetupTabs then styles the tabs it created.
            SetupAdapter(_context);
            _tabLayout?.SetupWithViewPager(this, true);
            SetupTabs();
        }

        public void SetCanSwipe(bool canSwipe)
        {
            _isPagingEnabled = canSwipe;
        }

        public void SubscribeToTabLayoutEvents()
        {
            // Detaching first keeps repeated calls from attaching the same handler twice. Removing
            // a handler that was never attached does nothing.
            UnsubscribeFromTabLayoutEvents();

            if (_tabLayout != null)
            {
                _tabLayout.TabSelected += OnTabLayoutSelected;
                _tabLayout.TabUnselected += OnTabLayoutUnselected;
            }
        }

        public void UnsubscribeFromTabLayoutEvents()
        {
            if (_tabLayout != null)
            {
                _tabLayout.TabSelected -= OnTabLayoutSelected;
                _tabLayout.TabUnselected -= OnTabLayoutUnselected;
            }
        }

        public void SubscribeToViewEvents()
        {
            UnsubscribeFromViewEvents();

            SubscribeToTabLayoutEvents();

            PageSelected += OnPageSelected;
        }

        public void UnsubscribeFromViewEvents()
        {
            UnsubscribeFromTabLayoutEvents();

            PageSelected -= OnPageSelected;
        }

        /// <summary>
        /// Event handlers are not detached here, and once _tabLayout is null
        /// UnsubscribeFromTabLayoutEvents can no longer reach it, so unsubscribe before calling
        /// this.
        /// </summary>
        public virtual void Cleanup()
        {
            _selectedTypeface = null;
            _unselectedTypeface = null;

            _tabLayout = null;
            _context = null;

            _tabs = null;
        }

        #endregion Public Methods

        #region Protected Methods

        /// <summary>
        /// Empty by default. Subclasses override it to attach their adapter, and it runs inside
        /// Setup before the TabLayout is bound.
        /// </summary>
        protected virtual void SetupAdapter(Context context)
        {
        }

        #endregion Protected Methods

        #region Private Methods

        private void SetupTabs()
        {
            var tabsCount = _tabLayout?.TabCount ?? 0;

            for (var tabIndex = 0; tabIndex < tabsCount; tabIndex++)
            {
                var tab = _tabLayout.GetTabAt(tabIndex);
                SetupTab(tab, tabIndex);
                // Only the first tab gets the selected style, matching the pager's starting page
                // 0.
                SelectTab(tab, tabIndex == 0);
            }
        }

        private void SetupTab(TabLayout.Tab tab, int tabIndex)
        {
            // Each tab gets the header layout as its custom view, and the text and background
            // lookups rely on that layout's ids.
            tab?.SetCustomView(_tabLayoutId);
            SetupTabText(tab, tabIndex);
        }

        private void SetupTabText(TabLayout.Tab tab, int tabIndex)
        {
            var tabsCount = _tabs?.Length ?? 0;

            // Tabs past the end of the titles array keep the text from the header layout.
            if (tabIndex >= 0 && tabIndex < tabsCount)
            {
                var tabNameTextView = tab.CustomView?.FindViewById<TextView>(Resource.Id.tab_header_tabname_textview);
                tabNameTextView.SetText(_tabs[tabIndex]);
            }
        }

        private void OnTabLayoutSelected(object sender, TabLayout.TabSelectedEventArgs e)
        {
            // Hides the on-screen keyboard whenever a tab is selected.
            KeyboardHelper.HideSoftKeyboard();
            SelectTab(e.Tab, true);
        }

        private void OnTabLayoutUnselected(object sender, TabLayout.TabUnselectedEventArgs e)
        {
            SelectTab(e.Tab, false);
        }

        private void SelectTab(TabLayout.Tab tab, bool selected)
        {
            var customView = tab?.CustomView;

            if (customView == null)
            {
                return;
            }

            var tabBackground = customView.FindViewById<LinearLayout>(Resource.Id.tab_header_background_linearlayout);
            var tabNameTextView = customView.FindViewById<TextView>(Resource.Id.tab_header_tabname_textview);

            if (tabNameTextView != null)
            {
                tabNameTextView.SetTextColor(selected ? _selectedTextColor : _unselectedTextColor);
                tabNameTextView.Typeface = selected ? _selectedTypeface : _unselectedTypeface;
            }

            // A resource id of 0 or less leaves that state's current background unchanged.
            if (selected && _selectedBackgroundResource > 0)
            {
                tabBackground.Background = ResourceHelpers.GetDrawable(_context, _selectedBackgroundResource);
            }
            else if (!selected && _unselectedBackgroundResource > 0)
            {
                tabBackground.Background = ResourceHelpers.GetDrawable(_context, _unselectedBackgroundResource);
            }
        }

        private void OnPageSelected(object sender, PageSelectedEventArgs e)
        {
            OnPageSelected(e.Position);
        }

        /// <summary>
        /// Hook for subclasses, called with the new page index each time PageSelected fires while
        /// subscribed.
        /// </summary>
        protected virtual void OnPageSelected(int position)
        {
        }

        #endregion Private Methods
    }
}
