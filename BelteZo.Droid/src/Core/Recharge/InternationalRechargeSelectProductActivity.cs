using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.MobileRecharge.InternationalRecharge;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.Recharge;
/// <summary>
/// Activity representing the screen for selecting products for international mobile recharge.
/// </summary>
[Activity(ScreenOrientation = global::Android.Content.PM.ScreenOrientation.Portrait)]
public class InternationalRechargeSelectProductActivity : ActivityBase<InternationalRechargeSelectProductViewModel>, ViewTreeObserver.IOnScrollChangedListener
{
    // Field representing the TextView that displays the current balance label.
    private TextView? _currentBalanceTextView;
    // Field representing the TextView that displays the current balance value.
    private TextView? _currentBalanceValueTextView;
    // Field representing the TextView that displays the 'Select Bundle' label.
    private TextView? _selectBundleTextView;
    // Field representing the RecyclerView for displaying data bundles.
    private RecyclerView? _bundlesRecyclerView;
    // Field representing the item decorator for adjusting the spacing between the items in the recycler view
    private OffsetDecorator? _offsetDecorator;
    // Field representing the scroll decorator for adjusting the spacing between the items in the recycler view
    private MainMenuBottomOffsetDecorator? _scrollDecorator;
    // Field representing the ProgressBar for indicating loading state.
    private ElriFen? _progressBar;
    // Field representing the adapter for displaying mobile recharge bundles in the RecyclerView.
    private MobileRechargeBundlesAdapter? _mobileRechargeBundlesAdapter;
    /// <summary>
    /// Gets the layout resource identifier for the activity.
    /// </summary>
    /// <returns>The layout resource identifier for the activity.</returns>
    protected override int LayoutId => Resource.Layout.International_Recharge_Select_Product_Screen;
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
    /// Initializes a new instance of the <see cref="InternationalRechargeSelectProductActivity"/> class.
    /// </summary>
    public InternationalRechargeSelectProductActivity()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="InternationalRechargeSelectProductActivity"/> class.
    /// </summary>
    /// <param name="handle">The handle.</param>
    /// <param name="transfer">The JNI handle ownership.</param>
    public InternationalRechargeSelectProductActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
    {
    }
    /// <summary>
    /// Finds the controls in the activity layout by their Id and assigns them to corresponding fields.
    /// </summary>
    protected override void FindControls()
    {
        base.FindControls();
        _currentBalanceTextView = FindViewById<TextView>(Resource.Id.balanceTextView);
        _bundlesRecyclerView = FindViewById<RecyclerView>(Resource.Id.bundlesRecyclerView);
        _progressBar = FindViewById<ElriFen>(Resource.Id.progressBar);
        _currentBalanceValueTextView = FindViewById<TextView>(Resource.Id.balanceValueTextView);
        _selectBundleTextView = FindViewById<TextView>(Resource.Id.selectBundleTextView);
    }

    /// <summary>
    /// Sets up the controls in the activity.
    /// </summary>
    protected override void SetupControls()
    {
        base.SetupControls();
        _currentBalanceTextView?.SetText(LocalizationHelpers.GetString("CurrentBalance") + ": ");
        _selectBundleTextView?.SetText(LocalizationHelpers.GetString("MobileRecharge_Details_SelectAmount"));
        SetupDataBundlesRecyclerView();
    }

    /// <summary>
    /// Updates the bindings for the activity.
    /// </summary>
    protected override void UpdateBindings()
    {
        base.UpdateBindings();
        // The balance, bundles and the busy state are applied at binding time, because their change
        // notifications may have fired before the views existed.
        UpdateCurrentBalance();
        UpdateDataBundles();
        SetIsBusy();
    }

    /// <summary>
    /// Handles the change of a Data-bound property in the ViewModel.
    /// </summary>
    /// <param name="propertyName">Property Name.</param>
    protected override void OnViewModelPropertyChanged(string propertyName)
    {
        base.OnViewModelPropertyChanged(propertyName);
        switch (propertyName)
        {
            // The balance is refreshed in UpdateBindings and again whenever CurrentBalance raises a
            // change.
            case nameof(InternationalRechargeSelectProductViewModel.CurrentBalance):
                UpdateCurrentBalance();
                break;
            case nameof(InternationalRechargeSelectProductViewModel.BundleCellViewModels):
                UpdateDataBundles();
                break;
            case nameof(InternationalRechargeSelectProductViewModel.IsBusy):
                SetIsBusy();
                break;
        }
    }
    /// <summary>
    /// Performs cleanup by releasing resources and setting references to null.
    /// </summary>
    protected override void Cleanup()
    {
        _currentBalanceTextView = null;
        _bundlesRecyclerView = null;
        _progressBar = null;
        _currentBalanceValueTextView = null;
        _selectBundleTextView = null;
        base.Cleanup();
    }
    /// <summary>
    /// Subscribes to view events.
    /// </summary>
    protected override void SubscribeToViewEvents()
    {
        // Call the base implementation to ensure proper event subscription.
        base.SubscribeToViewEvents();
        if (_bundlesRecyclerView is null)
        {
            return;
        }
        // Newer API levels raise a ScrollChange event on the view; older ones need the view tree
        // observer, so this activity also implements the listener interface.
        if (SdkVersionHelpers.RunningAboveApi23())
        {
            _bundlesRecyclerView.ScrollChange += TransactionsRecyclerViewOnScrollChange;
        }
        else
        {
            _bundlesRecyclerView.ViewTreeObserver!.AddOnScrollChangedListener(this);
        }
    }
    /// <summary>
    /// Called to notify when events un registration needs to be  performed.
    /// </summary>
    protected override void UnsubscribeFromViewEvents()
    {
        // The unsubscribe branch must match the branch chosen in SubscribeToViewEvents, or the
        // handler stays attached.
        if (_bundlesRecyclerView is not null)
        {
            if (SdkVersionHelpers.RunningAboveApi23())
            {
                _bundlesRecyclerView.ScrollChange -= TransactionsRecyclerViewOnScrollChange;
            }
            else
            {
                _bundlesRecyclerView.ViewTreeObserver!.RemoveOnScrollChangedListener(this);
            }
        }

        // Call the base implementation to ensure proper event un registrations.
        base.UnsubscribeFromViewEvents();
    }
    /// <summary>
    /// Updates the current balance and visibility of the relevant controls.
    /// </summary>
    private void UpdateCurrentBalance()
    {
        bool showCurrentBalance = ViewModel?.CurrentBalance?.CardStatus?.EqualsCI("Active") == true && ViewModel?.CurrentBalance?.IsSubscribedToBalanceEnquiry == true;
        _currentBalanceTextView?.SetVisible(showCurrentBalance);
        _currentBalanceValueTextView?.SetVisible(showCurrentBalance);
        if (showCurrentBalance)
        {
            var balance = ViewModel?.CurrentBalance?.BalanceAmount ?? default;
            var balanceText = CardBalanceHelpers.GetFormattedMoneyTransferCardBalance(this, balance);
            _currentBalanceValueTextView?.SetTextFormatted(balanceText);
        }
    }
    /// <summary>
    /// Sets up the recycler view for displaying data bundles
    /// </summary>
    private void SetupDataBundlesRecyclerView()
    {
        if (_bundlesRecyclerView is null)
        {
            return;
        }
        var layoutManager = new LinearLayoutManager(this);
        _bundlesRecyclerView.SetLayoutManager(layoutManager);
        // Each decorator is added only once, even if setup runs again, so the spacing is never
        // doubled.
        if (_offsetDecorator is null)
        {
            _offsetDecorator = new OffsetDecorator(this, 3);
            _bundlesRecyclerView.AddItemDecoration(_offsetDecorator);
        }
        if (_scrollDecorator is not null)
        {
            return;
        }
        // The bottom offset decorator adds space after the list, separate from the 3-unit gap
        // between items.
        _scrollDecorator = new MainMenuBottomOffsetDecorator(this);
        _bundlesRecyclerView.AddItemDecoration(_scrollDecorator);
    }
    /// <summary>
    /// Updates the data bundles in the recycler view based on the latest ViewModel data.
    /// </summary>
    private void UpdateDataBundles()
    {
        if (_bundlesRecyclerView is null)
        {
            return;
        }
        // The adapter is created once and kept, so loading more bundles updates data without
        // resetting scroll; the V2 flag is read only at creation.
        if (_mobileRechargeBundlesAdapter is null)
        {
            _mobileRechargeBundlesAdapter = new MobileRechargeBundlesAdapter(this, ViewModel?.EnableRechargeDataBundlesV2 ?? false);
            _bundlesRecyclerView.SetAdapter(_mobileRechargeBundlesAdapter);
        }
        _mobileRechargeBundlesAdapter.SetData(ViewModel?.BundleCellViewModels);
    }
    /// <summary>
    /// Sets the visibility of the progress bar based on the busy state.
    /// </summary>
    private void SetIsBusy()
    {
        // With no view model the progress bar is hidden.
        var isBusy = ViewModel?.IsBusy ?? false;
        _progressBar?.Show(isBusy);
    }
    /// <summary>
    /// Handles the scroll change event of the bundles list on Android SDK 23 and above.
    /// </summary>
    /// <param name="sender">View that was scrolled</param>
    /// <param name="e">Scroll details.</param>
    private void TransactionsRecyclerViewOnScrollChange(object? sender, View.ScrollChangeEventArgs e)
    {
        OnScrollChanged();
    }

    /// <summary>
    /// Handles the scroll event of the bundles list on Android SDK versions below 23.
    /// </summary>
    public void OnScrollChanged()
    {
        if (_bundlesRecyclerView is null)
        {
            return;
        }
        // If the RecyclerView cannot scroll vertically in the downward direction (reached the bottom).
        if (_bundlesRecyclerView.CanScrollVertically(1) is false)
        {
            // Invoke the viewModel LoadMoreBundlesAsyncCommand.
            if (ViewModel?.Products?.Count >= 10)
            {
                // Errors from the load go to the view model's error handler instead of being
                // thrown on the UI thread.
                ViewModel?.LoadMoreBundlesAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
            }
        }
    }
}
