/*
 * Shows the salary-advance summary before the user confirms. SetupControls reads the amount from
 * NavigationServiceParameters.SalaryAdvance and formats it into the title, the conditions text,
 * the optional legal-info text and the continue button. "AED" is passed as the currency argument
 * to the last three. The loan-details list is filled later, when the view model raises a
 * LoanDetails change, through a MoneyTransferDetailsAdapter that reuses the money-transfer details
 * cell layout.
 */
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services;
using BelteZo.Core;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Core.Services;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Core.MoneyTransfer;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    [Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SalaryAdvanceSummaryActivity : ActivityBase<SalaryAdvanceSummaryViewModel>
    {
        #region Constants

        protected override int LayoutId => Resource.Layout.salary_advance_summary;
        protected override int NavigationColorResourceId => Resource.Color.c3_green;
        protected override int StatusBarColorResourceId => Resource.Color.c3_green;

        #endregion

        #region Controls
        
        private NestedRecyclerView _loanDetailsRecyclerView;
        private TextView _salaryAdvanceSummaryTitleTextView;
        private TextView _salaryAdvanceSummarySubtitleTextView;
        private TextView _salaryAdvanceSummaryConditionsTextView;
        private TextView _salaryAdvanceSummaryInfoTextView;

        #endregion

        #region Overrides

        protected override void FindControls()
        {
            base.FindControls();

            // Loan Details
            _loanDetailsRecyclerView = FindViewById<NestedRecyclerView>(Resource.Id.loan_details_recyclerview);
            _salaryAdvanceSummaryTitleTextView = FindViewById<TextView>(Resource.Id.saladvance_summary_title_tv);
            _salaryAdvanceSummarySubtitleTextView = FindViewById<TextView>(Resource.Id.saladvance_summary_subtitle_tv);
            _salaryAdvanceSummaryConditionsTextView = FindViewById<TextView>(Resource.Id.saladvance_summary_conditions_tv);
            _salaryAdvanceSummaryInfoTextView = FindViewById<TextView>(Resource.Id.saladvance_summary_info_tv);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Amount
            var amount = NavigationServiceParameters.SalaryAdvance.Amount;

            // Loan Details
            _loanDetailsRecyclerView?.SetLayoutManager(new AndroidX.RecyclerView.Widget.LinearLayoutManager(this));

            // The title format receives only the amount as {0}. The other formats receive "AED" as
            // {0} and the amount as {1}, so each localized string must use the matching
            // placeholders.
            _salaryAdvanceSummaryTitleTextView.SetText(string.Format(LocalizationHelpers.GetString("SalaryAdvance_Summary_Title"), amount));
            _salaryAdvanceSummarySubtitleTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_Summary_Subtitle"));
            var conditionsText = string.Format(LocalizationHelpers.GetString("SalaryAdvance_Summary_GDPR_Format"), "AED", amount);
            _salaryAdvanceSummaryConditionsTextView.SetText(conditionsText);
            // The legal-info view may be missing, so its text and start gravity are set only when
            // it was found.
            if (_salaryAdvanceSummaryInfoTextView != null)
            {
                _salaryAdvanceSummaryInfoTextView.SetText(string.Format(LocalizationHelpers.GetString("SalaryAdvance_Summary_LegalInfo"), "AED", amount));
                _salaryAdvanceSummaryInfoTextView.Gravity = GravityFlags.Start;
            }
            ContinueButton.SetText(string.Format(LocalizationHelpers.GetString("SalaryAdvance_Summary_CTA"), "AED", amount));
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only LoanDetails changes rebuild the details list; other properties are handled by
            // the base class alone.
            if (propertyName == nameof(ViewModel.LoanDetails))
            {
                UpdateLoanDetails();
            }
        }

        protected override void Cleanup()
        {
            // View references are dropped before the base cleanup runs.
            _loanDetailsRecyclerView = null;
            _salaryAdvanceSummaryTitleTextView = null;
            _salaryAdvanceSummarySubtitleTextView = null;
            _salaryAdvanceSummaryConditionsTextView = null;

            base.Cleanup();
        }
        private void UpdateLoanDetails()
        {
            // Not loaded yet
            if (_loanDetailsRecyclerView == null)
            {
                return;
            }

            // A new adapter is created on each change and filled before it is attached. A null
            // LoanDetails is passed to it unchanged.
            var adapter = new MoneyTransferDetailsAdapter(this, Resource.Layout.money_transfers_details_cell);
            adapter.SetData(ViewModel?.LoanDetails);
            _loanDetailsRecyclerView.SetAdapter(adapter);
        }
        #endregion
    }
}
