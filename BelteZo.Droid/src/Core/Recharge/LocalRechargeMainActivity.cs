using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using Java.Lang;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.MobileRecharge.LocalRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Controls.ViewPagers;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.Recharge;

/// <summary>
/// Represents an Android activity for main screen Local Recharge.
/// </summary>
[Activity(ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
public class LocalRechargeMainActivity : ActivityBase<LocalRechargeMainViewModel>, IC3ViewPagerTabLayoutListener
{
    // Field representing the ViewPager used to host the fragments.
    private FragmentViewPager? _fragmentViewPager;
    // Field representing the tab layout used to navigate between the fragments.
    private C3ViewPagerTabLayout? _tabLayout;
    // Field representing the TextView that displays the 'Current Balance' label.
    private TextView? _currentBalanceTextView;
    // Field representing the TextView that displays the user's current balance value.
    private TextView? _currentBalanceValueTextView;
    // Field representing a value indicating whether the item type is Calling card.
    private readonly bool _isLocalCallingCardRecharge = StringsHelpers.EqualsCI(NavigationServiceParameters.MobileRecharge.MethodType, "LocalCallingCards");
    // Field representing the Button to view the data bundles.
    private ButtonWithSpinner? _viewDataBundlesButton;
    /// <summary>
    /// Gets the layout resource identifier for the activity.
    /// </summary>
    /// <returns>The layout resource identifier for the activity.</returns>
    protected override int LayoutId => Resource.Layout.Local_Recharge_Main_Screen;

    /// <summary>
    /// Gets the color resource Id used for the status bar.
    /// </summary>
    /// <returns>The status bar color resource Id.</returns>
    protected override int StatusBarColorResourceId => Resource.Color.lightly_primary_color;
    /// <summary>
    /// Gets the main menu item name for Android.
    /// </summary>
    protected override string MainMenuItem => "/mobilerecharge";
    /// <summary>
    /// Initializes a new instance of the <see cref="LocalRechargeMainActivity"/> class.
    /// </summary>
    public LocalRechargeMainActivity()
    {
    }
    /// <summary>
    /// Initializes a new instance of the <see cref="LocalRechargeMainActivity"/> class.
    /// </summary>
    /// <param name="handle">The handle.</param>
    /// <param name="transfer">The JNI handle ownership.</param>
    public LocalRechargeMainActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }
    /// <summary>
    /// Select tab by the specified tab index in case of MenuNavigation.
    /// </summary>
    /// <param name="tabIndex">The selected tab index.</param>
    public void TabSelected(int tabIndex)
    {
        // The data bundles button shows only on the first tab, and never for local calling card
        // recharge.
        _viewDataBundlesButton?.SetVisible(isVisible: tabIndex == 0 && !_isLocalCallingCardRecharge);
        _fragmentViewPager?.SetCurrentItem(tabIndex, true);
    }
    /// <summary>
    /// Finds controls in the activity layout by their Id and assigns them to corresponding fields.
    /// </summary>
    protected override void FindControls()
    {
        base.FindControls();
        _fragmentViewPager = FindViewById<FragmentViewPager>(Resource.Id.fragmentViewPager);
        _currentBalanceTextView = FindViewById<TextView>(Resource.Id.balanceTextView);
        _tabLayout = FindViewById<C3ViewPagerTabLayout>(Resource.Id.viewPagerTabLayout);
        _currentBalanceValueTextView = FindViewById<TextView>(Resource.Id.balanceValueTextView);
        _viewDataBundlesButton = FindViewById<ButtonWithSpinner>(Resource.Id.viewDataPlanButton);
    }
    /// <summary>
    /// Setup controls and attaches events.
    /// </summary>
    protected override void SetupControls()
    {
        base.SetupControls();
        SetupViewPager();
        // The label carries its own ": " suffix because the balance value sits in a separate view.
        _currentBalanceTextView?.SetText(LocalizationHelpers.GetString("CurrentBalance") + ": ");
        _viewDataBundlesButton.SetText(LocalizationHelpers.GetString("ViewDataBundles"));
        // Local calling card recharge hides the tabs, leaving the user on the credit page.
        _tabLayout.SetVisible(!_isLocalCallingCardRecharge);
    }
    /// <summary>
    /// Cleans up when activity is destroyed.
    /// </summary>
    protected override void Cleanup()
    {
        // Tabs and pager are cleaned up before the base, while the fields are still set.
        _tabLayout?.Cleanup();
        _tabLayout = null;
        _fragmentViewPager?.Cleanup();
        _fragmentViewPager = null;
        base.Cleanup();
    }
    /// <summary>
    /// Updates the bindings for the activity.
    /// </summary>
    protected override void UpdateBindings()
    {
        base.UpdateBindings();
        UpdateCurrentBalance();
    }
    /// <summary>
    /// Handles the change of a Data-bound property in the ViewModel.
    /// </summary>
    /// <param name="propertyName">The name of the changed property.</param>
    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);
        switch (propertyName)
        {
            case nameof(LocalRechargeMainViewModel.CurrentBalance):
                UpdateCurrentBalance();
                break;
        }
    }
    /// <summary>
    /// Subscribes to view events.
    /// </summary>
    protected override void SubscribeToViewEvents()
    {
        base.SubscribeToViewEvents();
        _fragmentViewPager?.SubscribeToViewEvents();
        _tabLayout?.SubscribeToViewEvents();
        // The listener added here must be removed in UnsubscribeFromViewEvents, otherwise the tab
        // layout keeps a reference to this activity.
        _tabLayout?.AddListener(this);
        _viewDataBundlesButton.BindClick(ViewDataBundlesClick);
    }
    /// <summary>
    /// Unsubscribes from view events.
    /// </summary>
    protected override void UnsubscribeFromViewEvents()
    {
        // Unsubscribing happens in reverse order from subscribing, ending with the base call.
        _fragmentViewPager?.UnsubscribeFromViewEvents();
        _tabLayout?.UnsubscribeFromViewEvents();
        _tabLayout?.RemoveListener(this);
        _viewDataBundlesButton.UnbindClick(ViewDataBundlesClick);
        base.UnsubscribeFromViewEvents();
    }
    /// <summary>
    /// Configures the FragmentViewPager.
    /// </summary>
    private void SetupViewPager()
    {
        // The page order, credit first and bundles second, must match the left and right tabs and
        // the index 1 that ViewDataBundlesClick uses.
        _fragmentViewPager?.Setup(null, new FragmentBase[]
                                                    {
                                                        new LocalRechargeSelectCreditFragment(),
                                                        new LocalRechargeSelectBundleFragment()
                                                    }, null,
                                                    Resource.Font.montserrat_bold, Resource.Color.black, Resource.Drawable.dark_grey_smoothed_border_with_white_background,
                                                    Resource.Font.montserrat_light, Resource.Color.white, Resource.Drawable.primary_blue_smoothed_white_border_background,
                                                    Resource.Layout.Core_ViewPagerTab, false);
        _tabLayout?.Setup(LocalizationHelpers.GetString("Local_Recharge_Credit"), LocalizationHelpers.GetString("Local_Recharge_Bundles"),
                          Resource.Font.montserrat_bold, Resource.Color.black, Resource.Drawable.dark_grey_smoothed_border_with_white_background,
                          Resource.Font.montserrat_light, Resource.Color.white, Resource.Drawable.primary_blue_smoothed_white_border_background);
        // Selecting the left tab and calling TabSelected(0) together keep the tab, the page and
        // the bundles button in step at startup.
        _tabLayout?.SelectTab(C3ViewPagerTabs.Left);
        TabSelected(0);
    }
    /// <summary>
    /// Updates the value of the current balance.
    /// </summary>
    private void UpdateCurrentBalance()
    {
        // The balance shows only when the card status equals "Active" ignoring case and the card
        // is subscribed to balance enquiry; a missing balance or status hides it.
        bool showCurrentBalance = ViewModel?.CurrentBalance?.CardStatus?.EqualsCI("Active") == true && ViewModel?.CurrentBalance?.IsSubscribedToBalanceEnquiry == true;
        // A missing amount falls back to the type's default value, but it is only displayed when
        // the balance row is shown.
        var balance = ViewModel?.CurrentBalance?.BalanceAmount ?? default;
        _currentBalanceTextView?.SetVisible(showCurrentBalance);
        _currentBalanceValueTextView?.SetVisible(showCurrentBalance);
        if (showCurrentBalance)
        {
            var balanceText = CardBalanceHelpers.GetFormattedMoneyTransferCardBalance(this, balance);
            _currentBalanceValueTextView?.SetTextFormatted(balanceText);
        }
    }
    /// <summary>
    /// Invoked when the View Data Bundles button is clicked.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
    private void ViewDataBundlesClick(object? sender, EventArgs e)
    {
        // The tab and the page are switched separately here, because selecting the tab does not
        // move the pager.
        _tabLayout?.SelectTab(C3ViewPagerTabs.Right);
        _fragmentViewPager?.SetCurrentItem(1, true);
    }
}
