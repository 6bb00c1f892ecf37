/*
 * Portrait-only screen with two choices about the ATM PIN. The see-pin button runs
 * SeePinAsyncCommand and the already-know button runs SeeLaterAsyncCommand. Each is started
 * without awaiting and reports failures to the view model's ErrorHandler. Texts and the image are
 * set once in SetupControls, and IsBusy changes turn the see-pin button's spinner on or off.
 */
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.Dashboard;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using System;

namespace BelteZo.Droid.Core.Dashboard
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class SeeAtmPinNowActivity : ActivityBase<SeeAtmPinNowViewModel>
    {
        #region Fields
        private ButtonWithSpinner _seeAtmPinNowButton;
        private TextView _titleTextView;
        private ButtonWithSpinner _knowAtmPinButton;
        private AppCompatImageView _seeAtmPinNowImage;
        #endregion
        #region Properties
        protected override int LayoutId => Resource.Layout.activity_see_atm_pin_now;
        #endregion
        #region Constructors
        public SeeAtmPinNowActivity()
        {
        }
        /// <summary>
        /// The handle constructor lets the Android runtime create a managed wrapper around an
        /// existing Java instance.
        /// </summary>
        public SeeAtmPinNowActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }
        #endregion
        #region Protected methods
        protected override void FindControls()
        {
            base.FindControls();
            _seeAtmPinNowButton = FindViewById<ButtonWithSpinner>(Resource.Id.seeAtmPinNowButton);
            _titleTextView = FindViewById<TextView>(Resource.Id.titleTextView);
            _knowAtmPinButton = FindViewById<ButtonWithSpinner>(Resource.Id.knowAtmPinButton);
            _seeAtmPinNowImage = FindViewById<AppCompatImageView>(Resource.Id.seeAtmPinNowImage);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            _titleTextView.SetText(LocalizationHelpers.GetString("SeeAtmPinNow_Title"));
            _knowAtmPinButton.SetText(LocalizationHelpers.GetString("SeeAtmPinNow_AlreadyKnowPin"));
            _seeAtmPinNowButton.SetText(LocalizationHelpers.GetString("SeeAtmPinNow"));
            _seeAtmPinNowImage.SetImageResourceEx(this, Resource.Drawable.synotia);
        }

        /// <summary>
        /// Handlers are attached only to buttons that were found. UnsubscribeFromViewEvents removes
        /// them under the same null checks, so each attach is matched by a detach of the same
        /// method.
        /// </summary>
        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            if (_seeAtmPinNowButton != null)
            {
                _seeAtmPinNowButton.Click += SeeAtmPinNowButtonOnClick;
            }
            if (_knowAtmPinButton != null)
            {
                _knowAtmPinButton.Click += KnowAtmPinButtonOnClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_seeAtmPinNowButton != null)
            {
                _seeAtmPinNowButton.Click -= SeeAtmPinNowButtonOnClick;
            }
            if (_knowAtmPinButton != null)
            {
                _knowAtmPinButton.Click -= KnowAtmPinButtonOnClick;
            }
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            if (propertyName == nameof(ViewModel.IsBusy))
            {
                // Only the see-pin button shows the spinner. A null view model is treated as busy.
                _seeAtmPinNowButton.SetIsBusy(ViewModel?.IsBusy ?? true);
            }
        }
        #endregion
        #region Events
        /// <summary>
        /// The already-know button maps to SeeLaterAsyncCommand. Nothing happens if the view model
        /// or command is missing.
        /// </summary>
        private void KnowAtmPinButtonOnClick(object sender, EventArgs e)
        {
            var command = ViewModel?.SeeLaterAsyncCommand;
            if (command == null)
            {
                return;
            }
            TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync(), ViewModel?.ErrorHandler);
        }
        /// <summary>
        /// Starts SeePinAsyncCommand without awaiting it. Any IsBusy change it causes reaches the
        /// button through OnViewModelPropertyChanged.
        /// </summary>
        private void SeeAtmPinNowButtonOnClick(object sender, EventArgs e)
        {
            var command = ViewModel?.SeePinAsyncCommand;
            if (command == null)
            {
                return;
            }
            TaskUtilities.FireAndForgetSafeAsync(command.ExecuteAsync(), ViewModel?.ErrorHandler);
        }
        #endregion
    }

}
