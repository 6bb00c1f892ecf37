/*
 * Collects the user's current password as a wizard step. Every edit pushes the field's full text
 * to the view model through UpdatePasswordAsyncCommand. A show/hide label toggles masking, and a
 * forgot-password button runs its own command. Setup, rebinding and cleanup each empty both the
 * view model's copy and the field, and setup and cleanup also restore masking, so each pass starts
 * empty and hidden. View events are attached in SubscribeToViewEvents and detached, along with the
 * field's input filters, in UnsubscribeFromViewEvents.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Text;
using Android.Views;
using Android.Widget;
using BelteZo.Droid.Base;
using BelteZo.Core.Modules.ChangePassword;
using BelteZo.Droid.Controls;
using BelteZo.Localization;
using BelteZo.Base.Utilities;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Core
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class OldPasswordActivity : WizardStepActivityBase<OldPasswordViewModel>
    {
        protected override int LayoutId => Resource.Layout.page_old_password;

        private AutoFocusEditText _passwordEditText;
        private Android.Widget.TextView _showPasswordTextView;
        private ButtonWithSpinner _forgotPasswordButton;

        public OldPasswordActivity() { }
        public OldPasswordActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer) { }

        protected override void FindControls()
        {
            base.FindControls();
            _passwordEditText = FindViewById<AutoFocusEditText>(Resource.Id.page_old_password__password_edittext);
            _showPasswordTextView = FindViewById<Android.Widget.TextView>(Resource.Id.page_old_password__show_password_textView);
            _forgotPasswordButton = FindViewById<ButtonWithSpinner>(Resource.Id.page_old_password__forgot_password_button);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The right padding is widened to make room for the show/hide label before the field
            // takes focus.
            if (_passwordEditText != null)
            {
                SetPasswordEditTextPaddingRight();
                _passwordEditText.FocusAndShowKeyboard();
            }

            _showPasswordTextView.SetText(LocalizationHelpers.GetString("Show"));
            _forgotPasswordButton.SetText(LocalizationHelpers.GetString("ForgotPassword"));
            // Each setup starts with the password masked and empty.
            HidePassword();
            CleanPassword();
            _forgotPasswordButton?.SetVisible(true);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_passwordEditText != null)
            {
                _passwordEditText.TextChanged += PasswordEditTextOnTextChanged;
            }

            if (_showPasswordTextView != null)
            {
                _showPasswordTextView.Click += OnShowPasswordTextViewClick;
            }

            if (_forgotPasswordButton != null)
            {
                _forgotPasswordButton.Click += OnForgotPasswordButtonClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            if (_passwordEditText != null)
            {
                _passwordEditText.TextChanged -= PasswordEditTextOnTextChanged;
                _passwordEditText.RemoveInputFilters();
            }

            if (_showPasswordTextView != null)
            {
                _showPasswordTextView.Click -= OnShowPasswordTextViewClick;
            }

            if (_forgotPasswordButton != null)
            {
                _forgotPasswordButton.Click -= OnForgotPasswordButtonClick;
            }
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            CleanPassword();
        }

        protected override void Cleanup()
        {
            HidePassword();
            CleanPassword();
            _passwordEditText = null;
            _showPasswordTextView = null;
            base.Cleanup();
        }

        private void PasswordEditTextOnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Sends the whole current text rather than the change, so the view model holds the
            // field's latest full value.
            ViewModel?.UpdatePasswordAsyncCommand?.ExecuteAsync(_passwordEditText?.Text).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Resets the view model's password to an empty string before clearing the field itself.
        /// </summary>
        private void CleanPassword()
        {
            ViewModel?.UpdatePasswordAsyncCommand?.ExecuteAsync(string.Empty).FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
            _passwordEditText.ClearText();
        }

        private void SetPasswordEditTextPaddingRight()
        {
            if (_showPasswordTextView == null || _passwordEditText == null)
            {
                return;
            }

            // Measuring with 0, 0 (an unspecified spec) gives the label's natural width before
            // layout has run; a width of 0 leaves the padding unchanged.
            _showPasswordTextView.Measure(0, 0);
            int eyeWidth = _showPasswordTextView.MeasuredWidth;

            if (eyeWidth > 0)
            {
                // Adds the label width plus 10 pixels to the existing padding: 16 plus a 60-pixel
                // label gives 86.
                int rightPadding = _passwordEditText.PaddingRight + eyeWidth + 10;
                _passwordEditText.SetPadding(_passwordEditText.PaddingLeft, _passwordEditText.PaddingTop, rightPadding, _passwordEditText.PaddingBottom);
            }
        }
        
        private void OnShowPasswordTextViewClick(object sender, EventArgs e)
        {
            if(_passwordEditText == null)
            {
                return;
            }

            // The cursor position is saved because swapping the transformation method can move it;
            // it is restored below.
            int selectionEnd = _passwordEditText.SelectionEnd;

            // The masking state is read from the field itself: an asterisk transformation means
            // hidden, and anything else means shown.
            if (_passwordEditText.TransformationMethod is AsteriskPasswordTransformationMethod)
            {
                ShowPassword();
            }
            else
            {
                HidePassword();
            }

            _passwordEditText.SetSelection(selectionEnd);
        }

        private void ShowPassword()
        {
            if (_passwordEditText != null)
            {
                // A null transformation shows the raw characters.
                _passwordEditText.TransformationMethod = null;
            }

            _showPasswordTextView.SetText(LocalizationHelpers.GetString("Hide"));
        }

        private void HidePassword()
        {
            if (_passwordEditText != null)
            {
                _passwordEditText.TransformationMethod = new AsteriskPasswordTransformationMethod();
            }

            _showPasswordTextView.SetText(LocalizationHelpers.GetString("Show"));
        }

        private void OnForgotPasswordButtonClick(object sender, EventArgs e)
        {
            ViewModel?.ForgotPasswordCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
    }
}
