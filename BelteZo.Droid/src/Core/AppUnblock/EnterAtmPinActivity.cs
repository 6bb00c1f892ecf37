/*
 * Collects a four-digit number on the ATM PIN step of the app-unblock flow, using the numeric
 * entry field from NumberWizardStepActivityBase. SetupControls sets the texts and the image,
 * configures the field and marks it sensitive. Whenever the view model reports a NumberFieldError
 * change, SetHasError empties the field and resets its error flag. The forgot-PIN button runs the
 * view model's next-navigation command.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Monitoring;
using BelteZo.Core.Modules;
using BelteZo.Core.Modules.AppUnblock;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using Com.UXCam;

namespace BelteZo.Droid.Core.AppUnblock
{
    [Activity(ScreenOrientation = ScreenOrientation.Landscape, TaskAffinity = "com.AppUnblock")]
    public class EnterAtmPinActivity : NumberWizardStepActivityBase<EnterAtmPinViewModel>
    {
        private TextView _titleTextView;
        private AppCompatImageView _pinImage;
        private ButtonWithSpinner _forgotPINButton;

        protected override int LayoutId => Resource.Layout.app_unblock_enter_pin;
        /// <summary>
        /// Returns true so the base class treats this screen's content as sensitive.
        /// </summary>
        protected override bool IsSensitiveData => true;

        public EnterAtmPinActivity()
        {
        }

        public EnterAtmPinActivity(System.IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _titleTextView = FindViewById<TextView>(Resource.Id.title_textView);
            _pinImage = FindViewById<AppCompatImageView>(Resource.Id.pinImage);
            _forgotPINButton = FindViewById<ButtonWithSpinner>(Resource.Id.forgotPINButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _titleTextView.SetText(LocalizationHelpers.GetString("AppUnblock_EnterPinTitle"));
            _pinImage.SetImageResourceEx(this, Resource.Drawable.ic_atm_pin);
            _forgotPINButton.SetText(LocalizationHelpers.GetString("Forgot_ATM_PIN_Title"));
            // The value 4 becomes numberLength, the first argument to EditText.Setup, which fixes
            // the expected digit count.
            SetupEditText(4);
            
            // This runs after SetupEditText, so it targets the same field configured above, and
            // UXCam occludes that field in its recordings.
            UXCam.OccludeSensitiveView(EditText);
        }

        protected override void SetHasError()
        {
            base.SetHasError();
            // After the base handles the error, a field still flagged with an error is emptied and
            // its flag cleared, so the user retypes from blank. A null field counts as no error.
            if (EditText?.HasError ?? false)
            {
                EditText.ClearText();
                EditText.SetHasError(false);
            }
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                // Every change of NumberFieldError, whether set or cleared, runs SetHasError, and
                // the check inside decides whether to clear the field.
                case nameof(ViewModel.NumberFieldError):
                    SetHasError();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            _forgotPINButton.BindClick(ForgotATMPINButtonClicked);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _forgotPINButton.UnbindClick(ForgotATMPINButtonClicked);
            base.UnsubscribeFromViewEvents();
        }

        private void SetupEditText(int numberLength)
        {
            // Returns early when the layout has no entry field, which leaves it unconfigured and
            // unfocused.
            if (EditText == null)
            {
                return;
            }

            EditText.TextSize = 32;
            EditText.Setup(numberLength, null, Resource.Drawable.bordered_background_white_cue_pb, Resource.Color.white_empress, true);
            EditText.FocusAndShowKeyboard();
        }

        private void ForgotATMPINButtonClicked(object sender, System.EventArgs e)
        {
            // Forgot-PIN advances with the same next-navigation command rather than a separate
            // one. The task is not awaited.
            ViewModel?.NavigateNextAsyncCommand?.ExecuteAsync();
        }
    }
}
