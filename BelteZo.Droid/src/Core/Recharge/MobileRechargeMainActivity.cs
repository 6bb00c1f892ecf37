/*
 * Hosts the mobile recharge screen: a two-tab layout over a two-page fragment pager, with
 * beneficiaries on the first page and history on the second. The pages are built only when the
 * view model reports a change to EnableMobileRechargeBeneficiariesV2, and that flag picks either
 * the V2 or the older beneficiaries fragment. Tab taps reach TabSelected through the listener and
 * move the pager. On every resume, a tab requested through NavigationServiceParameters is applied
 * once and then reset. Activity results are passed on to any V2 beneficiaries fragment.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.ViewPagers;
using BelteZo.Droid.Core.MobileRecharge;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using System.Collections.Generic;
using Fragment = AndroidX.Fragment.App.Fragment;

namespace BelteZo.Droid.Core.Recharge
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MobileRechargeMainActivity : ActivityBase<MobileRechargeMainViewModel>, IC3ViewPagerTabLayoutListener
    {
        #region Private Variables

        private FragmentViewPager _fragmentViewPager;

        private C3ViewPagerTabLayout _tabLayout;

        private TextView _titleTextView;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.activity_mobile_recharge_main;

        protected override int StatusBarColorResourceId => Resource.Color.colorPrimaryDarkV2;

        protected override string MainMenuItem => "/mobilerecharge";
        #endregion

        #region Constructor

        /// <summary>
        /// Android calls this parameterless constructor when it starts the activity; the second one
        /// lets the runtime wrap an existing Java instance.
        /// </summary>
        public MobileRechargeMainActivity()
        {
        }

        public MobileRechargeMainActivity(System.IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }
        #endregion

        #region Methods

        #region IC3ViewPagerTabLayoutListener

        /// <summary>
        /// The tab layout calls this as its listener callback, and the navigation-parameter path
        /// also calls it directly, so both paths move the pager the same way.
        /// </summary>
        public void TabSelected(int tabIndex)
        {
            _fragmentViewPager?.SetCurrentItem(tabIndex, true);
        }

        #endregion

        protected override void FindControls()
        {
            base.FindControls();

            _tabLayout = FindViewById<C3ViewPagerTabLayout>(Resource.Id.tabLayout);
            _fragmentViewPager = FindViewById<FragmentViewPager>(Resource.Id.fragmentViewPager);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _titleTextView.SetText(LocalizationHelpers.GetString("MobileRecharge"));
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The pager and the tab layout get their own subscribe calls before this activity
            // registers as the tab listener; UnsubscribeFromViewEvents undoes these before calling
            // base.
            _fragmentViewPager?.SubscribeToViewEvents();

            _tabLayout?.SubscribeToViewEvents();
            _tabLayout?.AddListener(this);
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs on every resume, so a tab requested before returning to this screen is applied
            // then.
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
            // Each control's own Cleanup runs before its field is cleared; later ?. calls on these
            // fields then do nothing.
            _tabLayout?.Cleanup();
            _tabLayout = null;

            _fragmentViewPager?.Cleanup();
            _fragmentViewPager = null;

            _titleTextView = null;

            base.Cleanup();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // SetupViewPager is called only from here, so nothing is placed in the pager before
            // this change arrives.
            if (propertyName == nameof(MobileRechargeMainViewModel.EnableMobileRechargeBeneficiariesV2))
            {
                SetupViewPager();
            }
        }

        private void SetupViewPager()
        {
            FragmentBase[] fragments;

            // The flag swaps only the first page; the history page is the same either way, and
            // each change creates a fresh set of fragments.
            if (ViewModel.EnableMobileRechargeBeneficiariesV2)
            {
                fragments = new FragmentBase[] { new MobileRechargeBeneficiariesV2Fragment(), new MobileRechargeHistoryFragment() };
            }
            else
            {
                fragments = new FragmentBase[] { new MobileRechargeBeneficiariesFragment(), new MobileRechargeHistoryFragment() };
            }

            _fragmentViewPager?.Setup
            (
                null,
                fragments,
                null,
                Resource.Font.font_bold,
                Resource.Color.mobileRechargeMainFragmentViewPagerColor,
                Resource.Drawable.rounded_mobile_recharge_main_fragment_active_indicator,
                Resource.Font.font_regular,
                Resource.Color.mobileRechargeMainFragmentInactiveIndicatorColor,
                Resource.Drawable.rounded_mobile_recharge_main_fragment_inactive_indicator,
                Resource.Layout.fragment_mobile_recharge_main_feature_card,
                false
            );

            // Tab titles follow the fragment order: recharge on the left over the beneficiaries
            // page, history on the right.
            _tabLayout?.Setup(LocalizationHelpers.GetString("MainMenu_Recharge"),
                              LocalizationHelpers.GetString("History"),
                              Resource.Font.font_bold,
                              Resource.Color.mobileRechargeMainFragmentViewPagerColor,
                              Resource.Drawable.rounded_mobile_recharge_main_fragment_active_indicator,
                              Resource.Font.font_regular,
                              Resource.Color.mobileRechargeMainFragmentInactiveIndicatorColor,
                              Resource.Drawable.rounded_mobile_recharge_main_fragment_inactive_indicator);

            // Every rebuild resets to the left tab; a later resume can override this with a
            // requested tab.
            _tabLayout?.SelectTab(C3ViewPagerTabs.Left);
        }

        private void SelectTabFromNavigationParameters()
        {
            // -1 means no tab was requested, and it maps to the page being shown (the first tab
            // when nothing has been shown yet).
            int selectedTopTab = NavigationServiceParameters.MobileRecharge.SelectedTopTab;

            if (selectedTopTab == -1)
            {
                selectedTopTab = _fragmentViewPager?.CurrentItem ?? 0;
            }

            // The index is cast straight to C3ViewPagerTabs, so the enum's numeric values must
            // match the page indexes; e.g. a request of 1 selects tab value 1 and moves the pager
            // to page 1.
            _tabLayout?.SelectTab((C3ViewPagerTabs)selectedTopTab);

            TabSelected(selectedTopTab);

            // Resetting to -1 makes the request apply only once; a later resume with no new
            // request keeps the page that is showing.
            NavigationServiceParameters.MobileRecharge.SelectedTopTab = -1;
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Forwards the result only to MobileRechargeBeneficiariesV2Fragment instances among
            // the manager's fragments, passing the original request code and data and reporting
            // the result code as Ok.
            IList<Fragment> fragments = SupportFragmentManager?.Fragments;
            if (fragments.Any())
            {
                foreach (var fragment in fragments)
                {
                    if ((fragment is MobileRechargeBeneficiariesV2Fragment) && fragment != null)
                    {
                        fragment.OnActivityResult(requestCode, (int)Result.Ok, data);
                    }
                }
            }
        }
        #endregion
    }
}
