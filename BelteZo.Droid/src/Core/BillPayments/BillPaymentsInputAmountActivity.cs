/*
 * Portrait screen where the user types an amount to pay the biller held by its view model. Biller
 * details fill the header, and the provider currency becomes a non-editable prefix on the amount
 * field. Each text change reformats the input, moves the cursor to the end, parses it and sends
 * the decimal to the view model's UpdateAmountAsyncCommand. The view model's IsValid changes drive
 * the error text and the red border. The text-changed handler is attached and detached in pairs
 * with the view-event subscription.
 */
using System;
using Android.App;
using Android.Runtime;
using Java.Interop;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.BillPayments;
using AndroidX.AppCompat.Widget;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Android.Widget;
using BelteZo.Core.Helpers;
using TextView = Android.Widget.TextView;

namespace BelteZo.Droid.Core.BillPayments
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class BillPaymentsInputAmountActivity : ActivityBase<BillPaymentsInputAmountViewModel>
    {
        private TextView? _titleTextView;
        private TextView? _providerNameTextView;
        private TextView? _providerNickNameTextView;
        private TextView? _fieldTextView;
        private AppCompatImageView? _providerImageView;
        private TextInputLayoutEx? _amountTextView;
        private TextView? _amountErrorTextView;

        protected override int LayoutId => Resource.Layout.bill_payments_input_amount_activity;

        protected override int StatusBarColorResourceId => Resource.Color.white_color;

        protected override string MainMenuItem => "/billpayments";

        public BillPaymentsInputAmountActivity()
        {
        }

        /// <summary>
        /// Runtime constructor used when Android wraps an existing Java instance.
        /// </summary>
        public BillPaymentsInputAmountActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.title);
            _providerNameTextView = FindViewById<TextView>(Resource.Id.provider_name);
            _providerNickNameTextView = FindViewById<TextView>(Resource.Id.nick_name);
            _fieldTextView = FindViewById<TextView>(Resource.Id.field);
            _providerImageView = FindViewById<AppCompatImageView>(Resource.Id.provider_logo_image_view);
            _amountTextView = FindViewById<TextInputLayoutEx>(Resource.Id.amount_text_layout);
            _amountErrorTextView = FindViewById<TextView>(Resource.Id.amount_error_textview);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _titleTextView.SetText(LocalizationHelpers.GetString("BillPayments"));
            // The error text is filled up front and kept hidden until IsValid becomes false.
            _amountErrorTextView.SetText(LocalizationHelpers.GetError("BillPayments_InvalidInputAmount"));
            _amountErrorTextView.SetVisible(false);
            ContinueButton.SetText(LocalizationHelpers.GetString("Next"));

            SetupAmountEditText();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();

            // Fills biller details at binding; later changes to Biller arrive through
            // OnViewModelPropertyChanged.
            UpdateBillerDetails();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(BillPaymentsInputAmountViewModel.Biller):
                    UpdateBillerDetails();
                    break;
                case nameof(BillPaymentsInputAmountViewModel.IsValid):
                    // Clears the background first, so an amount that turns valid loses the error
                    // border set while it was invalid. A null IsValid hides the error and sets no
                    // border.
                    _amountTextView.SetBackgroundResource(0);
                    _amountErrorTextView.SetVisible(ViewModel?.IsValid == false);
                    if (ViewModel?.IsValid == false)
                    {
                        _amountTextView.SetBackgroundResource(Resource.Drawable.error_border);
                    }

                    break;
            }
        }

        protected override void Cleanup()
        {
            _amountTextView = null;

            base.Cleanup();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The field's events are wired only when it wraps an EditText. The same check on
            // unsubscribe keeps attach and detach balanced.
            if (_amountTextView?.EditText != null)
            {
                _amountTextView.SubscribeToViewEvents();
                _amountTextView.TextChanged += OnEditTextChanged;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_amountTextView?.EditText != null)
            {
                _amountTextView.UnsubscribeFromViewEvents();
                _amountTextView.TextChanged -= OnEditTextChanged;
            }

            base.UnsubscribeFromViewEvents();
        }


        private void UpdateBillerDetails()
        {
            if (ViewModel?.Biller == null)
            {
                return;
            }

            _providerNameTextView.Text = ViewModel.Biller.ProviderName;
            _providerNickNameTextView.Text = ViewModel.Biller.NickName;
            // Joins name and value as "Name: Value"; with a null BillerField the text is just ":
            // ".
            _fieldTextView.Text = ViewModel.Biller.BillerField?.Name + ": " + ViewModel.Biller.BillerField?.Value;

            if (_providerImageView != null)
            {
                if (!string.IsNullOrWhiteSpace(ViewModel?.Biller?.ProviderLogoUrl))
                {
                    ImageHelpers.SetImageResourceEx(_providerImageView, this, ViewModel?.Biller?.ProviderLogoUrl, ImageUrlTypes.Url, 0, 0, false);
                }
                else
                {
                    ImageHelpers.SetImageResourceEx(_providerImageView, this, Resource.Drawable.img_biller_top, 0, 0);
                }
            }

            // A null provider currency gives an empty prefix.
            var nonEditableView = new NonEditableText { Value = ViewModel.Biller.ProviderCurrency ?? string.Empty };
            _amountTextView?.SetPrefix(nonEditableView);
        }

        private void OnEditTextChanged(object? sender, string e)
        {
            if (_amountTextView.EditText == null)
            {
                return;
            }

            // Detached around the write-back, so setting the formatted text does not call this
            // handler again.
            _amountTextView.TextChanged -= OnEditTextChanged;
            _amountTextView.SetText(_amountTextView.EditText.Text.GetFormattedAmountWithDecimals());
            // Places the cursor after the last character of the reformatted text.
            _amountTextView.EditText.SetSelection(_amountTextView.EditText.Text.Length);
            _amountTextView.TextChanged += OnEditTextChanged;

            // The TryParse result is ignored. Text that does not parse leaves amount at 0, which
            // is still sent, so "12.5" sends 12.5 and an empty field sends 0.
            Decimal.TryParse(_amountTextView.EditText.Text, out decimal amount);
            ViewModel?.UpdateAmountAsyncCommand?.ExecuteAsync(amount).FireAndForgetSafeAsync();
        }

        private void SetupAmountEditText()
        {
            _amountTextView.SetIsMandatory(true);
            _amountTextView.SetHintWhenFocused(LocalizationHelpers.GetString("BillPayments_Amount_Placeholder"));
            _amountTextView.SetHint(LocalizationHelpers.GetString("BillPayments_EnterAmount_Placeholder"));
            _amountTextView.SetMaxLength(30);
            // Caps input at 30 characters and asks for a numeric keyboard that allows decimals.
            _amountTextView.SetInputType(Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagDecimal);
            _amountTextView?.ShowKeyboard();
        }
    }
}
