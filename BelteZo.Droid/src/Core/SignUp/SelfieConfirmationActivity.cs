/*
 * Shows the captured selfie for the user to confirm and offers a retry. SetupControls fills a
 * three-part hint, the try-again label, and a continue label that reads YesContinue in the SignUp
 * flow and Next otherwise. The image is drawn from the view model's Selfie string, treated as
 * Base64 by SetImageResourceEx. It is drawn when bindings update and again whenever Selfie
 * changes. Try again simply goes back a step through OnGoBack.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.SignUp;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.SignUp
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SelfieConfirmationActivity : WizardStepActivityBase<SelfieConfirmationViewModel>
    {
        private TextView _helpTextView;
        private ButtonWithSpinner _tryAgainButton;
        private AppCompatImageView _imageView;

        protected override int LayoutId => Resource.Layout.Page_SignUp_Selfie_Confirmation;

        public SelfieConfirmationActivity()
        {
        }

        public SelfieConfirmationActivity(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();
            _helpTextView = FindViewById<TextView>(Resource.Id.helpTextView);
            _tryAgainButton = FindViewById<ButtonWithSpinner>(Resource.Id.tryAgainButton);
            _imageView = FindViewById<AppCompatImageView>(Resource.Id.imageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // Joins the three hints so that each later part begins on a new line after one space:
            // hint1, newline, space, hint2, newline, space, hint3.
            var helpText = LocalizationHelpers.GetString("CreateAccount_Selfie_Confirmation_Hint1") + System.Environment.NewLine + " " +
                            LocalizationHelpers.GetString("CreateAccount_Selfie_Confirmation_Hint2") + System.Environment.NewLine + " " +
                            LocalizationHelpers.GetString("CreateAccount_Selfie_Confirmation_Hint3");
            UIHelpers.SetText(_helpTextView, helpText);
            UIHelpers.SetText(_tryAgainButton, LocalizationHelpers.GetString("CTA_NoTryAgain"));


            var continueButtonText = NavigationServiceParameters.WizardFlow == "SignUp"
                ? LocalizationHelpers.GetString("YesContinue")
                : LocalizationHelpers.GetString("Next");

            UIHelpers.SetText(ContinueButton, continueButtonText);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The handler is attached directly rather than through UIHelpers.BindClick, so the
            // null check keeps a missing button from being subscribed. UnsubscribeFromViewEvents
            // detaches the same handler under the same check.
            if (_tryAgainButton != null)
            {
                _tryAgainButton.Click += TryAgainButtonClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_tryAgainButton != null)
            {
                _tryAgainButton.Click -= TryAgainButtonClick;
            }

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Goes back to the previous step rather than running a view model command.
        /// </summary>
        private void TryAgainButtonClick(object sender, EventArgs e)
        {
            OnGoBack();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            // Draws the image when bindings update too, so a selfie already present before any
            // change notification is shown.
            UpdateImage();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(SelfieConfirmationViewModel.Selfie))
            {
                UpdateImage();
            }
        }

        protected override void Cleanup()
        {
            _helpTextView = null;
            _tryAgainButton = null;
            _imageView = null;
            base.Cleanup();
        }

        protected override int GetToolbarLayoutId()
        {
            var wizardFlow = NavigationServiceParameters.WizardFlow;

            // Flows other than SignUp fall back to the base toolbar layout.
            if (wizardFlow == "SignUp")
            {
                return Resource.Layout.Toolbar_Stepper_CloseButton;
            }

            return base.GetToolbarLayoutId();
        }

        private void UpdateImage()
        {
            // A null, empty or whitespace-only selfie leaves the current image as it is; only a
            // non-blank string is passed on as Base64.
            if (!string.IsNullOrWhiteSpace(ViewModel?.Selfie))
            {
                _imageView.SetImageResourceEx(this, ViewModel?.Selfie, ImageUrlTypes.Base64);
            }
        }
    }
}
