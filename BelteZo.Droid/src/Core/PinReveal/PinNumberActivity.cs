/*
 * Shows a revealed ATM PIN while the view model's PinRevealedElapsedTime stays above zero, then
 * masks it and enables a show-again button. Each change notification for that counter redraws the
 * screen on the UI thread through UpdateViews, which also runs on binding updates. The close and
 * show-again clicks start view-model commands without awaiting them and pass along the view
 * model's error handler. The back key does nothing on this screen.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.Text;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.PinReveal;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.PinReveal
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PinNumberActivity : ActivityBase<PinNumberViewModel>
    {
        private Android.Widget.TextView _titleTextView;
        private Android.Widget.TextView _infoTextView;
        private Android.Widget.TextView _pinValueTextView;
        private ButtonWithSpinner _closeButton;
        private ButtonWithSpinner _showAgainButton;

        protected override int LayoutId => Resource.Layout.activity_pin_number;

        public PinNumberActivity()
        {

        }
        public PinNumberActivity(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {

        }

        protected override void FindControls()
        {
            base.FindControls();
            _titleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.pinNumberTitleTextView);
            _infoTextView = FindViewById<Android.Widget.TextView>(Resource.Id.pinNumberInfoTextView);
            _pinValueTextView = FindViewById<Android.Widget.TextView>(Resource.Id.pinValueTextView);
            _closeButton = FindViewById<ButtonWithSpinner>(Resource.Id.pinNumberCloseButton);
            _showAgainButton = FindViewById<ButtonWithSpinner>(Resource.Id.showAgainButton);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(_closeButton, LocalizationHelpers.GetString("Close"));
            UIHelpers.SetText(_showAgainButton, LocalizationHelpers.GetString("ShowAtmPinNow"));
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdateViews();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(PinNumberViewModel.PinRevealedElapsedTime):
                    // The redraw touches views, so it is posted with RunOnUiThread rather than run
                    // on whatever thread raised the notification.
                    RunOnUiThread(() => UpdateViews());
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // The buttons are null-checked because FindViewById returns null when the layout lacks
            // the id.
            if (_closeButton != null)
            {
                _closeButton.Click += CloseButtonOnClick;
            }

            if (_showAgainButton != null)
            {
                _showAgainButton.Click += ShowAgainButtonOnClick;
            }
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_closeButton != null)
            {
                _closeButton.Click -= CloseButtonOnClick;
            }

            if (_showAgainButton != null)
            {
                _showAgainButton.Click -= ShowAgainButtonOnClick;
            }

            base.UnsubscribeFromViewEvents();
        }

        /// <summary>
        /// Empty override, so the back key has no effect here.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        private void ShowAgainButtonOnClick(object sender, EventArgs e)
        {
            ViewModel?.ShowAtmPinAgainAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void CloseButtonOnClick(object sender, EventArgs e)
        {
            ViewModel?.CloseAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateViews()
        {
            // The value is treated as time remaining. Any positive value shows the PIN; zero, a
            // negative value or a missing view model masks it.
            int remainingTime = ViewModel?.PinRevealedElapsedTime ?? 0;
            bool isPinVisible = remainingTime > 0;
            // Show-again is enabled only while the PIN is hidden.
            UIHelpers.SetEnabled(_showAgainButton, !isPinVisible);
            string pin = isPinVisible ? NavigationServiceParameters.PinReveal.Pin : "****";

            // Each character gets a space after it for display, so "1234" becomes "1 2 3 4" and
            // the mask becomes "* * * *".
            UIHelpers.SetText(_pinValueTextView, string.Join(" ", pin.Trim().ToCharArray()));
            UIHelpers.SetText(_titleTextView, isPinVisible
                ? LocalizationHelpers.GetString("ThisIsYourAtmPin")
                : LocalizationHelpers.GetString("MakeSureNobodySeesScreen"));

            if (isPinVisible)
            {
                // The remaining count is inserted into the localized info template with
                // string.Format.
                UIHelpers.SetText(_infoTextView, string.Format(LocalizationHelpers.GetString("PinNumber_InfoNormal"), ViewModel.PinRevealedElapsedTime));
            }
            else
            {
                // Three spans are joined into one styled text. The first and last use the medium
                // font and the middle one the bold font, all at size 14 in dark grey.
                var bold = SpannableHelpers.GetFormattedText(this, Resource.Font.font_medium, LocalizationHelpers.GetString("NeverShareThis"), Resource.Color.grey_dark, 14, false);
                var normal = SpannableHelpers.GetFormattedText(this, Resource.Font.font_bold, LocalizationHelpers.GetString("ATM_Pin"), Resource.Color.grey_dark, 14, false);
                var end = SpannableHelpers.GetFormattedText(this, Resource.Font.font_medium, LocalizationHelpers.GetString("WillNeverAskForThisPin"), Resource.Color.grey_dark, 14, false);
                UIHelpers.SetTextFormatted(_infoTextView, SpannableHelpers.Concat(new[] { bold, normal, end }));
            }
        }
    }
}
