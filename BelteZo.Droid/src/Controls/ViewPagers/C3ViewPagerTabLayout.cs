/*
 * Two-tab header whose left and right TextViews come from an inflated layout. Construction
 * inflates the layout and finds the tabs. Setup then sets the labels, hides tabs with blank
 * labels, and resolves the selected and unselected fonts, colours and backgrounds. SelectTab
 * restyles both tabs. A click on a labelled tab selects it and tells each listener the index, 0
 * for left and 1 for right. Setup must come before SelectTab, because the styles are stored there.
 * Cleanup drops listeners, views and the context.
 */
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Droid.Helpers;
using System.Collections.Generic;

namespace BelteZo.Droid.Controls.ViewPagers
{
    public class C3ViewPagerTabLayout : ConstraintLayout
    {
        /// <summary>
        /// Created on the first AddListener; it is null before then and after Cleanup. Duplicates
        /// are allowed, so a listener added twice is notified twice per click.
        /// </summary>
        private List<IC3ViewPagerTabLayoutListener> _listeners;
        private Context _context;

        private TextView _tabLeft;
        private TextView _tabRight;

        private string _tabTextLeft;
        private string _tabTextRight;

        private Typeface _selectedTypeface;
        private Color _selectedTextColor;
        private int _selectedBackgroundResource;
        private Typeface _unselectedTypeface;
        private Color _unselectedTextColor;
        private int _unselectedBackgroundResource;

        /// <summary>
        /// This JNI constructor does not call Init, so the tab fields stay null for instances
        /// created this way.
        /// </summary>
        protected C3ViewPagerTabLayout(System.IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
       : base(javaReference, transfer)
        {
        }

        public C3ViewPagerTabLayout(Context context)
            : this(context, null)
        {
        }

        public C3ViewPagerTabLayout(Context context, IAttributeSet attrs)
            : this(context, attrs, 0)
        {
        }

        public C3ViewPagerTabLayout(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            // The label fields are still null here, so Init hides both tabs until Setup supplies
            // non-blank labels.
            Init(context);
        }

        internal void SubscribeToViewEvents()
        {
            // Unsubscribing first keeps a repeated call from binding a second handler per tab,
            // provided UnbindClick removes what BindClick added.
            UnsubscribeFromViewEvents();

            UIHelpers.BindClick(_tabLeft, TableftClick);

            UIHelpers.BindClick(_tabRight, TabRightClick);
        }

        internal void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_tabLeft, TableftClick);

            UIHelpers.UnbindClick(_tabRight, TabRightClick);
        }

        /// <summary>
        /// Fonts and colours are resolved once here. A text colour id below zero falls back to
        /// transparent for selected and greymed for unselected, so -1 gives a transparent selected
        /// text colour. Background ids of zero or less are stored, but SetTabSelected then leaves
        /// the background unchanged.
        /// </summary>
        internal void Setup(string tabTextLeft, string tabTextRight, int selectedTabTextTypeface = Resource.Font.Montserrat_Medium, int selectedTabTextColorResource = Resource.Color.white, int selectedTabBackgroundResource = Resource.Drawable.p_5_c_19_r_4_rmns, int unselectedTabTextTypeface = Resource.Font.Montserrat_Regular, int unselectedTabTextColorResource = Resource.Color.greymed, int unselectedTabBackgroundResource = Resource.Drawable.rounded_background_white)
        {
            _tabTextLeft = tabTextLeft;
            _tabTextRight = tabTextRight;

            UIHelpers.SetText(_tabLeft, _tabTextLeft);
            UIHelpers.SetVisible(_tabLeft, !string.IsNullOrWhiteSpace(_tabTextLeft));

            UIHelpers.SetText(_tabRight, _tabTextRight);
            UIHelpers.SetVisible(_tabRight, !string.IsNullOrWhiteSpace(_tabTextRight));

            _selectedBackgroundResource = selectedTabBackgroundResource;
            _selectedTypeface = FontHelpers.GetFont(_context, selectedTabTextTypeface);
            _selectedTextColor = ResourceHelpers.GetColor(_context, selectedTabTextColorResource >= 0 ? selectedTabTextColorResource : Resource.Color.transparent);

            _unselectedBackgroundResource = unselectedTabBackgroundResource;
            _unselectedTypeface = FontHelpers.GetFont(_context, unselectedTabTextTypeface);
            _unselectedTextColor = ResourceHelpers.GetColor(_context, unselectedTabTextColorResource >= 0 ? unselectedTabTextColorResource : Resource.Color.greymed);
        }

        internal void SelectTab(C3ViewPagerTabs tab)
        {
            // The keyboard is hidden on every selection, including calls that do not come from a
            // click.
            KeyboardHelper.HideSoftKeyboard();

            // Selecting Left styles the left tab as selected and the right tab as unselected in
            // one call, and Right does the reverse.
            SetTabSelected(_tabLeft, tab == C3ViewPagerTabs.Left);
            SetTabSelected(_tabRight, tab == C3ViewPagerTabs.Right);
        }

        internal void Cleanup()
        {
            // After Cleanup, both tab fields are null, so SelectTab's restyling returns early. The
            // listener list is also null, so clicks notify no one.
            CleanupListeners();

            _selectedTypeface = null;
            _unselectedTypeface = null;

            _tabLeft = null;
            _tabRight = null;

            _context = null;
        }

        internal void AddListener(IC3ViewPagerTabLayoutListener listener)
        {
            if (listener == null)
            {
                return;
            }
            if (_listeners == null)
            {
                _listeners = new List<IC3ViewPagerTabLayoutListener>();
            }
            _listeners.Add(listener);
        }

        internal void RemoveListener(IC3ViewPagerTabLayoutListener listener)
        {
            if (listener == null)
            {
                return;
            }
            // List.Remove drops only the first matching entry, so a listener added twice stays
            // registered once.
            _listeners?.Remove(listener);
        }

        #region Privates

        private void Init(Context context)
        {
            _context = context;

            if (context.GetSystemService(Context.LayoutInflaterService) is LayoutInflater inflater)
            {
                // Inflating with attachToRoot true makes the layout's views children of this
                // control, which is why FindViewById below finds the tabs.
                inflater.Inflate(Resource.Layout.c_viewpager_tab_layout, this, true);
            }

            _tabLeft = FindViewById<TextView>(Resource.Id.tabLeft);
            UIHelpers.SetText(_tabLeft, _tabTextLeft);
            UIHelpers.SetVisible(_tabLeft, !string.IsNullOrWhiteSpace(_tabTextLeft));

            _tabRight = FindViewById<TextView>(Resource.Id.tabRight);
            UIHelpers.SetText(_tabRight, _tabTextRight);
            UIHelpers.SetVisible(_tabRight, !string.IsNullOrWhiteSpace(_tabTextRight));
        }

        private void TableftClick(object sender, System.EventArgs e)
        {
            // A tab with a blank label is hidden and also ignores clicks, so no selection or
            // notification happens.
            if (string.IsNullOrWhiteSpace(_tabTextLeft))
            {
                return;
            }

            SelectTab(C3ViewPagerTabs.Left);

            // When the list is null, the lifted comparison i < null is false, so the loop does not
            // run.
            for (var i = 0; i < _listeners?.Count; i++)
            {
                _listeners[i]?.TabSelected(0);
            }
        }

        private void TabRightClick(object sender, System.EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(_tabTextRight))
            {
                return;
            }

            SelectTab(C3ViewPagerTabs.Right);

            for (var i = 0; i < _listeners?.Count; i++)
            {
                _listeners[i]?.TabSelected(1);
            }
        }

        private void SetTabSelected(TextView tabTextView, bool selected)
        {
            if (tabTextView == null)
            {
                return;
            }

            // Before Setup, the colours are the default Color and the typefaces are null.
            tabTextView.SetTextColor(selected ? _selectedTextColor : _unselectedTextColor);
            tabTextView.Typeface = selected ? _selectedTypeface : _unselectedTypeface;

            if (selected)
            {
                // A resource id of zero or less keeps whatever background the tab already has.
                if (_selectedBackgroundResource > 0)
                {
                    tabTextView.Background = ResourceHelpers.GetDrawable(_context, _selectedBackgroundResource);
                }
            }
            else
            {
                if (_unselectedBackgroundResource > 0)
                {
                    tabTextView.Background = ResourceHelpers.GetDrawable(_context, _unselectedBackgroundResource);
                }
            }
        }

        private void CleanupListeners()
        {
            for (var i = 0; i < _listeners?.Count; i++)
            {
                RemoveListener(_listeners[i]);
            }
            // Setting the list to null at the end means a later AddListener starts a new list.
            _listeners = null;
        }

        #endregion
    }
}
