/*
 * Shows the chosen ILOE payment option's name, premium, VAT, fee and total before payment, with
 * the continue button labelled as a pay-now action. Its values come from the shared
 * NavigationServiceParameters.ILOE.SelectedPaymentOption, not from the view model, so the option
 * must be stored there before this activity opens. The display is filled once from SetupControls;
 * nothing here refreshes it later.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Core.Modules.ILOE;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using Resource = BelteZo.Droid.Resource;
using Android.Content.PM;
using BelteZo.Core;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Core.ILOE
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class ILOESummaryActivity : ActivityBase<ILOESummaryViewModel>
    {
        #region Fields

        private TextView _paymentOptionsTitleTextView;
        private TextView _premiumAmountTitleTextView;
        private TextView _vatTitleTextView;
        private TextView _transactionFeeTitleTextView;
        private TextView _totalAmountTitleTextView;
        private TextView _paymentOptionsTextView;
        private TextView _premiumAmountTextView;
        private TextView _vatTextView;
        private TextView _transactionAmountTextView;
        private TextView _totalAmountTextView;
        private TextView _vatInfoTextView;

        private AppCompatImageView _dubaiInsuranceHeaderImageView;
        private TextView _summaryTextView;

        private ConstraintLayout _summaryLayout;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.ILOE_Summary_Activity;
        protected override int NavigationColorResourceId => Resource.Color.c3_primary_500;
        protected override int StatusBarColorResourceId => Resource.Color.c3_primary_500;

        #endregion

        #region Override Methods

        protected override void FindControls()
        {
            base.FindControls();

            _paymentOptionsTitleTextView = FindViewById<TextView>(Resource.Id.paymentOptionTitleTextView);
            _premiumAmountTitleTextView = FindViewById<TextView>(Resource.Id.premiumAmountTitleTextView);
            _vatTitleTextView = FindViewById<TextView>(Resource.Id.vatTitleTextView);
            _transactionFeeTitleTextView = FindViewById<TextView>(Resource.Id.transactionFeeTitleTextView);
            _totalAmountTitleTextView = FindViewById<TextView>(Resource.Id.totalAmountTitleTextView);

            _paymentOptionsTextView = FindViewById<TextView>(Resource.Id.paymentOptionTextView);
            _premiumAmountTextView = FindViewById<TextView>(Resource.Id.premiumAmountTextView);
            _vatTextView = FindViewById<TextView>(Resource.Id.vatTextView);
            _transactionAmountTextView = FindViewById<TextView>(Resource.Id.transactionFeeTextView);
            _totalAmountTextView = FindViewById<TextView>(Resource.Id.totalAmountTextView);

            _dubaiInsuranceHeaderImageView = FindViewById<AppCompatImageView>(Resource.Id.dubaiInsuranceImageView);

            _summaryTextView = FindViewById<TextView>(Resource.Id.summaryTextView);

            _summaryLayout = FindViewById<ConstraintLayout>(Resource.Id.summaryLayout);

            _vatInfoTextView = FindViewById<TextView>(Resource.Id.vatInfoTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Only the continue button text changes here; the button's click behaviour is left to
            // the base class.
            UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("BillPayments_PayNow"));

            UpdateSummaryTextViews();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The value fields are blanked first so that, when no option is selected, the screen shows
        /// empty values and not text left over from the layout.
        /// </summary>
        private void UpdateSummaryTextViews()
        {
            UIHelpers.SetText(_paymentOptionsTextView, string.Empty);
            UIHelpers.SetText(_premiumAmountTextView, string.Empty);
            UIHelpers.SetText(_vatTextView, string.Empty);
            UIHelpers.SetText(_transactionAmountTextView, string.Empty);
            UIHelpers.SetText(_totalAmountTextView, string.Empty);


            // With no selected option, the method stops after blanking; the VAT info line is not
            // changed in that case.
            if (NavigationServiceParameters.ILOE.SelectedPaymentOption is null)
                return;

            UIHelpers.SetText(_paymentOptionsTextView, NavigationServiceParameters.ILOE.SelectedPaymentOption.Name);
            // Each amount goes through the localized "AED" string used as a format pattern: if it
            // were "AED {0}", an Amount of 50 would show as "AED 50". ToString uses the current
            // culture, so decimal separators follow the device setting.
            UIHelpers.SetText(_premiumAmountTextView, string.Format(LocalizationHelpers.GetString("AED"), NavigationServiceParameters.ILOE.SelectedPaymentOption.Amount.ToString()));
            UIHelpers.SetText(_vatTextView, string.Format(LocalizationHelpers.GetString("AED"), NavigationServiceParameters.ILOE.SelectedPaymentOption.AmountVAT.ToString()));
            UIHelpers.SetText(_transactionAmountTextView, string.Format(LocalizationHelpers.GetString("AED"), NavigationServiceParameters.ILOE.SelectedPaymentOption.Fee.ToString()));
            UIHelpers.SetText(_totalAmountTextView, string.Format(LocalizationHelpers.GetString("AED"), NavigationServiceParameters.ILOE.SelectedPaymentOption.TotalAmount.ToString()));
            // AmountVAT is passed as a value here, not as a string, so string.Format formats it
            // inside the localized VAT note.
            UIHelpers.SetText(_vatInfoTextView, string.Format(LocalizationHelpers.GetString("ILOE_Summary_VATInfo"), NavigationServiceParameters.ILOE.SelectedPaymentOption.AmountVAT));
        }

        #endregion
    }
}
