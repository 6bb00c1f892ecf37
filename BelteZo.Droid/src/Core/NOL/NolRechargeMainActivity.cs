/*
 * Hosts two NOL recharge pages, a beneficiaries page and a history page, in a fragment view pager
 * driven by a two-tab layout. The activity registers itself as the tab layout's listener, so
 * tapping a tab moves the pager through TabSelected. On every resume it reads a shared static
 * navigation parameter that names the requested tab. It selects that tab on both the tab layout
 * and the pager, then resets the parameter to -1. Child controls subscribe and unsubscribe
 * alongside the activity's own view events. Cleanup releases them before the base class cleans up.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.NOL;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.ViewPagers;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.NOL
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class NolRechargeMainActivity : ActivityBase<NolRechargeMainViewModel>, IC3ViewPagerTabLayoutListener
    {
        #region Members variables

        TextView _titleTextView;

        FragmentViewPager _fragmentViewPager;

        C3ViewPagerTabLayout _tabLayout;
        #endregion

        #region Constructors

        public NolRechargeMainActivity() : base()
        {
        }

        public NolRechargeMainActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Overridden methods

        protected override int LayoutId => Resource.Layout.activity_nol_recharge;

        protected override int StatusBarColorResourceId => Resource.Color.p_yellow;

        /// <summary>
        /// Same value as NolRechargeSummaryActivity, so both NOL screens report the same main menu
        /// item.
        /// </summary>
        protected override string MainMenuItem => "/nol";

        #endregion

        #region IC3ViewPagerTabLayoutListener

        /// <summary>
        /// Reached both from the tab layout's listener callback and directly from
        /// SelectTabFromNavigationParameters; the pager scrolls smoothly (second argument true),
        /// and a null pager makes it a no-op.
        /// </summary>
        public void TabSelected(int tabIndex)
        {
            _fragmentViewPager?.SetCurrentItem(tabIndex, true);
        }

        #endregion

        #region Methods

        protected override void FindControls()
        {
            base.FindControls();
            _titleTextView = FindViewById<TextView>(Resource.Id.activityLabelTextView);

            _tabLayout = FindViewById<C3ViewPagerTabLayout>(Resource.Id.nolRechargeViewPagerTabLayout);
            _fragmentViewPager = FindViewById<FragmentViewPager>(Resource.Id.nolRechargeViewPager);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupViewPager();

            // A localized title is shown first; a "Title" change and UpdateBindings later replace
            // it with ViewModel.Title.
            UIHelpers.SetText(_titleTextView, Localization.LocalizationHelpers.GetString("NolRecharge_Title"));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == "Title")
            {
                UIHelpers.SetText(_titleTextView, ViewModel?.Title);
                return;
            }
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Runs on each resume, so a tab requested while this activity was in the background
            // takes effect when it comes back.
            SelectTabFromNavigationParameters();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _fragmentViewPager?.SubscribeToViewEvents();
            _tabLayout?.SubscribeToViewEvents();

            // The listener is added only after the tab layout has subscribed its own events;
            // UnsubscribeFromViewEvents removes it again.
            _tabLayout?.AddListener(this);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            // Teardown mostly reverses the subscribe order: tab layout first, then the pager, and
            // the base class last.
            _tabLayout?.UnsubscribeFromViewEvents();

            _tabLayout?.RemoveListener(this);
            _fragmentViewPager?.UnsubscribeFromViewEvents();
            base.UnsubscribeFromViewEvents();
        }

        protected override void Cleanup()
        {
            // Child controls are cleaned and their fields nulled before base.Cleanup, so no field
            // points at a released control.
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

        private void SetupViewPager()
        {
            // Fragment order sets the page indices, with beneficiaries at 0 and history at 1; the
            // tab labels below must stay in the same order.
            _fragmentViewPager?.Setup(null, new FragmentBase[]
            {
                new NolRechargeBeneficiariesFragment(),
                new NolRechargeHistoryFragment()
            }, null);

            _tabLayout?.Setup(LocalizationHelpers.GetString("Nol_Title"),
                              LocalizationHelpers.GetString("ReferralProgram_InviteStatus"));
        }

        /// <summary>
        /// Reads the shared navigation parameter once and then resets it to -1, so a later resume
        /// without a new request keeps the tab being shown.
        /// </summary>
        private void SelectTabFromNavigationParameters()
        {
            int index = Models.NavigationServiceParameters.Nol.SelectedTopTab;

            // -1 means no tab was requested, so the page being shown is kept (the left tab when
            // nothing has been shown yet).
            if (index == -1)
            {
                index = _fragmentViewPager?.CurrentItem ?? (int)C3ViewPagerTabs.Left;
            }

            // The index is cast straight to C3ViewPagerTabs, so the enum's values must match pager
            // positions; for example, a requested value of 1 selects the second tab and the
            // history fragment.
            _tabLayout?.SelectTab((C3ViewPagerTabs)index);

            // TabSelected is called directly because selecting the tab here is not shown to notify
            // the listener; the pager would otherwise stay on its old page.
            TabSelected(index);

            // Cleared after use, so the next resume falls back to the page already showing.
            Models.NavigationServiceParameters.Nol.SelectedTopTab = -1;
        }

        #endregion
    }
}
