/*
 * Last screen of a wizard flow. It picks its picture from the flow name in
 * NavigationServiceParameters and wires the "see later" button to the view model's command. The
 * picture is set during SetupControls and again whenever the view model reports Success, so the
 * sign-up picture can change after the screen opens. Click handlers are bound and unbound in
 * pairs, and Cleanup drops the view references before the base cleanup.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models;

namespace BelteZo.Droid.Core
{
    /// <summary>
    /// Closing step of the sign-up, password, mobile number and Emirates ID flows: the step title
    /// from the view model, a picture for the flow, continue and "see later".
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class CongratulationsActivity : WizardStepActivityBase<CongratulationsViewModel>
    {
        private AppCompatImageView _congratulationsImageView;
        private ButtonWithSpinner _seeLaterButton;

        protected override int LayoutId => Resource.Layout.Page_Congratulations;

        public CongratulationsActivity()
        {
        }

        public CongratulationsActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();
            _congratulationsImageView = FindViewById<AppCompatImageView>(Resource.Id.CongratulationsImageView);
            _seeLaterButton = FindViewById<ButtonWithSpinner>(Resource.Id.SeeLaterButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            SetImage();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            UIHelpers.BindClick(_seeLaterButton, SeeLaterButtonOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_seeLaterButton, SeeLaterButtonOnClick);
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // The sign-up picture depends on the KYC result, which arrives after the screen opens.
            if (propertyName == nameof(ViewModel.Success))
                SetImage();
        }

        protected override void Cleanup()
        {
            _congratulationsImageView = null;
            _seeLaterButton = null;
            base.Cleanup();
        }

        private void SetImage()
        {
            // Flow names are matched exactly, and a null flow matches only the discard. Example:
            // "SignUp" with Success null or false gives the not-verified picture, and with Success
            // true it gives the create-account picture, as does any flow not listed.
            var imageResourceId = NavigationServiceParameters.WizardFlow switch
            {
                "ChangePassword" or "ForgotPassword" or "ResetPassword" => Resource.Drawable.congratulations_changepassword,
                "ChangeMobileNumber" => Resource.Drawable.congratulations_update_mobilenumber,
                "SignUp" when ViewModel?.Success != true => Resource.Drawable.congratulations_createaccount_not_verified,
                _ => Resource.Drawable.congratulations_createaccount
            };

            // Does nothing when the image view was not found or Cleanup has already cleared it.
            _congratulationsImageView?.SetImageResourceEx(this, imageResourceId);
        }

        private void SeeLaterButtonOnClick(object sender, EventArgs e)
        {
            // The null-conditional chain stops before FireAndForgetSafeAsync when ViewModel or the
            // command is null, so nothing runs. Otherwise the command is not awaited, and failures
            // go to the view model's error handler.
            ViewModel?.SeeLaterAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }
    }
}
