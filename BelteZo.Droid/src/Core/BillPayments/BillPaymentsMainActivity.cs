/*
 * Hosts the bill payments screen: a title, plus a two-page pager with the all-bills fragment and
 * the history fragment, kept in step with a separate tab layout. Tab taps come back through
 * TabSelected, which moves the pager. On every resume, a tab request stored in the static
 * navigation parameters is applied to both the tab layout and the pager, then cleared. The
 * subscribe and unsubscribe overrides pair the child controls' event hooks with the listener
 * registration, and Cleanup calls the child controls' Cleanup before dropping the references.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.ViewPager2.Widget;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.ViewPagers;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using static BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Droid.Core.BillPayments
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BillPaymentsMainActivity : ActivityBase<BillPaymentsMainViewModel>, IC3ViewPagerTabLayoutListener
    {
        #region Public Properties

        protected override int LayoutId => Resource.Layout.Core_BillPayments_Main;

        protected override int StatusBarColorResourceId => Resource.Color.color_7f06009e;

        protected override string MainMenuItem => "/billpayments";

        #endregion

        #region Private Variables

        private TextView _titleTextView;
        private FragmentViewPager _fragmentViewPager;
        private C3ViewPagerTabLayout _tabLayout;

        #endregion

        #region Constructors

        public BillPaymentsMainActivity()
        {

        }

        public BillPaymentsMainActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Interfaces

        /// <summary>
        /// The tab layout calls this through the listener, and the index is the pager page index.
        /// Page 0 is BillPaymentsAllBillsFragment and page 1 is BillPaymentsHistoryFragment,
        /// following the array order in SetupViewPager.
        /// </summary>
        public void TabSelected(int tabIndex)
        {
            _fragmentViewPager?.SetCurrentItem(tabIndex, true);
        }

        #endregion

        #region Overrides

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.TitleTextView);
            _tabLayout = FindViewById<C3ViewPagerTabLayout>(Resource.Id.BillsViewPagerTabLayout);
            _fragmentViewPager = FindViewById<FragmentViewPager>(Resource.Id.BillsViewPager);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupViewPager();

            // This sets the localized title first. UpdateBindings and Title changes replace it
            // with ViewModel.Title.
            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("MainMenu_Bills"));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case "Title":

                    UIHelpers.SetText(_titleTextView, ViewModel?.Title);
                    break;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // This runs on every resume, so a request stored while another screen was in front
            // takes effect when this one returns.
            SelectTabFromNavigationParameters();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _fragmentViewPager?.SubscribeToViewEvents();
            _tabLayout?.SubscribeToViewEvents();
            // Registering this activity lets tab taps reach TabSelected. UnsubscribeFromViewEvents
            // removes it again so no taps arrive after unsubscribing.
            _tabLayout?.AddListener(this);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // The child controls are unhooked before the base class, the reverse of the subscribe
            // order.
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

            _titleTextView = null;

            base.Cleanup();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            UIHelpers.SetText(_titleTextView, ViewModel?.Title);
        }

        #endregion

        #region Helpers

        private void SetupViewPager()
        {
            // The fragment array order fixes the page indexes. It must line up with the order of
            // the two titles passed to _tabLayout.Setup, and both setups receive the same font,
            // color and drawable resources in the same order.
            _fragmentViewPager?.Setup(null,
                                      new FragmentBase[] { new BillPaymentsAllBillsFragment(), new BillPaymentsHistoryFragment() },
                                      null,
                                      Resource.Font.montserrat_bold,
                                      Resource.Color.color_7f060025,
                                      Resource.Drawable.edittext_background,
                                      Resource.Font.montserrat_light,
                                      Resource.Color.color_7f0600a3,
                                      Resource.Drawable.transparent,
                                      Resource.Layout.Core_ViewPagerTab,
                                      false);

            _tabLayout?.Setup(LocalizationHelpers.GetString("AllBills"),
                              LocalizationHelpers.GetString("BillStatus"),
                              Resource.Font.montserrat_bold,
                              Resource.Color.color_7f060025,
                              Resource.Drawable.edittext_background,
                              Resource.Font.montserrat_light,
                              Resource.Color.color_7f0600a3,
                              Resource.Drawable.transparent);
        }

        /// <summary>
        /// The static SelectedTopTab uses -1 as "no request", which keeps the page being shown (the
        /// left tab when nothing has been shown yet). The value is cast straight to C3ViewPagerTabs,
        /// so callers must store a valid tab value.
        /// </summary>
        private void SelectTabFromNavigationParameters()
        {
            var selectedTopTab = BelteZo.Models.NavigationServiceParameters.BillPayments.SelectedTopTab;

            if (selectedTopTab == -1)
            {
                // A -1 with the pager on page 1 keeps page 1. If no pager was found, the value of
                // C3ViewPagerTabs.Left is used.
                selectedTopTab = _fragmentViewPager?.CurrentItem ?? (int)C3ViewPagerTabs.Left;
            }

            _tabLayout?.SelectTab((C3ViewPagerTabs)selectedTopTab);

            // TabSelected moves the pager to the same index that the tab layout was just given.
            TabSelected(selectedTopTab);

            // Clearing the request means it is applied once. For example, a stored 1 selects tab 1
            // and page 1 and then becomes -1, so later resumes keep whatever page is showing.
            BelteZo.Models.NavigationServiceParameters.BillPayments.SelectedTopTab = -1;
        }

        #endregion
    }
}
