/*
 * Shows one repeat-transfer card for the single RepeatTransfer passed to NewInstance.
 * SetupControls writes the flag, recipient name, amount and transfer type once, and the continue
 * button runs RepeatTransferAsyncCommand with that same transfer. Busy and sending changes in the
 * view model update the button only on the card whose beneficiary matches the view model's
 * SelectedBeneficiary.
 */
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.MoneyTransfer;
using System;

namespace BelteZo.Droid.Core.Dashboard
{
    public class RepeatTransferFragment : FragmentBase<RepeatTransfersViewModel>
    {
        #region Fields
        private AppCompatImageView _countryFlagImageView;
        private TextView _transferTypeTextView;
        private TextView _nameTextView;
        private TextView _amountTextView;
        private ButtonWithSpinner _continueButton;
        #endregion

        #region Properties
        public RepeatTransfer RepeatTransfer { get; set; }
        protected override int LayoutId => Resource.Layout.layout_dashboard_repeat_transfer;
        #endregion

        #region Overrides
        /// <summary>
        /// Releases the flag view and the transfer held by this card before the base class cleans
        /// up.
        /// </summary>
        public override void Cleanup()
        {
            _countryFlagImageView = null;
            RepeatTransfer = null;
            base.Cleanup();
        }

        #endregion

        #region CTORs
        public RepeatTransferFragment()
        {

        }

        /// <summary>
        /// The transfer is assigned through the property after construction. If the parameterless
        /// constructor is used instead, RepeatTransfer stays null and the null-conditional reads in
        /// SetupControls show empty values.
        /// </summary>
        public static RepeatTransferFragment NewInstance(RepeatTransfer repeatTransfer)
        {
            return new RepeatTransferFragment()
            {
                RepeatTransfer = repeatTransfer
            };
        }

        #endregion

        protected override void FindControls(View view)
        {
            base.FindControls(view);
            _countryFlagImageView = view?.FindViewById<AppCompatImageView>(Resource.Id.countryFlagImageView);
            _transferTypeTextView = view?.FindViewById<TextView>(Resource.Id.transferTypeTextView);
            _nameTextView = view?.FindViewById<TextView>(Resource.Id.nameTextView);
            _amountTextView = view?.FindViewById<TextView>(Resource.Id.amountTextView);
            _continueButton = view?.FindViewById<ButtonWithSpinner>(Resource.Id.continueButton);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            _countryFlagImageView?.SetImageResource(ResourceHelpers.GetCountryFlagResourceId(Context, RepeatTransfer?.Country?.Code2));
            _nameTextView.SetText(RepeatTransfer?.FullName);
            // Shows, for example, "AED 150.00". Like the lines around it, this tolerates a null
            // RepeatTransfer.
            _amountTextView.SetText(string.Format("{0} {1:0.00}", RepeatTransfer?.SendCurrency, RepeatTransfer?.SendAmount));
            _continueButton.SetText(LocalizationHelpers.GetString("CTA_TransferAgain"));
            _continueButton?.SetLeftDrawable(Resource.Drawable.exrchange_redbtn);
            // A missing type becomes empty. The comparisons ignore case, and a type other than
            // BANKTRANSFER or CASHPICKUP leaves the layout's text unchanged.
            var type = RepeatTransfer?.TransferType ?? string.Empty;
            if (StringsHelpers.EqualsCI(type, "BANKTRANSFER"))
            {
                _transferTypeTextView.SetText(LocalizationHelpers.GetString("BankTransfer"));
                return;
            }
            if (StringsHelpers.EqualsCI(type, "CASHPICKUP"))
            {
                _transferTypeTextView.SetText(LocalizationHelpers.GetString("CashPickup"));
            }
        }

        /// <summary>
        /// The button reacts only when the selection is non-null and its Id matches this card's
        /// beneficiary Id, so other cards keep their state. A null isBusy counts as busy. While
        /// sending, -1 is passed instead of the exchange icon. Example: isBusy false with
        /// IsSendingMoney true gives a busy button given -1.
        /// </summary>
        protected override void SetIsBusyViewState(bool? isBusy)
        {
            base.SetIsBusyViewState(isBusy);
            var selectedBeneficiary = ViewModel?.SelectedBeneficiary;
            if (selectedBeneficiary != null && selectedBeneficiary.Id == RepeatTransfer?.MoneyTransferBeneficiary?.Id)
            {
                var isSending = ViewModel?.IsSendingMoney ?? false;
                _continueButton?.SetIsBusy((isBusy ?? true) || isSending);
                _continueButton?.SetLeftDrawable(isSending ? -1 : Resource.Drawable.exrchange_redbtn);
            }
        }
        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            // Either property re-evaluates the button, always using the current IsBusy value.
            if (propertyName == nameof(ViewModel.IsBusy) || propertyName == nameof(ViewModel.IsSendingMoney))
            {
                SetIsBusyViewState(ViewModel?.IsBusy);
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            _continueButton.BindClick(OnContinueButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _continueButton.UnbindClick(OnContinueButtonClick);
            base.UnsubscribeFromViewEvents();
        }

        #region Events
        /// <summary>
        /// Passes this card's own RepeatTransfer to the command, which is how the command learns
        /// which transfer to repeat. Nothing happens without a view model or command.
        /// </summary>
        private void OnContinueButtonClick(object sender, EventArgs e)
        {
            var command = ViewModel?.RepeatTransferAsyncCommand;
            if (command == null)
            {
                return;
            }
            TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync(RepeatTransfer), ViewModel?.ErrorHandler);
        }
        #endregion
    }
}
