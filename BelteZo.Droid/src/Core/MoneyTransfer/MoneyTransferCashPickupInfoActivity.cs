/*
 * Final confirmation screen for a cash-pickup transfer. Setup fills the fixed step titles from
 * localized strings, and later view-model property changes fill the PIN and name-dependent
 * messages, toggle the branch-location button and choose the continue button's label. Three click
 * handlers forward the WhatsApp, copy and branch-search taps to view-model commands. They are
 * bound in SubscribeToViewEvents and unbound in UnsubscribeFromViewEvents using the same method
 * references, so each pair must stay matched. The PIN, share message and step messages are written
 * only when a CashPickupPinInfo change arrives; until then they keep whatever the layout holds.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Xamarin.Essentials;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferCashPickupInfoActivity : ActivityBase<MoneyTransferCashPickupInfoViewModel>
    {
        private TextView _transferConfirmationTextView;
        private TextView _shareCashPickupPinMessageTextView;
        private TextView _cashPickupPinTextView;
        private ImageView _copyIconImageView;
        private ImageView _whatsAppIconImageView;
        private TextView _firstStepCashPickupPinTitleTextView;
        private TextView _firstStepCashPickupPinMessageTextView;
        private TextView _nextStepCashPickupPinTitleTextView;
        private TextView _nextStepCashPickupPinMessageTextView;
        private TextView _finalStepCashPickupPinTitleTextView;
        private TextView _finalStepCashPickupPinMessageTextView;
        private ButtonWithSpinner _searchCashPickupBranchLocationButton;

        protected override int LayoutId => Resource.Layout.activity_money_transfer_cash_pickup_info;

        protected override int GetToolbarLayoutId() => Resource.Layout.toolbar_free;

        public MoneyTransferCashPickupInfoActivity()
        {
        }

        /// <summary>
        /// Constructor taking a JNI handle and an ownership flag, which the Xamarin.Android runtime
        /// uses when wrapping an existing Java instance.
        /// </summary>
        public MoneyTransferCashPickupInfoActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _transferConfirmationTextView = FindViewById<TextView>(Resource.Id.transferConfirmationTextView);
            _shareCashPickupPinMessageTextView = FindViewById<TextView>(Resource.Id.shareCashPickupPinMessageTextView);
            _cashPickupPinTextView = FindViewById<TextView>(Resource.Id.cashPickupPinTextView);
            _copyIconImageView = FindViewById<ImageView>(Resource.Id.copyIconImageView);
            _whatsAppIconImageView = FindViewById<ImageView>(Resource.Id.whatsAppIconImageView);
            _firstStepCashPickupPinTitleTextView = FindViewById<TextView>(Resource.Id.firstStepCashPickupPinTitleTextView);
            _firstStepCashPickupPinMessageTextView = FindViewById<TextView>(Resource.Id.firstStepCashPickupPinMessageTextView);
            _nextStepCashPickupPinTitleTextView = FindViewById<TextView>(Resource.Id.nextStepCashPickupPinTitleTextView);
            _nextStepCashPickupPinMessageTextView = FindViewById<TextView>(Resource.Id.nextStepCashPickupPinMessageTextView);
            _finalStepCashPickupPinTitleTextView = FindViewById<TextView>(Resource.Id.finalStepCashPickupPinTitleTextView);
            _finalStepCashPickupPinMessageTextView = FindViewById<TextView>(Resource.Id.finalStepCashPickupPinMessageTextView);
            _searchCashPickupBranchLocationButton = FindViewById<ButtonWithSpinner>(Resource.Id.searchCashPickupBranchLocationButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // With no format arguments, string.Format returns the localized text with doubled
            // braces collapsed; a placeholder such as {0} in that text would raise
            // FormatException.
            _transferConfirmationTextView.SetText(string.Format(LocalizationHelpers.GetString("You_Are_Done")));
            _firstStepCashPickupPinTitleTextView.SetText(string.Format(LocalizationHelpers.GetString("Cash_Pickup_Congraluations")));
            _firstStepCashPickupPinMessageTextView.SetText(string.Format(LocalizationHelpers.GetString("Cash_Pickup_Transfer_Started")));
            _nextStepCashPickupPinTitleTextView.SetText(string.Format(LocalizationHelpers.GetString("Cash_Pickup_Next_Step")));
            _finalStepCashPickupPinTitleTextView.SetText(string.Format(LocalizationHelpers.GetString("Cash_Pickup_Final_Step")));

            // Called here and again on every SpinAndGoldRetentionExperimentGroup change, so the
            // button has a label before any group value is reported.
            SetContinueButtonText();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Each recognised property name maps to one refresh method, and any other name is left
            // to the base class.
            if (propertyName == nameof(ViewModel.CashPickupPinInfo))
            {
                SetupTextView();
            }
            else if (propertyName == nameof(ViewModel.IsCheckBranchVisible))
            {
                SetCheckBranchButtonVisibility();
            }
            else if(propertyName == nameof(ViewModel.SpinAndGoldRetentionExperimentGroup))
            {
                SetContinueButtonText();
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            _whatsAppIconImageView.BindClick(OnWhatsAppIconImageViewClick);
            _copyIconImageView.BindClick(OnCopyIconImageViewClick);
            _searchCashPickupBranchLocationButton.BindClick(OnSearchCashPickupBranchLocationClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _whatsAppIconImageView.UnbindClick(OnWhatsAppIconImageViewClick);
            _copyIconImageView.UnbindClick(OnCopyIconImageViewClick);
            _searchCashPickupBranchLocationButton.UnbindClick(OnSearchCashPickupBranchLocationClick);
        }

        /// <summary>
        /// Fills the four PIN-dependent text views. If CashPickupPinInfo or Beneficiary is null,
        /// the format argument becomes null, which string.Format renders as empty text. For
        /// example, a next-step message with {0} and {1} and a null FirstName shows only the
        /// country name.
        /// </summary>
        private void SetupTextView()
        {
            _nextStepCashPickupPinMessageTextView.SetText(string.Format(LocalizationHelpers.GetString("CashPickupPin_NextStep_Message_Without_Digit"), ViewModel?.CashPickupPinInfo?.FirstName, ViewModel?.Beneficiary?.CountryName));
            _finalStepCashPickupPinMessageTextView.SetText(string.Format(LocalizationHelpers.GetString("CashPickupPin_FinalStep_Message"), ViewModel?.CashPickupPinInfo?.FirstName));
            _shareCashPickupPinMessageTextView.SetText(string.Format(LocalizationHelpers.GetString("Cash_Pickup_Status_Share_Pin_Info_Without_Digit"), ViewModel?.CashPickupPinInfo?.FirstName));
            // The PIN is shaped by MoneyTransferHelpers and then passed through string.Format with
            // no arguments, so braces in it would be treated as format syntax.
            _cashPickupPinTextView.SetText(string.Format(MoneyTransferHelpers.GetFormattedCashPickupPin(ViewModel?.CashPickupPinInfo?.CashPickupTransferDetails?.CashPickupPin)));
        }

        private void OnWhatsAppIconImageViewClick(object sender, EventArgs e)
        {
            // The command's task is not awaited here, and the same holds for the other two click
            // handlers.
            ViewModel?.StartWhatsAppSendListAsyncCommand?.ExecuteAsync();
        }

        private void OnCopyIconImageViewClick(object sender, EventArgs e)
        {
            ViewModel?.CopyCashPickupPinAsyncCommand.ExecuteAsync();
        }

        private void OnSearchCashPickupBranchLocationClick(object sender, EventArgs e)
        {
            ViewModel?.NavigateToPickUpLocationsAsyncCommand?.ExecuteAsync();
        }

        /// <summary>
        /// Visibility follows IsCheckBranchVisible, and the label is rewritten on every change,
        /// whether the button ends up shown or hidden.
        /// </summary>
        private void SetCheckBranchButtonVisibility()
        {
            _searchCashPickupBranchLocationButton.SetVisible(ViewModel.IsCheckBranchVisible);
            _searchCashPickupBranchLocationButton.SetText(LocalizationHelpers.GetString("Check_Branch_Location_For_Cash"));
        }

        /// <summary>
        /// Chooses the continue label by experiment group using a case-insensitive comparison. "A"
        /// or "a" gives the spin-the-wheel text, "B" or "b" gives the gold-ticket text, and any
        /// other value gives the default acknowledgement text.
        /// </summary>
        private void SetContinueButtonText()
        {
            var expGroup = ViewModel?.SpinAndGoldRetentionExperimentGroup;
            if (StringsHelpers.EqualsCI(expGroup, "A"))
            {
                ContinueButton.SetText(LocalizationHelpers.GetString("MT_SpinTheWheel"));
                return;
            }
            if (StringsHelpers.EqualsCI(expGroup, "B"))
            {
                ContinueButton.SetText(LocalizationHelpers.GetString("MT_GetGoldTicket"));
                return;
            }
            ContinueButton.SetText(LocalizationHelpers.GetString("CTA_OkGotIt"));
        }
    }
}
