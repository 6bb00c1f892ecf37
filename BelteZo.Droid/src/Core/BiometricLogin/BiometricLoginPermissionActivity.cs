/*
 * Offers the user biometric login on a portrait screen. It opens with fingerprint text and icon,
 * and switches to face-unlock wording when the view model's BiometryType changes. The enable
 * button runs EnableAsyncCommand and the not-now button runs SkipAsyncCommand; both are bound and
 * unbound with the view-event subscription. A returned activity result can also trigger the skip
 * command, depending on the API level and result code.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.BiometricLogin;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

using Result = Android.App.Result;

namespace BelteZo.Droid.Core.BiometricLogin
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class BiometricLoginPermissionActivity : ActivityBase<BiometricLoginPermissionViewModel>
    {
        protected override int LayoutId => Resource.Layout.biometric_login_permission_activity;

        private ButtonWithSpinner _enableButton;
        private ButtonWithSpinner _notNowButton;

        private TextView _titleTextView;
        private TextView _descriptionTextView;

        private AppCompatImageView _biometricLoginTypeImageView;

        protected override void FindControls()
        {
            base.FindControls();

            // The enable button's layout id is enabledButton, not enableButton.
            _enableButton = FindViewById<ButtonWithSpinner>(Resource.Id.enabledButton);
            _notNowButton = FindViewById<ButtonWithSpinner>(Resource.Id.notNowButton);

            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _biometricLoginTypeImageView = FindViewById<AppCompatImageView>(Resource.Id.biometricLoginTypeImageView);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(BiometricLoginPermissionViewModel.BiometryType))
            {
                UpdateUIAsPerBiometryType();
            }
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // Fingerprint text and icon are the default until BiometryType reports a type. The
            // fingerprint enable label is built with CTA_Now, the same way
            // UpdateUIAsPerBiometryType builds it.
            _enableButton?.SetText(string.Format(LocalizationHelpers.GetString("BiometricLogin_Enable_Title"), LocalizationHelpers.GetString("CTA_Now")));

            ImageHelpers.SetImageResourceEx(_biometricLoginTypeImageView, this, Resource.Drawable.ic_fingerprint);
            _titleTextView?.SetText(string.Format(LocalizationHelpers.GetString("BiometricLogin_Permission_Title"), LocalizationHelpers.GetString("BiometricLogin_Fingerprint")));

            _notNowButton?.SetText(LocalizationHelpers.GetString("CTA_NotNow"));
        }

        /// <summary>
        /// A result from another screen can count as declining. On devices below API 28,
        /// results are ignored and nothing is skipped from here.
        /// </summary>
        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            if (!SdkVersionHelpers.RunningAboveApi28())
                return;

            // Tracing the codes: Canceled skips, Ok and FirstUser do nothing, and any other code,
            // such as FirstUser + 1, also skips.
            if (resultCode == Result.Canceled)
                ViewModel?.SkipAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
            else if (resultCode != Result.FirstUser && resultCode != Result.Ok)
                ViewModel?.SkipAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            // Both handlers are unbound with the same method groups in UnsubscribeFromViewEvents,
            // so repeated subscribe and unsubscribe cycles do not stack handlers.
            _enableButton?.BindClick(EnableButtonClick);
            _notNowButton?.BindClick(NotNowButtonClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            base.UnsubscribeFromViewEvents();

            _enableButton?.UnbindClick(EnableButtonClick);
            _notNowButton?.UnbindClick(NotNowButtonClick);
        }

        /// <summary>
        /// Sets button text, title and icon from the view model's BiometryType. Nothing changes
        /// when it is null or a value other than Face or Fingerprint, so the previous state
        /// stays on screen.
        /// </summary>
        private void UpdateUIAsPerBiometryType()
        {
            // The pattern match only passes a non-null BiometryType. The two branches then compare
            // against Face and Fingerprint.
            if (ViewModel?.BiometryType is BiometricLoginType type)
            {
                if (ViewModel?.BiometryType == BiometricLoginType.Face)
                {
                    _enableButton?.SetText(string.Format(LocalizationHelpers.GetString("BiometricLogin_Enable_Title"), LocalizationHelpers.GetString("BiometricLogin_FaceUnlock")));
                    _titleTextView?.SetText(string.Format(LocalizationHelpers.GetString("BiometricLogin_Permission_Title"), LocalizationHelpers.GetString("BiometricLogin_FaceUnlock")));
                    _biometricLoginTypeImageView?.SetImageResourceEx(this, Resource.Drawable.ic_face);
                }
                else if (ViewModel?.BiometryType == BiometricLoginType.Fingerprint)
                {
                    _enableButton?.SetText(string.Format(LocalizationHelpers.GetString("BiometricLogin_Enable_Title"), LocalizationHelpers.GetString("CTA_Now")));
                    _titleTextView?.SetText(string.Format(LocalizationHelpers.GetString("BiometricLogin_Permission_Title"), LocalizationHelpers.GetString("BiometricLogin_Fingerprint")));
                    _biometricLoginTypeImageView?.SetImageResourceEx(this, Resource.Drawable.ic_fingerprint);
                }
            }
        }

        /// <summary>
        /// The click handler does not wait for the command. A null ViewModel or command leaves the
        /// screen as it is.
        /// </summary>
        private void NotNowButtonClick(object sender, EventArgs e) 
            => ViewModel?.SkipAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();

        private void EnableButtonClick(object sender, EventArgs e)
            => ViewModel?.EnableAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync();
    }
}
