/*
 * Shows a bill's summary lines and provider, and starts payment now or later. Summary details from
 * the view model are drawn through a MoneyTransferDetailsAdapter in a nested recycler view, and
 * Biller changes refresh the provider name and logo. IsPaymentInProgress drives the Pay Now
 * button's busy state, and IsBusy drives the progress view. SetupControls starts with Pay Now idle
 * and the progress view hidden; after that, UpdateBindings and property changes follow the view
 * model. Both buttons run view model async commands without awaiting them, passing the view
 * model's ErrorHandler along with the task.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MoneyTransfer;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.BillPayments
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BillSummaryActivity : ActivityBase<BillPaymentsSummaryViewModel>
    {
        #region Private Members

        private TextView _titleTextView;
        private NestedRecyclerView _summaryRecyclerView;

        private TextView _providerNameTextView;
        private AppCompatImageView _providerImageView;

        private ButtonWithSpinner _payNowButton;
        private ButtonWithSpinner _payLaterButton;

        private ElriFen _summaryProgressBar;

        #endregion

        #region Base Implementation

        protected override int LayoutId => Resource.Layout.BillSummary;

        protected override int StatusBarColorResourceId => Resource.Color.Accent;

        protected override string MainMenuItem => "/billpayments";

        public BillSummaryActivity()
        {
        }

        public BillSummaryActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _summaryRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.summaryRecyclerView);
            _providerNameTextView = FindViewById<TextView>(Resource.Id.business_name_text_view);
            _providerImageView = FindViewById<AppCompatImageView>(Resource.Id.business_appCompatImageView);
            _payNowButton = FindViewById<ButtonWithSpinner>(Resource.Id.pay_now_button);
            _payLaterButton = FindViewById<ButtonWithSpinner>(Resource.Id.pay_later_button);

            _summaryProgressBar = FindViewById<ElriFen>(Resource.Id.summaryProgressBar);
        }

        protected override void Cleanup()
        {
            _titleTextView = null;
            _summaryRecyclerView = null;

            _providerNameTextView = null;
            _providerImageView = null;

            _payNowButton = null;
            _payLaterButton = null;

            _summaryProgressBar = null;

            base.Cleanup();
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("BillSummary"));
            UIHelpers.SetText(_payNowButton, LocalizationHelpers.GetString("BillPayments_PayNow"));
            UIHelpers.SetText(_payLaterButton, LocalizationHelpers.GetString("PayLater"));
            
            // Set once here; later summary updates only swap adapters.
            _summaryRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
            _payNowButton?.SetIsBusy(false);
            _summaryProgressBar?.Show(false);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // Bound with the same handler methods that UnsubscribeFromViewEvents removes, so the
            // pair stays matched.
            UIHelpers.BindClick(_payNowButton, OnPayNowButtonClick);
            UIHelpers.BindClick(_payLaterButton, OnPayLaterButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_payNowButton, OnPayNowButtonClick);
            UIHelpers.UnbindClick(_payLaterButton, OnPayLaterButtonClick);
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            
            // Each change to SummaryDetails rebuilds the list from the new dictionary.
            if (propertyName == nameof(ViewModel.SummaryDetails))
                UpdateSummaryRecyclerView(ViewModel?.SummaryDetails);

            if (propertyName == nameof(ViewModel.Biller))
                UpdateProvider();

            if (propertyName == nameof(ViewModel.IsPaymentInProgress))
                _payNowButton?.SetIsBusy(ViewModel?.IsPaymentInProgress);
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Reads the current values instead of waiting for change events, so the views match
            // the view model whenever bindings are refreshed.
            _payNowButton?.SetIsBusy(ViewModel?.IsPaymentInProgress);
            _summaryProgressBar?.Show(ViewModel?.IsBusy);
        }

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);
            // Shows the view model's IsBusy rather than the isBusy argument.
            _summaryProgressBar?.Show(ViewModel?.IsBusy);
        }

        #endregion

        #region Privaet Helpers
        private void UpdateProvider()
        {
            if (_providerNameTextView != null) 
                UIHelpers.SetText(_providerNameTextView, ViewModel.Biller?.ProviderName);

            // A blank or missing logo URL falls back to the bundled drawable.
            if(!string.IsNullOrWhiteSpace(ViewModel?.Biller?.ProviderLogoUrl))
                ImageHelpers.SetImageResourceEx(_providerImageView, this, ViewModel?.Biller?.ProviderLogoUrl, ImageUrlTypes.Url);
            else
                ImageHelpers.SetImageResourceEx(_providerImageView, this, Resource.Drawable.c3_logo);
        }
        
        private void UpdateSummaryRecyclerView(Dictionary<string, string> details)
        {
            if (_summaryRecyclerView == null)
                return;

            // A new adapter is created for each update, using the money-transfer row layout.
            var adapter = new MoneyTransferDetailsAdapter(this, Resource.Layout.MoneyTransferDetailsItemCell);
            adapter.SetData(details);
            _summaryRecyclerView.SetAdapter(adapter);
        }

        private void OnPayNowButtonClick(object sender, EventArgs args)
        {
            // The view model is read once into a local, so the null check and the command call use
            // the same instance.
            var viewModel = ViewModel;
            if (viewModel == null)
                return;

            // The task is not awaited; the click returns at once, and the task is passed to
            // FireAndForgetSafeAsync together with the view model's ErrorHandler.
            TaskUtilities.FireAndForgetSafeAsync(viewModel.PayNowAsyncCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        private void OnPayLaterButtonClick(object sender, EventArgs args)
        {
            var viewModel = ViewModel;
            if (viewModel == null)
                return;

            // Same pattern as Pay Now, running PayLaterAsyncCommand.
            TaskUtilities.FireAndForgetSafeAsync(viewModel.PayLaterAsyncCommand.ExecuteAsync(), ViewModel?.ErrorHandler);
        }

        #endregion

    }
}
