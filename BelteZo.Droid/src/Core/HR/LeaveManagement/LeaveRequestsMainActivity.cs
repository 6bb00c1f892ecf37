/*
 * Hosts the leave requests screen as two pages, balance and history, in a FragmentViewPager driven
 * by a C3ViewPagerTabLayout. The activity registers itself as the tab layout's listener, so a tab
 * tap reaches TabSelected, which logs an analytics event and scrolls the pager to the same index.
 * OnResume applies a tab requested through the static NavigationServiceParameters and then resets
 * it to -1 so each request is used once. Subscriptions made in SubscribeToViewEvents are undone in
 * UnsubscribeFromViewEvents, and Cleanup releases both controls.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Biometric;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Core.Modules.HR.LeaveManagement;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.ViewPagers;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using Xamarin.Essentials;

namespace BelteZo.Droid.Core.HR.LeaveManagement
{
    /// <summary>
    /// The screen is locked to portrait orientation.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class LeaveRequestsMainActivity : ActivityBase<LeaveRequestsMainViewModel>, IC3ViewPagerTabLayoutListener
    {
        protected override int LayoutId => Droid.Resource.Layout.activity_leaverequests_main;
        protected override int StatusBarColorResourceId => Resource.Color.c3_white_accent_topbar;

        private FragmentViewPager _fragmentViewPager;
        private C3ViewPagerTabLayout _tabLayout;

        public LeaveRequestsMainActivity() : base()
        {
        }

        /// <summary>
        /// Tab index and pager page index are the same number, so fragment order in SetupViewPager
        /// must match the tab order.
        /// </summary>
        public void TabSelected(int tabIndex)
        {
            // Every index other than the history tab logs the balance event.
            string eventName = "hr_leaverequest_mybalancetab";
            if (tabIndex == LeaveRequestsMainTabs.History)
            {
                eventName = "hr_leaverequest_myhistorytab";
            }
            // If the tracker resolves to null, logging is skipped and the tab still changes.
            BelteZo.Base.Bootstrap.Container.Current.Resolve<IEventTrackingManager>()?.Log(eventName, null);

            // true requests an animated scroll to the page.
            _fragmentViewPager?.SetCurrentItem(tabIndex, true);
        }

        protected override void FindControls()
        {
            base.FindControls();
            _fragmentViewPager = FindViewById<FragmentViewPager>(Droid.Resource.Id.leaverequests_main_viewpager_viewpager);
            _tabLayout = FindViewById<C3ViewPagerTabLayout>(Droid.Resource.Id.leaverequests_main_viewpager_tablayout);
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
            // Added after the controls subscribe and removed again in UnsubscribeFromViewEvents.
            _tabLayout?.AddListener(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
            SelectTabFromNavigationParameters();
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _tabLayout?.UnsubscribeFromViewEvents();
            _tabLayout?.RemoveListener(this);
            _fragmentViewPager?.UnsubscribeFromViewEvents();

            base.UnsubscribeFromViewEvents();
        }

        protected override void Cleanup()
        {
            _tabLayout?.Cleanup();
            _tabLayout = null;
            _fragmentViewPager?.Cleanup();
            _fragmentViewPager = null;
            base.Cleanup();
        }

        private void SetupViewPager()
        {
            // Page 0 is the balance fragment and page 1 the history fragment; the same six font,
            // color and drawable resources are passed to the tab layout below so both controls
            // style tabs alike.
            _fragmentViewPager?.Setup(null, new BelteZo.Droid.Base.FragmentBase[]
            {
                new LeaveRequestBalanceFragment(),
                new LeaveRequestHistoryFragment()
            },
            null,
            Droid.Resource.Font.font_bold,
            Droid.Resource.Color.c3_dark_primary,
            Droid.Resource.Drawable.toolbar_bg_active,
            Droid.Resource.Font.font_regular,
            Droid.Resource.Color.c3_white_primary,
            Droid.Resource.Drawable.toolbar_chatbtnbg_unactive,
            Droid.Resource.Layout.listitem_tablayout_viewpager,
            false);

            _tabLayout?.Setup(LocalizationHelpers.GetString("LeaveRequests_MyBalance"),
                                 LocalizationHelpers.GetString("LeaveRequests_LeaveHistory"),
                                 Droid.Resource.Font.font_bold,
                                 Droid.Resource.Color.c3_dark_primary,
                                 Droid.Resource.Drawable.toolbar_bg_active,
                                 Droid.Resource.Font.font_regular,
                                 Droid.Resource.Color.c3_white_primary,
                                 Droid.Resource.Drawable.toolbar_chatbtnbg_unactive);
            // Starts on the left tab; OnResume may then switch to a requested tab.
            _tabLayout?.SelectTab(C3ViewPagerTabs.Left);
        }

        private void SelectTabFromNavigationParameters()
        {
            // -1 means no tab was requested, so the current tab is kept.
            int index = NavigationServiceParameters.LeaveRequests_SelectedTopTab;
            if (index == -1)
            {
                return;
            }
            // The stored index is cast straight to C3ViewPagerTabs, so it must match that enum's
            // numbering; TabSelected then logs and moves the pager.
            _tabLayout?.SelectTab((C3ViewPagerTabs)index);
            TabSelected(index);

            // Reset after use so a later resume, such as returning from another screen, keeps the
            // tab the user is on.
            NavigationServiceParameters.LeaveRequests_SelectedTopTab = -1;
        }
    }
}
