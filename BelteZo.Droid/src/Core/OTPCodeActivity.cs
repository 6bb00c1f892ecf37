/*
 * Drives the one-time-code entry screen of a number wizard. It shows the number the code was sent
 * to, a six-character code field, a resend button with a countdown, and an optional change-number
 * button. When view-model events are subscribed, it starts the Play services SMS Retriever. Once
 * that task succeeds, a broadcast receiver is registered that passes the read code back through
 * OnSMSRead, which fills the field and runs the continue command. Unsubscribing from view-model
 * events unregisters the receiver. The navigation parameters OTPReason and WizardFlow choose the
 * toolbar, the number masking and how the change-number button behaves.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Gms.Auth.Api.Phone;
using Android.Gms.Tasks;
using Android.Text;
using Android.Text.Style;
using Com.UXCam;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using System.Collections.Generic;
using BelteZo.Base.Services.Helpers;
using Xamarin.Essentials;

namespace BelteZo.Droid.Core
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class OTPCodeActivity : NumberWizardStepActivityBase<OTPCodeViewModel>,
        IOTPBroadcastReceiverListener, IOnSuccessListener
        
    {
        /// <summary>
        /// Loaded from resources in FindControls and used to colour the whole change-number label
        /// in SetupChangePhoneNumberButton.
        /// </summary>
        private Android.Graphics.Color _resendCodeActiveTextColor;
        private Android.Graphics.Color _resendCodeInactiveTextColor;
        /// <summary>
        /// Resolved lazily from the container by OnSMSRead and by RegisterOtpBroadcastReceiver,
        /// whichever runs first, so both use one instance.
        /// </summary>
        private IEventTrackingManager _eventTrackingManager;

        protected override int LayoutId => Resource.Layout.page_otp_code;
        protected override bool IsSensitiveData => true;

        private Android.Widget.TextView _phoneNumberTextView;
        private ButtonWithSpinner _changePhoneNumberButton;
        private ButtonWithSpinner _resendCodeButton;
        /// <summary>
        /// Receiver for SMS Retriever broadcasts, or null when none is registered; the register and
        /// unregister helpers keep at most one registered at a time.
        /// </summary>
        private OTPBroadcastReceiver _otpBroadcastReceiver;

        public OTPCodeActivity() { }
        public OTPCodeActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        protected override void SubscribeToViewModelEvents()
        {
            // Starting the retriever only arms it; the receiver is registered later in OnSuccess.
            // A failed task registers nothing, so the code must then be typed by hand.
            SmsRetriever.GetClient(this).StartSmsRetriever()
                .AddOnSuccessListener(this);
            base.SubscribeToViewModelEvents();
        }

        protected override void UnsubscribeFromViewModelEvents()
        {
            // Drops the receiver so retrieved messages no longer reach this activity once
            // view-model events are off.
            UnregisterOtpBroadcastReceiver();
            base.UnsubscribeFromViewModelEvents();
        }

        /// <summary>
        /// Called by the receiver with the extracted code; logs an otp_autofill event tagged with
        /// the device OS, then submits the code as if continue had been tapped.
        /// </summary>
        public void OnSMSRead(string code)
        {
            var logDictionary = new Dictionary<string, string>
            {
                    { "Device OS", DevicePlatform.Android.ToString() }
            };

             _eventTrackingManager ??= Container.Resolve<IEventTrackingManager>();
            _eventTrackingManager?.Log("otp_autofill", logDictionary);

            // Both the text update and the command touch views, so they are posted to the UI
            // thread.
            RunOnUiThread(() =>
            {
                UIHelpers.SetText(EditText, code);
                // The command is not awaited; the view model's ErrorHandler is passed along with
                // the returned task.
                ViewModel?.ContinueAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
            });
        }
        protected override void FindControls()
        {
            base.FindControls();
            _phoneNumberTextView = FindViewById<Android.Widget.TextView>(Resource.Id.page_otp_code__phone_number_textView);
            _changePhoneNumberButton = FindViewById<ButtonWithSpinner>(Resource.Id.page_otp_code__change_phone_number_button);
            _resendCodeButton = FindViewById<ButtonWithSpinner>(Resource.Id.page_otp_code__send_code_button);
            _resendCodeActiveTextColor = Helpers.ResourceHelpers.GetColor(this, Resource.Color.blueTextColor);
            _resendCodeInactiveTextColor = Helpers.ResourceHelpers.GetColor(this, Resource.Color.grayItemColor);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Six is both the length-filter cap and the length handed to the field's Setup.
            SetupEditText(6);
            SetupChangePhoneNumberButton();
            SetupTimerTextView();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.PhoneNumber):
                    UpdatePhoneNumber();
                    break;
                // Either value changes the countdown text or the enabled state, so both redraw the
                // resend button on the UI thread.
                case nameof(ViewModel.ResendCodeElapsed):
                case nameof(ViewModel.CanResendOtp):
                    RunOnUiThread(SetupTimerTextView);
                    break;
            }
        }
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The change-number click is not bound for salary-advance and beneficiary-transfer
            // reasons; visibility is decided separately in SetupChangePhoneNumberButton, which
            // excludes a different set of reasons.
            if (NavigationServiceParameters.OTPReason != ConfirmationModalType.SalaryAdvance.ToString() 
                && NavigationServiceParameters.OTPReason != ConfirmationModalType.DirectTransferBeneficiary.ToString())
            {
                _changePhoneNumberButton.BindClick(OnChangePhoneNumberButtonClick);
            }
            _resendCodeButton.BindClick(ResendCodeButtonClick);
        }

        private void OnChangePhoneNumberButtonClick(object sender, EventArgs e)
        {
            UIHelpers.ClearText(EditText);
            ViewModel?.ChangePhoneNumberAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _resendCodeButton.UnbindClick(ResendCodeButtonClick);
            _changePhoneNumberButton.UnbindClick(OnChangePhoneNumberButtonClick);
            base.UnsubscribeFromViewEvents();
        }

        protected override int GetToolbarLayoutId()
        {
            var wizardFlow = NavigationServiceParameters.WizardFlow;

            // Only the sign-up flow gets the create-account toolbar; this is an exact,
            // case-sensitive string match.
            if (wizardFlow == WizardFlow.SignUp.ToString())
            {
                return Resource.Layout.toolbar_create_account_wizard;
            }

            return base.GetToolbarLayoutId();
        }

        protected override void Cleanup()
        {
            _phoneNumberTextView = null;
            _changePhoneNumberButton = null;
            _resendCodeButton = null;
            base.Cleanup();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdatePhoneNumber();
            SetupTimerTextView();
            SetupChangePhoneNumberButton();
        }

        private void SetupEditText(int numberLength)
        {
            if (EditText == null)
            {
                return;
            }

            EditText.TextSize = 32f;
            // Caps the field at numberLength characters, so longer typed or pasted input is cut.
            EditText.AddFilters(new InputFilterLengthFilter(numberLength));
            EditText.Setup(numberLength, null, Resource.Drawable.underline_edit_text, Resource.Color.whiteText);
            EditText.FocusAndShowKeyboard();
        }

        /// <summary>
        /// Enables the resend button and shows the plain, underlined label when CanResendOtp is
        /// true; otherwise disables it and appends the remaining count. A missing view model blanks
        /// the label.
        /// </summary>
        private void SetupTimerTextView()
        {
            if (_resendCodeButton == null)
            {
                return;
            }

            if (ViewModel == null)
            {
                UIHelpers.ClearText(_resendCodeButton);
                return;
            }

            var timerText = LocalizationHelpers.GetString("CreateAccount_OTP_ResendCode");

            _resendCodeButton.Enabled = ViewModel.CanResendOtp;

            if (!ViewModel.CanResendOtp)
            {
                // Pads single-digit counts with one extra space so the label keeps its width: 7
                // gives "label:  7" and 15 gives "label: 15".
                var space = ViewModel.ResendCodeElapsed < 10 ? "  " : " ";
                timerText = LocalizationHelpers.GetString("CreateAccount_OTP_ResendCode") + ":" + $"{space}{ViewModel.ResendCodeElapsed}";
            }

            var spannableString = new SpannableString(timerText);
            _resendCodeButton.SetTextFormatted(spannableString);
            _resendCodeButton.SetUnderlineVisibility(ViewModel.CanResendOtp);
        }
        private void ResendCodeButtonClick(object sender, EventArgs e)
        {
            UIHelpers.ClearText(EditText);
            ViewModel?.ResendOtpCodeAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Formats the view model's number for display, masks part of it in the app-unblock flow,
        /// and inserts it into the localized Sent_to_number template.
        /// </summary>
        private void UpdatePhoneNumber()
        {
            var phoneNumber = (ViewModel?.PhoneNumber).FormatUserPhoneNumberForDisplay();
            if (NavigationServiceParameters.WizardFlow.EqualsCI(WizardFlow.AppUnblock.ToString()) && phoneNumber.Length > 11)
            {
                // Replaces characters 6 to 10 with five asterisks and keeps the length, so
                // ABCDEFGHIJKLM becomes ABCDEF*****LM; strings of 11 or fewer characters stay
                // unmasked.
                phoneNumber = phoneNumber.Substring(0, 6) + new string('*', 5) + phoneNumber.Substring(11);
            }

            _phoneNumberTextView.SetText(string.Format(LocalizationHelpers.GetString("Sent_to_number"), phoneNumber));
        }

        /// <summary>
        /// Success callback of the StartSmsRetriever task; the result object itself is not used.
        /// </summary>
        public void OnSuccess(Java.Lang.Object result)
        {
            RegisterOtpBroadcastReceiver();
        }

        private void RegisterOtpBroadcastReceiver()
        {
            // Unregistering first stops a repeated success callback from leaving an earlier
            // receiver registered.
            UnregisterOtpBroadcastReceiver();
            _eventTrackingManager ??= Container.Resolve<IEventTrackingManager>();
            _otpBroadcastReceiver = new OTPBroadcastReceiver(this, _eventTrackingManager);
            // The filter matches only the SMS Retriever action, and SendPermission limits delivery
            // to senders holding that permission.
            RegisterReceiver(_otpBroadcastReceiver, new Android.Content.IntentFilter(SmsRetriever.SmsRetrievedAction), SmsRetriever.SendPermission, null);
        }

        private void UnregisterOtpBroadcastReceiver()
        {
            if (_otpBroadcastReceiver == null)
            {
                return;
            }

            UnregisterReceiver(_otpBroadcastReceiver);
            // Nulling the field makes a second call a no-op instead of unregistering twice.
            _otpBroadcastReceiver = null;
        }

        private void SetupChangePhoneNumberButton()
        {
            if (_changePhoneNumberButton == null)
            {
                return;
            }

            var wizardFlow = NavigationServiceParameters.OTPReason;
            // Hidden for beneficiary transfer, bill payment and device binding; any other reason,
            // including an unset one, shows the button.
            var shouldBeVisible = wizardFlow != ConfirmationModalType.DirectTransferBeneficiary.ToString() 
                                  && wizardFlow != ConfirmationModalType.BillPayment.ToString()
                                  && wizardFlow != ConfirmationModalType.DeviceBinding.ToString();

            _changePhoneNumberButton.SetVisible(shouldBeVisible, false);
            // Clickable follows visibility, so a hidden button takes no taps.
            _changePhoneNumberButton.Clickable = shouldBeVisible;

            if (shouldBeVisible)
            {
                var spannableString = new SpannableString(LocalizationHelpers.GetString("CTA_ChangeNumber"));
                // The span runs from index 0 to the label's length, colouring the whole text.
                spannableString.SetSpan(new ForegroundColorSpan(_resendCodeActiveTextColor), 0, LocalizationHelpers.GetString("CTA_ChangeNumber").Length, 0);
                _changePhoneNumberButton.TextFormatted = spannableString;
            }
        }
    }
}
