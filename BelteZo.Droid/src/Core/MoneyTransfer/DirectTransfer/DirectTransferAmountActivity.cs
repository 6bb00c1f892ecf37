/*
 * Drives the screen where the user types the amount for a direct transfer and sees their card
 * balance and any error from the view model. Each keystroke goes through AmountTextChanged, which
 * reformats the field to two decimals, parses the result and sends it to UpdateAmountAsyncCommand.
 * Changes to CardBalance, DirectTransferSettings and ErrorMessage flow back through
 * OnViewModelPropertyChanged into three update methods, and UpdateBindings runs all three at once.
 * The view fields are filled in FindControls, configured in SetupControls, wired in
 * SubscribeToViewEvents and set to null again in Cleanup.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Text;
using Android.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using System;
using Debug = System.Diagnostics.Debug;

namespace BelteZo.Droid.Core.MoneyTransfer.DirectTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class DirectTransferAmountActivity : ActivityBase<BelteZo.Core.Modules.MoneyTransfer.DirectTransfer.DirectTransferAmountViewModel>
    {
        /// <summary>
        /// The amount input, wrapped in a layout that adds a hint, a suffix and an error state;
        /// FindViewById can return null, so most uses are null-checked.
        /// </summary>
        private TextInputLayoutEx _amountEditText;
        private TextView _titleTextView;
        private TextView _balanceTitleTextView;
        private TextView _balanceValueTextView;
        private TextView _errorMessageTextView;

        protected override int LayoutId => Resource.Layout.activity_direct_transfer_amount;

        protected override int StatusBarColorResourceId => Resource.Color.headerColor;

        protected override void OnResume()
        {
            base.OnResume();
            // Reopening the keyboard here brings it back each time the screen returns to the
            // foreground, not only on first setup.
            _amountEditText?.ShowKeyboard();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Runs the same three updates the property-change handler dispatches one by one, so
            // the whole screen matches the current view model state.
            UpdateCardBalance();
            UpdateDirectTransferSettings();
            UpdateErrorMessage();
        }

        protected override void FindControls()
        {
            base.FindControls();
            _amountEditText = FindViewById<TextInputLayoutEx>(Resource.Id.amountEditText);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _balanceTitleTextView = FindViewById<TextView>(Resource.Id.balanceTitleTextView);
            _balanceValueTextView = FindViewById<TextView>(Resource.Id.balanceValueTextView);
            _errorMessageTextView = FindViewById<TextView>(Resource.Id.errorMessageTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            UIHelpers.SetText(_titleTextView, LocalizationHelpers.GetString("EnterAmount"));
            SetupAmountEditTextWithFloatingHint();

            // The error view starts hidden and empty, so nothing is shown until UpdateErrorMessage
            // receives a non-blank message.
            UIHelpers.SetVisible(_errorMessageTextView, false, false);
            UIHelpers.ClearText(_errorMessageTextView);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(ViewModel.CardBalance):
                    UpdateCardBalance();
                    break;
                case nameof(ViewModel.DirectTransferSettings):
                    UpdateDirectTransferSettings();
                    break;
                case nameof(ViewModel.ErrorMessage):
                    UpdateErrorMessage();
                    break;
            }
        }      

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_amountEditText != null)
            {
                // The control's own event wiring is set up before this handler is attached;
                // UnsubscribeFromViewEvents undoes the two steps in reverse order.
                _amountEditText.SubscribeToViewEvents();
                _amountEditText.TextChanged += AmountTextChanged;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_amountEditText != null)
            {
                // Detaching before the control unsubscribes its own events, and before the base
                // call, mirrors the subscribe order.
                _amountEditText.TextChanged -= AmountTextChanged;
                _amountEditText.UnsubscribeFromViewEvents();
            }
            base.UnsubscribeFromViewEvents();
        }

        protected override void Cleanup()
        {
            // Dropping the view references after the screen is torn down stops this activity from
            // holding onto its views.
            _amountEditText = null;
            _titleTextView = null;
            _balanceTitleTextView = null;
            _balanceValueTextView = null;
            _errorMessageTextView = null;
            base.Cleanup();
        }

        private void AmountTextChanged(object sender, string text)
        {
            if (_amountEditText.EditText == null)
            {
                return;
            }

            // The reformatted text is written back into the same field, so the handler is detached
            // first and reattached afterward; otherwise SetText could re-enter this handler on
            // every pass.
            _amountEditText.TextChanged -= AmountTextChanged;
            _amountEditText.SetText(CurrencyHelpers.GetFormattedAmountWithDecimals(_amountEditText.EditText.Text, 2));
            // Replacing the text resets the caret, so it is moved back to the end to let the user
            // keep typing.
            _amountEditText.EditText.SetSelection(_amountEditText.EditText.Text.Length);
            _amountEditText.TextChanged += AmountTextChanged;

            // If the formatted text does not parse, TryParse sets value to 0, and 0 is what the
            // command receives.
            _ = decimal.TryParse(_amountEditText.EditText.Text, out var value);
            // The null-conditional calls skip sending the amount while the view model or its
            // command is not yet available.
            ViewModel?.UpdateAmountAsyncCommand?.ExecuteAsync(value).FireAndForgetSafeAsync();
        }

        private void UpdateDirectTransferSettings()
        {
            if (_amountEditText?.EditText == null)
            {
                return;
            }

            // Pre-fills the minimum amount the settings allow; with no settings loaded the field
            // shows 1.
            _amountEditText.SetText((ViewModel?.DirectTransferSettings?.MinAmoutToSend ?? 1).ToString());
            _amountEditText.EditText.SetSelection(_amountEditText.EditText.Text.Length);
        }
        
        private void SetupAmountEditTextWithFloatingHint()
        {
            if (_amountEditText != null)
            {
                // The field is marked mandatory, takes at most 20 characters, accepts decimal
                // numbers and shows a fixed AED suffix.
                _amountEditText.SetIsMandatory(true);
                _amountEditText.SetSuffix(new NonEditableText { Value = "AED" });
                _amountEditText.SetHint(LocalizationHelpers.GetString("AmountAED"));
                _amountEditText.SetMaxLength(20);
                _amountEditText.SetDigitType(InputFieldDigitType.Decimal);
                _amountEditText.SetInputType(InputTypes.ClassNumber);
                _amountEditText.ShowKeyboard();
            }
        }
        
        private void UpdateCardBalance()
        {
            // Balance rows appear only for a card whose status equals Active and that is
            // subscribed to balance enquiry; a null CardBalance makes the subscription test false,
            // so both rows stay hidden.
            bool isCBDCardWithAccess = string.Equals(ViewModel?.CardBalance?.CardStatus, BelteZo.Models.Api.CardStatuses.Active) && (ViewModel?.CardBalance?.IsSubscribedToBalanceEnquiry ?? false);
            UIHelpers.SetVisible(_balanceTitleTextView, isCBDCardWithAccess, false);
            UIHelpers.SetVisible(_balanceValueTextView, isCBDCardWithAccess, false);

            if (isCBDCardWithAccess)
            {
                // The title is the localized label followed by ": ", styled with the GothamBook
                // font, the light text color and size 14.
                var balanceTitle = SpannableHelpers.GetFormattedText(this, Resource.Font.GothamBook, LocalizationHelpers.GetString("CurrentBalance") + ": ", Resource.Color.textColorLight, 14);
                UIHelpers.SetTextFormatted(_balanceTitleTextView, balanceTitle);

                var balanceAmount = ViewModel?.CardBalance?.BalanceAmount;

                var balanceValue = CardBalanceHelpers.GetFormattedMoneyTransferCardBalance(this, balanceAmount);

                UIHelpers.SetTextFormatted(_balanceValueTextView, balanceValue);
            }
        }

        private void UpdateErrorMessage()
        {
            if (_errorMessageTextView == null)
            {
                return;
            }

            var errorMessage = ViewModel?.ErrorMessage;
            // A null, empty or whitespace-only message counts as no error.
            var isVisible = !string.IsNullOrWhiteSpace(errorMessage);
            UIHelpers.SetText(_errorMessageTextView, errorMessage);
            UIHelpers.SetVisible(_errorMessageTextView, isVisible, false);
            // The field's error state follows the message's visibility, so clearing the message
            // also clears the highlight.
            _amountEditText.SetHasError(isVisible);
        }
    }
}
