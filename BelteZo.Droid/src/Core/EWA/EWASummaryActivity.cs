/*
 * Presents a summary of the chosen advance amount before the user continues. SetupControls reads
 * the amount from NavigationServiceParameters.EWA and formats it into the title, the continue
 * button and the terms-and-conditions note. Loan detail rows arrive later, when the view model
 * reports a LoanDetails change. The terms button forwards taps to
 * OpenTermsAndConditionsAsyncCommand.
 */
using Android.App;
using Android.Content.PM;
using AndroidX.RecyclerView.Widget;
using BelteZo.Core.Modules.EWA;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MoneyTransfer;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using System;

namespace BelteZo.Droid.Core.EWA
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class EWASummaryActivity : ActivityBase<EWASummaryViewModel>
    {
        private NestedRecyclerView _loanDetailsRecyclerView;
        private Android.Widget.TextView _ewaSummaryTitleTextView;
        private Android.Widget.TextView _ewaSummarySubtitleTextView;
        private Android.Widget.TextView _ewaSummaryTAndCInfoTextView;
        private ButtonWithSpinner _ewaSummaryTAndCLinkButton;

        protected override int LayoutId => Resource.Layout.ewa_summary;

        protected override void FindControls()
        {
            base.FindControls();

            _loanDetailsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.ewa_summary_list);
            _ewaSummaryTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.ewa_summary_title);
            _ewaSummarySubtitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.ewa_summary_subtitle);
            _ewaSummaryTAndCInfoTextView = FindViewById<Android.Widget.TextView>(Resource.Id.ewa_summary_tandc_info);
            _ewaSummaryTAndCLinkButton = FindViewById<ButtonWithSpinner>(Resource.Id.ewa_summary_tandclink);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            int amount = NavigationServiceParameters.EWA.Amount;
            _loanDetailsRecyclerView?.SetLayoutManager(new LinearLayoutManager(this));
            _ewaSummaryTitleTextView.SetText(string.Format(LocalizationHelpers.GetString("SalaryAdvance_Summary_Title"), amount));
            _ewaSummarySubtitleTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_Summary_Subtitle"));
            // The CTA template takes the currency code as its first argument and the amount as its
            // second.
            ContinueButton.SetText(string.Format(LocalizationHelpers.GetString("SalaryAdvance_Summary_CTA"), "AED", amount));
            _ewaSummaryTAndCLinkButton.SetText(LocalizationHelpers.GetString("TermsAndConditions_Title"));
            _ewaSummaryTAndCInfoTextView.SetText(string.Format(LocalizationHelpers.GetString("EWA_TnC_Info"), amount));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(EWASummaryViewModel.LoanDetails))
            {
                UpdateLoanDetails();
            }
        }

        protected override void Cleanup()
        {
            // Clears the list, title and subtitle references before the base cleanup.
            _loanDetailsRecyclerView = null;
            _ewaSummaryTitleTextView = null;
            _ewaSummarySubtitleTextView = null;

            base.Cleanup();
        }

        private void UpdateLoanDetails()
        {
            if (_loanDetailsRecyclerView == null) { return; }

            // Reuses the money-transfer detail adapter and cell layout for the loan rows. Each
            // LoanDetails change replaces the adapter, with the data set before the adapter is
            // attached.
            var adapter = new MoneyTransferDetailsAdapter(this, Resource.Layout.cell_money_transfer_detail);
            adapter.SetData(ViewModel?.LoanDetails);
            _loanDetailsRecyclerView.SetAdapter(adapter);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // Paired with UnbindClick in UnsubscribeFromViewEvents. Both calls pass the same
            // method so that the unbind matches the bind.
            _ewaSummaryTAndCLinkButton.BindClick(OnTermsAndConditionsClick);
        }

        private void OnTermsAndConditionsClick(object sender, EventArgs e)
        {
            ViewModel?.OpenTermsAndConditionsAsyncCommand?.ExecuteAsync();
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _ewaSummaryTAndCLinkButton.UnbindClick(OnTermsAndConditionsClick);
            base.UnsubscribeFromViewEvents();
        }
    }
}
