/*
 * Shows the result of a card recharge from the bill payment response kept in the shared navigation
 * parameters. The continue button is labeled Done. The title and subtitle use the transaction
 * result's texts and fall back to localized failure texts when those are missing or blank.
 */
using Android.App;

using BelteZo.Core.Modules.Nol;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.Nol
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class NolRechargeStatusActivity : ActivityBase<NolRechargeStatusViewModel>
    {
        private Android.Widget.TextView? _titleTextView;
        private Android.Widget.TextView? _subTitleTextView;

        protected override int LayoutId => Resource.Layout.Core_Nol_RechargeStatus;

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.titleTextView);
            _subTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.subTitleTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            var response = NavigationServiceParameters.BillPayments.BillPaymentResponse;
            ContinueButton.SetText(LocalizationHelpers.GetString("Done"));
            // A missing response, a missing result or a blank title all lead to the failure title;
            // the subtitle follows the same rule with the description.
            _titleTextView.SetText(!string.IsNullOrWhiteSpace(response?.TransactionResult?.Title) ? response?.TransactionResult?.Title : LocalizationHelpers.GetString("NolRecharge_Failed_Title"));
            _subTitleTextView.SetText(!string.IsNullOrWhiteSpace(response?.TransactionResult?.Description) ? response?.TransactionResult?.Description : LocalizationHelpers.GetString("NolRecharge_Failed_Subtitle"));
        }
    }
}
