/*
 * Success screen shown once a salary advance has been granted. It shows the amount received in its
 * title and offers actions to check the balance and to download the receipt. The base activity
 * calls the overrides below: FindControls looks up the views, SetupControls fills in their text,
 * and the subscribe and unsubscribe pair attaches and detaches the click handlers. The title
 * amount comes from the shared navigation parameters, not from the view model, while both actions
 * are passed on to view model commands.
 */
using System;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.SalaryAdvance;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Base.Services;
using BelteZo.Core;
using Android.Widget;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.SalaryAdvance
{
    /// <summary>
    /// Success screen. It shows the advance plus fee as the amount received, with actions for the
    /// balance and the receipt.
    /// </summary>
    [Android.App.Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SalaryAdvanceCongratulationsActivity : ActivityBase<SalaryAdvanceCongratulationsViewModel>
    {
        #region Controls

        /// <summary>
        /// These view references are assigned in FindControls. SetupControls and the click binding
        /// use them, so both depend on the lookups having run first.
        /// </summary>
        private AppCompatImageView _congratulationsImageView;
        private TextView _congratulationsTextView;
        private TextView _downloadReceiptTextView;
        private TextView _checkBalanceTextView;
        private LinearLayout _downloadReceiptLinearLayout;
        
        #endregion

        #region Overrides

        protected override int LayoutId => Resource.Layout.salary_advance_congratulations;

        protected override int NavigationColorResourceId => Resource.Color.c3_purple;

        protected override int StatusBarColorResourceId => Resource.Color.c3_purple;

        protected override string MainMenuItem => "/salaryadvance";

        protected override void FindControls()
        {
            base.FindControls();

            _congratulationsImageView = FindViewById<AppCompatImageView>(Resource.Id.result_imageview);
            _congratulationsTextView = FindViewById<TextView>(Resource.Id.result_message_title);
            _downloadReceiptTextView = FindViewById<TextView>(Resource.Id.download_receipt_textview);
            _checkBalanceTextView = FindViewById<TextView>(Resource.Id.check_balance_textview);
            _downloadReceiptLinearLayout = FindViewById<LinearLayout>(Resource.Id.download_receipt_linearlayout);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // ContinueButton is provided by the base activity; only its label is set here.
            ContinueButton.SetText(LocalizationHelpers.GetString("SalaryAdvance_SendMoneyHome"));
            _checkBalanceTextView.SetText(LocalizationHelpers.GetString("SalaryAdvance_CheckBalance"));
            _checkBalanceTextView.SetVisible(true);
            _downloadReceiptTextView.SetText(LocalizationHelpers.GetString("Download_Receipt"));
            _downloadReceiptTextView.SetVisible(true);

            // The GIF is loaded with an argument of 1 for this drawable.
            _congratulationsImageView.LoadGIF(this, Resource.Drawable.icon_congratulations_parachute, 1);

            // This runs last because it writes into _congratulationsTextView and makes it visible
            // once the text is set.
            UpdateAndShowTitle();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Check balance action
            _checkBalanceTextView?.BindClick(OnCheckBalanceClick);

            //Download Receipt
            _downloadReceiptLinearLayout?.BindClick(OnDownloadReceiptClick);
        }

        /// <summary>
        /// Each handler is removed with the same delegate that SubscribeToViewEvents bound, and
        /// before the base unsubscribes, in the reverse order of subscribing.
        /// </summary>
        protected override void UnsubscribeFromViewEvents()
        {
            _checkBalanceTextView?.UnbindClick(OnCheckBalanceClick);
            _downloadReceiptLinearLayout?.UnbindClick(OnDownloadReceiptClick);

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// The view references are cleared before the base cleanup runs.
        /// </summary>
        protected override void Cleanup()
        {
            _congratulationsImageView = null;
            _congratulationsTextView = null;
            _checkBalanceTextView = null;

            base.Cleanup();
        }
        
        /// <summary>
        /// Both null-conditional chains make a tap do nothing when the view model or its command is
        /// null. The returned task is not awaited, so the handler returns at once.
        /// </summary>
        private void OnDownloadReceiptClick(object sender, EventArgs e) => ViewModel?.DownloadReceiptAsyncCommand?.ExecuteAsync();
        private void OnCheckBalanceClick(object sender, EventArgs e) => ViewModel?.CheckBalanceAsyncCommand?.ExecuteAsync();

        /// <summary>
        /// The total is the amount plus the fee, each read from the navigation parameters. For
        /// example, an amount of 500 and a fee of 45 show "AED 545".
        /// </summary>
        private void UpdateAndShowTitle()
        {
            // Amount and fee are read from the static navigation parameters, so whatever values
            // the previous step left there decide the title.
            var advanceAmount = NavigationServiceParameters.SalaryAdvance.Amount;
            var fee = NavigationServiceParameters.SalaryAdvance.Fee;
            var totalAmount = advanceAmount + fee;
            // The currency code is fixed and the sum uses its default string conversion.
            var totalAmountText = string.Format("{0} {1}", "AED", totalAmount);

            // The localized title is a format template whose first placeholder receives the text
            // built above, for example "AED 545".
            _congratulationsTextView.SetText(string.Format(LocalizationHelpers.GetString("SalaryAdvance_ReceiveAmountTitle"), totalAmountText));
            _congratulationsTextView.SetVisible(true);
        }
        #endregion
    }
}
