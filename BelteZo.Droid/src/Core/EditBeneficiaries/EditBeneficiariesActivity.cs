/*
 * Hosts the beneficiary-editing pages in a pager with a matching tab strip. A user whose
 * configured role equals "DirectUser", ignoring case, gets a money-transfer page and a
 * mobile-recharge page. Any other role gets only the mobile-recharge page, with the second tab
 * label passed as null. The activity registers as the tab layout's listener, so a tab selection
 * calls TabSelected, which scrolls the pager to that index. Subscription and cleanup calls are
 * forwarded to both controls.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.EditBeneficiaries;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.ViewPagers;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using System;
using Exception = System.Exception;

namespace BelteZo.Droid.Core.EditBeneficiaries
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EditBeneficiariesActivity : ActivityBase<EditBeneficiariesViewModel>, IC3ViewPagerTabLayoutListener
    {
        private FragmentViewPager _fragmentViewPager;
        private C3ViewPagerTabLayout _tabLayout;
        private ConstraintLayout _toolbarConstraintLayout;

        protected override int LayoutId => Resource.Layout.activity_edit_beneficiaries;

        protected override int StatusBarColorResourceId => Resource.Color.c3_backgroundGray;

        protected override string MainMenuItem => "/home";

        public EditBeneficiariesActivity()
        {
        }

        public EditBeneficiariesActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        /// <summary>
        /// The index is used as the pager position unchanged, so the tab order must match the order
        /// of the fragment array passed in SetupViewPager.
        /// </summary>
        public void TabSelected(int tabIndex)
        {
            _fragmentViewPager?.SetCurrentItem(tabIndex, true);
        }

        protected override void FindControls()
        {
            base.FindControls();

            _fragmentViewPager = FindViewById<FragmentViewPager>(Resource.Id.fragment_view_pager);
            _tabLayout = FindViewById<C3ViewPagerTabLayout>(Resource.Id.tab_layout);
        }

        protected override void FindToolbarControls()
        {
            base.FindToolbarControls();

            // With no toolbar this reference stays null, and SetupToolbarControls then skips the
            // background colour.
            _toolbarConstraintLayout = Toolbar?.FindViewById<ConstraintLayout>(Resource.Id.constraint_layout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            SetupViewPager();
        }

        protected override void SetupToolbarControls()
        {
            base.SetupToolbarControls();

            _toolbarConstraintLayout?.SetBackgroundColor(ResourceHelpers.GetColor(this, Resource.Color.c3_backgroundGray));
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _fragmentViewPager?.SubscribeToViewEvents();
            _tabLayout?.SubscribeToViewEvents();

            // The listener is added after the controls' own subscriptions and removed in
            // UnsubscribeFromViewEvents, so tab callbacks reach this activity only while it is
            // subscribed.
            _tabLayout?.AddListener(this);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _fragmentViewPager?.UnsubscribeFromViewEvents();
            _tabLayout?.UnsubscribeFromViewEvents();

            _tabLayout?.RemoveListener(this);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Each control runs its own Cleanup before its reference is dropped, and the base cleanup
        /// runs last.
        /// </summary>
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
            // The comparison ignores case, so a role of "directuser" also gets both pages.
            if (StringsHelpers.EqualsCI(NavigationServiceParameters.Configuration.UserRole, "DirectUser"))
            {
                // Both branches pass the same fonts, colours, arrow drawables and shadow layout;
                // only the fragment list and the tab labels differ.
                _fragmentViewPager?.Setup(null, new FragmentBase[]
                {
                    new EditBeneficiariesMoneyTransferFragment(),
                    new EditBeneficiariesMobileRechargeFragment()
                }, null, Resource.Font.verdana_bold, Resource.Color.c3_textBlack, Resource.Drawable.ic_arrow_left, Resource.Font.verdana_medium, Resource.Color.c3_textBlue, Resource.Drawable.ic_arrow_left_active, Resource.Layout.module_tab_shadow_blue, false);
                _tabLayout?.Setup(LocalizationHelpers.GetString("MoneyTransfer"), LocalizationHelpers.GetString("MobileRecharge"), Resource.Font.verdana_bold, Resource.Color.c3_textBlack, Resource.Drawable.ic_arrow_left, Resource.Font.verdana_medium, Resource.Color.c3_textBlue, Resource.Drawable.ic_arrow_left_active);
            }
            else
            {
                _fragmentViewPager?.Setup(null, new FragmentBase[]
                {
                    new EditBeneficiariesMobileRechargeFragment()
                }, null, Resource.Font.verdana_bold, Resource.Color.c3_textBlack, Resource.Drawable.ic_arrow_left, Resource.Font.verdana_medium, Resource.Color.c3_textBlue, Resource.Drawable.ic_arrow_left_active, Resource.Layout.module_tab_shadow_blue, false);
                _tabLayout?.Setup(LocalizationHelpers.GetString("MobileRecharge"), null, Resource.Font.verdana_bold, Resource.Color.c3_textBlack, Resource.Drawable.ic_arrow_left, Resource.Font.verdana_medium, Resource.Color.c3_textBlue, Resource.Drawable.ic_arrow_left_active);
            }

            // The left tab and pager page 0 are selected explicitly, so the strip and the pager
            // start on the same page.
            _tabLayout?.SelectTab(C3ViewPagerTabs.Left);
            TabSelected(0);
        }
    }
}
