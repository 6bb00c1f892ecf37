/*
 * Shows the summary of a NOL recharge before payment: a key/value list of details, the provider's
 * name and logo, and Pay Now and Pay Later buttons that run view model commands. View model
 * property changes drive the screen. "SummaryDetails" rebuilds the list adapter,
 * "NolCardBeneficiary" refreshes the provider, and "IsPaymentInProgress" toggles the Pay Now
 * spinner. Two busy indicators are kept apart. SetIsBusyViewState shows the page progress bar only
 * while the view model is busy with something other than a payment, so a payment shows only the
 * button spinner. Click handlers are bound in SubscribeToViewEvents and unbound in
 * UnsubscribeFromViewEvents.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.RecyclerView.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Modules.NOL;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core.NOL
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class NolRechargeSummaryActivity : ActivityBase<NolRechargeSummaryViewModel>
    {
        #region Member variables

        TextView _titleTextView;

        NestedRecyclerView _summaryRecyclerView;

        TextView _providerNameTextView;

        AppCompatImageView _providerImageView;

        ButtonWithSpinner _payNowButton;

        ButtonWithSpinner _payLaterButton;

        ElriFen _summaryProgressBar;

        #endregion

        #region Constructors

        public NolRechargeSummaryActivity() : base()
        {
        }

        public NolRechargeSummaryActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        #endregion

        #region Overridden properties

        protected override int LayoutId => Resource.Layout.activity_nol_summary;

        protected override int StatusBarColorResourceId => Resource.Color.p_yellow;

        protected override string MainMenuItem => "/nol";

        #endregion

        #region Overrides

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.activityLabelTextView);

            _summaryRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.nolSummaryRecyclerView);

            _providerNameTextView = FindViewById<TextView>(Resource.Id.providerNameTextView);

            _providerImageView = FindViewById<AppCompatImageView>(Resource.Id.providerImageView);

            _payNowButton = FindViewById<ButtonWithSpinner>(Resource.Id.payNowButton);

            _payLaterButton = FindViewById<ButtonWithSpinner>(Resource.Id.payLaterButton);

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

        /// <summary>
        /// The screen starts in a neutral state, with the Pay Now spinner off and the page progress
        /// bar hidden, until bindings or property changes say otherwise.
        /// </summary>
        protected override void SetupControls()
        {
            base.SetupControls();

            UIHelpers.SetText(_titleTextView, Localization.LocalizationHelpers.GetString("Nol_SummaryTitle"));

            UIHelpers.SetText(_payNowButton, Localization.LocalizationHelpers.GetString("BillPayments_PayNow"));

            UIHelpers.SetText(_payLaterButton, Localization.LocalizationHelpers.GetString("PayLater"));

            // The layout manager is set once here; the adapter itself is replaced on every
            // SummaryDetails change.
            _summaryRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));

            _payNowButton?.SetIsBusy(false);

            _summaryProgressBar?.Show(false);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // Named methods are bound rather than lambdas, so the matching UnbindClick calls can
            // pass equal delegates.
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

            switch (propertyName)
            {
                case "SummaryDetails":
                    // The dictionary is passed as it stands, and a new adapter is built from it.
                    UpdateSummaryRecyclerView(ViewModel?.SummaryDetails);
                break;
                case "NolCardBeneficiary":
                    UpdateProvider();
                break;
                
                case "IsPaymentInProgress":
                    // SetIsBusy takes a bool?, which is null when ViewModel is null.
                    _payNowButton?.SetIsBusy(ViewModel?.IsPaymentInProgress);
                break;
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // This resync covers state that changed while no property notifications were handled.
            _payNowButton?.SetIsBusy(ViewModel?.IsPaymentInProgress);

            // Here the bar follows IsBusy alone; the rule that hides it during a payment applies
            // only when SetIsBusyViewState runs.
            _summaryProgressBar?.Show(ViewModel?.IsBusy);
        }

        /// <summary>
        /// With IsBusy true and IsPaymentInProgress true, the bar is hidden and only the Pay Now
        /// spinner shows; with IsBusy true and IsPaymentInProgress false, the bar is shown.
        /// </summary>
        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // Without a view model the base still runs, but the progress bar keeps whatever state
            // it had.
            if (ViewModel == null)
            {
                return;
            }

            // We will show the page loading just in case we load the page.
            _summaryProgressBar?.Show(ViewModel.IsBusy && !ViewModel.IsPaymentInProgress);
        }

        #endregion

        #region Helper methods

        private void UpdateProvider()
        {
            if (_providerNameTextView != null)
            {
                UIHelpers.SetText(_providerNameTextView, ViewModel.NolCardBeneficiary?.ProviderName);
            }

            // The logo is loaded only for a non-blank URL; otherwise the image view keeps its
            // previous picture.
            if (!string.IsNullOrWhiteSpace(ViewModel?.NolCardBeneficiary?.ProviderLogoUrl))
            {
                _providerImageView.SetImageResourceEx(this, ViewModel?.NolCardBeneficiary?.ProviderLogoUrl, Helpers.ImageUrlTypes.Url, 0, 0, false);
            }
        }

        private void UpdateSummaryRecyclerView(Dictionary<string, string> details)
        {
            if (_summaryRecyclerView == null)
            {
                return;
            }

            // A new adapter is built for each change, each with the key/value row layout, and the
            // old one is simply replaced.
            var adapter = new NolRechargeSummaryDetailsAdapter(this, Resource.Layout.item_label_details_key_value);
            adapter.SetData(details);

            _summaryRecyclerView.SetAdapter(adapter);
        }

        /// <summary>
        /// If ViewModel or the command is null, a null task is handed to FireAndForgetSafeAsync
        /// together with the view model's error handler.
        /// </summary>
        private void OnPayNowButtonClick(object sender, EventArgs args) => TaskUtilities.FireAndForgetSafeAsync(ViewModel?.PayNowAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);

        /// <summary>
        /// Mirrors the Pay Now handler, using PayLaterAsyncCommand with the same null handling.
        /// </summary>
        private void OnPayLaterButtonClick(object sender, EventArgs args) => TaskUtilities.FireAndForgetSafeAsync(ViewModel?.PayLaterAsyncCommand?.ExecuteAsync(), ViewModel?.ErrorHandler);

        #endregion
    }
}
