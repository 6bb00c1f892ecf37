/*
 * Runs a two-page money transfer screen: a fragment pager with paging disabled, steered by a
 * separate two-tab layout. Taps on the tab layout reach TabSelected through the listener
 * registered in SubscribeToViewEvents, and TabSelected moves the pager to the same index. On every
 * resume, a static navigation parameter can choose the starting tab, and it is reset to -1 after
 * use so it applies only once. Activity results are handed to the fragment on the page being
 * shown.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Widget;
using AndroidX.Fragment.App;
using BelteZo.Core.Modules.MainMenu;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.ViewPagers;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;

namespace BelteZo.Droid.Core.MoneyTransfer.DirectTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class DirectTransferMainActivity : ActivityBase<DirectTransferMainViewModel>, IC3ViewPagerTabLayoutListener
    {
        #region Fields

        private FragmentViewPager _fragmentViewPager;
        private C3ViewPagerTabLayout _tabLayout;
        private TextView _titleTextView;

        #endregion

        #region Constructors

        public DirectTransferMainActivity()
        {
        }
        /// <summary>
        /// The .NET for Android runtime uses this constructor to wrap an existing Java instance, so
        /// it must stay alongside the parameterless one.
        /// </summary>
        public DirectTransferMainActivity(nint handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {

        }

        #endregion

        #region Override Properties

        protected override int LayoutId => Resource.Layout.DirectTransferMainActivity;

        protected override int GetToolbarLayoutId() => Resource.Layout.SynoTiaToolbarLayout;

        protected override int StatusBarColorResourceId => Resource.Color.C3BlueColor;

        #endregion

        #region Methods

        public void TabSelected(int tabIndex)
        {
            // Null-conditional, so a tab event arriving after Cleanup has cleared the pager does
            // nothing.
            _fragmentViewPager?.SetCurrentItem(tabIndex, true);
        }

        #endregion

        #region Override Methods

        protected override void OnResume()
        {
            base.OnResume();

            // Runs on every resume rather than once, so a tab requested by another screen while
            // this one was in the background is applied on return.
            SelectTabFromNavigationParameters();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // A missing view model passes a null title to the text view.
            _titleTextView.SetText(ViewModel?.Title);
        }

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _fragmentViewPager = FindViewById<FragmentViewPager>(Resource.Id.fragmentViewPager);
            _tabLayout = FindViewById<C3ViewPagerTabLayout>(Resource.Id.tabLayout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupViewPager();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _fragmentViewPager?.SubscribeToViewEvents();
            _tabLayout?.SubscribeToViewEvents();
            // Registering this activity as a listener is what routes tab taps to TabSelected;
            // RemoveListener in UnsubscribeFromViewEvents undoes it.
            _tabLayout?.AddListener(this);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Child controls are unsubscribed before the base call, the reverse of the subscribe
            // order.
            _tabLayout?.UnsubscribeFromViewEvents();
            _tabLayout?.RemoveListener(this);
            _fragmentViewPager?.UnsubscribeFromViewEvents();

            base.UnsubscribeFromViewEvents();
        }

        protected override void Cleanup()
        {
            // Each control is cleaned up before its reference is dropped, and base.Cleanup runs
            // last.
            _tabLayout?.Cleanup();
            _tabLayout = null;

            _fragmentViewPager?.Cleanup();
            _fragmentViewPager = null;

            _titleTextView = null;

            base.Cleanup();
        }
        protected override void OnActivityResult(int requestCode, [Android.Runtime.GeneratedEnum] Result resultCode, Intent data)
        {
            // Results are only forwarded when the pager's adapter is a FragmentViewPagerAdapter;
            // otherwise they are dropped here.
            if (_fragmentViewPager?.Adapter is FragmentViewPagerAdapter adapter)
            {
                // The fragment is looked up by the pager's current index, so only the visible page
                // receives the result.
                var currentFragment = adapter.GetItem(_fragmentViewPager.CurrentItem);
                // The result code is cast to int to match the fragment's overload.
                currentFragment.OnActivityResult(requestCode, (int)resultCode, data);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// The pager is given no tab layout or tabs of its own; the separate tab layout is set up
        /// afterwards with the same colours and backgrounds so both controls look the same.
        /// </summary>
        private void SetupViewPager()
        {
            // Fragment order fixes the tab indexes: 0 is beneficiaries, 1 is transfer status,
            // matching tabTextLeft and tabTextRight below.
            _fragmentViewPager?.Setup(tabLayout: null,
                      fragments: new FragmentBase[]
                      {
                        new DirectTransfer.DirectTransferBeneficiariesFragment(),
                        new MoneyTransferHistoryFragment(),
                      },
                      tabs: null,
                      unselectedTabTextColorResource: Resource.Color.C3BlueColor,
                      unselectedTabBackgroundResource: Resource.Drawable.button_back_white,
                      selectedTabTextColorResource: Resource.Color.BlueC20Color,
                      selectedTabBackgroundResource: Resource.Drawable.button_back_blue,
                      tabLayoutId: Resource.Layout.FlagImageView,
                      isPagingEnabled: false);

            // The left and right texts map to tab indexes 0 and 1 of the pager.
            _tabLayout?.Setup(tabTextLeft: LocalizationHelpers.GetString("MyBeneficiaries"),
                                           tabTextRight: LocalizationHelpers.GetString("TransferStatus"),
                                           unselectedTabTextColorResource: Resource.Color.C3BlueColor,
                                           unselectedTabBackgroundResource: Resource.Drawable.button_back_white,
                                           selectedTabTextColorResource: Resource.Color.BlueC20Color,
                                           selectedTabBackgroundResource: Resource.Drawable.button_back_blue);
        }

        private void SelectTabFromNavigationParameters()
        {
            // -1 means no tab was requested, and the page being shown is kept (the first tab when
            // nothing has been shown yet).
            var selectedTab = BelteZo.Models.NavigationServiceParameters.MoneyTransfer.C3ToC3_SelectedTopTab;
            if (selectedTab == -1)
            {
                // With no current pager the left tab is used; for example, a value of 1 skips this
                // branch, selects the right tab and shows page 1.
                selectedTab = _fragmentViewPager?.CurrentItem ?? (int)C3ViewPagerTabs.Left;
            }
            // The integer is cast straight to the tab enum, so it must be a valid tab index.
            _tabLayout?.SelectTab((C3ViewPagerTabs)selectedTab);
            // Called directly so the pager follows the selection whether or not SelectTab notifies
            // listeners.
            TabSelected(selectedTab);

            // Resetting to -1 consumes the request, so the next resume keeps whatever page is
            // shown.
            BelteZo.Models.NavigationServiceParameters.MoneyTransfer.C3ToC3_SelectedTopTab = -1;
        }

        #endregion
    }
}
