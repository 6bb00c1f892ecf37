/*
 * Builds a dashboard card with a bill-payment section and an optional nol-card top-up section, and
 * each section's whole root layout runs a view model command when tapped. SetupControls sets the
 * localized texts and a coloured title whose size depends on the culture. It shows the top-up
 * section only when the view model enables it. SetIsBusyViewState drives only the top-up ElriFen.
 * Click commands are started without awaiting, and any failure goes to the view model's error
 * handler.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using System;
using System.Threading;
using BelteZo.Base.Utilities;
using static Android.Views.View;
using BelteZo.Localization;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Droid.Core.Dashboard.Cards
{
    public class BillPaymentsCardFragment : FragmentBase<BillPaymentsCardViewModel>
    {
        TextView _billPaymentsTitle;
        TextView _billPaymentsSubTitle;
        ButtonWithSpinner _payNowButton;
        TextView _nolcardText1;
        TextView _nolcardText2;
        ButtonWithSpinner _nolTopupButton;
        ElriFen _nolTopupButtonProgressBar;
        LinearLayout _nolCardRootLayout;
        LinearLayout _billPaymentRootLayout;

        Android.Graphics.Color NolTopupButtonTextColor => ResourceHelpers.GetColor(Activity, Resource.Color.GreenNeon);

        protected override int LayoutId=> Resource.Layout.control_bill_payment_card;

        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);

            // Only the top-up ElriFen follows the busy state; the pay-now button's own spinner is
            // not touched here.
            UpdateIsBusyState(isBusy);
        }

        protected override void FindControls(View view)
        {
            base.FindControls(view);

            _billPaymentsTitle = view.FindViewById<TextView>(Resource.Id.billPaymentsTitle);
            _billPaymentsSubTitle = view.FindViewById<TextView>(Resource.Id.billPaymentsSubTitle);
            _payNowButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.payNowButton);
            _nolcardText1 = view.FindViewById<TextView>(Resource.Id.nolcardText1);
            _nolcardText2 = view.FindViewById<TextView>(Resource.Id.nolcardText2);
            _nolTopupButton = view.FindViewById<ButtonWithSpinner>(Resource.Id.nolTopupButton);
            _nolTopupButtonProgressBar = view.FindViewById<ElriFen>(Resource.Id.nolTopupButtonProgressBar);
            _nolCardRootLayout = view.FindViewById<LinearLayout>(Resource.Id.nol_card_root_layout);
            _billPaymentRootLayout = view.FindViewById<LinearLayout>(Resource.Id.bill_payment_root_layout);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // The title uses size 16 for the "ml" and "ta" cultures, compared case-insensitively,
            // and 18 for every other culture; for example "ML" gives 16 and "en" gives 18.
            int titleTextSize = StringsHelpers.EqualsCI(LocalizationHelpers.CurrentCulture, "ml") || StringsHelpers.EqualsCI(LocalizationHelpers.CurrentCulture, "ta") ? 16 : 18;
            // The localized title is formatted with the large text dimension, the orange colour
            // and the size chosen above, then set as formatted text rather than plain text.
            var formattedTitle = SpannableHelpers.GetFormattedText(Context, Resource.Dimension.largeTextSize, LocalizationHelpers.GetString("BillPayments_CardInfo1"), Resource.Color.orangeDesignColor,titleTextSize);
            UIHelpers.SetTextFormatted(_billPaymentsTitle, formattedTitle);
            UIHelpers.SetText(_billPaymentsSubTitle, LocalizationHelpers.GetString("BillPayments_CardInfo2"));
            UIHelpers.SetText(_payNowButton, LocalizationHelpers.GetString("BillPayments_PayNow"));
            _nolcardText1?.SetText(LocalizationHelpers.GetString("NolCard_CardInfo1"));
            _nolcardText2?.SetText(LocalizationHelpers.GetString("NolCard_CardInfo2"));
            SetupNolTopupButton();

            // FEATURE-FLAG for NOL-Topup
            ShowNolTopupCard(ViewModel?.EnableNolTopup ?? false);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Clicks are bound on the root layouts rather than on the buttons, so a tap anywhere
            // in a section runs its command.
            UIHelpers.BindClick(_billPaymentRootLayout, PayNowOnClick);
            UIHelpers.BindClick(_nolCardRootLayout, TopupNowOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_billPaymentRootLayout, PayNowOnClick);
            UIHelpers.UnbindClick(_nolCardRootLayout, TopupNowOnClick);

            base.UnsubscribeFromViewEvents();
        }

        void PayNowOnClick(object sender, EventArgs e)
        {
            // The command task is handed to FireAndForgetSafeAsync with the view model's error
            // handler and no cancellation, so the click handler returns without waiting for the
            // payment flow.
            ViewModel?.PayNowAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler, default(CancellationToken));
        }

        void UpdateIsBusyState(bool? isBusy)
        {
            // A null busy state is treated as not busy here, unlike the null-as-busy rule used by
            // the buy-now button in the BNPL card.
            bool isBusyState = isBusy ?? false;
            _nolTopupButtonProgressBar?.Show(isBusyState);
        }

        void TopupNowOnClick(object sender, EventArgs e)
        {
            ViewModel?.TopupNowAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler, default(CancellationToken));
        }

        void SetupNolTopupButton()
        {
            // When the layout has no top-up button, setting its text is skipped.
            if (_nolTopupButton is null) return;

            UIHelpers.SetText(_nolTopupButton, LocalizationHelpers.GetString("BillPayments_TopupNow"));
        }

        void ShowNolTopupCard(bool show)
        {
            if (_nolCardRootLayout is null) return;

            // Both Enabled and visibility follow the flag, so when the feature is off the section
            // is neither shown nor enabled for its bound click.
            _nolCardRootLayout.Enabled = show;
            _nolCardRootLayout.SetVisible(show);
        }
    }
}
