/*
 * Shows a portrait screen asking the user to confirm a device, with all texts taken from
 * localization keys. A disapprove text view is bound to the view model's DisapproveAsyncCommand
 * while view events are subscribed, and unbound when they are unsubscribed.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.BiometricLogin;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.BiometricLogin
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BiometricLoginDeviceConfirmationActivity : ActivityBase<BiometricLoginDeviceConfirmationViewModel>
    {
        protected override int LayoutId => Resource.Layout.biometric_login_device_confirmation_activity;

        private TextView _disapproveTextView;
        private TextView _questionTextView;
        private TextView _descriptionTextView;

        private AppCompatImageView _deviceImageView;

        protected override void FindControls()
        {
            base.FindControls();

            _disapproveTextView = FindViewById<TextView>(Resource.Id.disapproveTextView);
            _questionTextView = FindViewById<TextView>(Resource.Id.questionTextView);
            _descriptionTextView = FindViewById<TextView>(Resource.Id.descriptionTextView);

            _deviceImageView = FindViewById<AppCompatImageView>(Resource.Id.deviceImageView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _questionTextView?.SetText(LocalizationHelpers.GetString("DeviceConfirmation_Question"));
            _descriptionTextView?.SetText(LocalizationHelpers.GetString("DeviceConfirmation_SubTitle"));

            _disapproveTextView?.SetText(LocalizationHelpers.GetString("DeviceConfirmation_Disapprove"));

            // Only the button's label is set here.
            ContinueButton?.SetText(LocalizationHelpers.GetString("DeviceConfirmation_Confirm"));
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // The same method group is passed to BindClick and UnbindClick, so the unsubscribe
            // removes exactly this handler.
            _disapproveTextView?.BindClick(DisapproveTextViewClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            _disapproveTextView?.UnbindClick(DisapproveTextViewClick);
        }

        /// <summary>
        /// The click handler does not wait for the command. If ViewModel or its command is null,
        /// the click does nothing.
        /// </summary>
        private void DisapproveTextViewClick(object sender, EventArgs e)
            => ViewModel?.DisapproveAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
    }
}
