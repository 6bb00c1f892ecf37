/*
 * Shows the try-again screen of the PIN reveal flow, which states how many hours remain before
 * another attempt and offers a help line to call. SetupControls fills the fixed text and picks the
 * continue button's label from the origin stored in NavigationServiceParameters.PinReveal. The
 * hour count is written on binding updates and again whenever BlockedRemainingHours changes.
 * Tapping the help message runs the view model's call command.
 */
using System;
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.PinReveal;
using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Droid.Core.PinReveal
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class PinRevealTryAgainActivity : ActivityBase<PinRevealTryAgainViewModel>
    {
        private Android.Widget.TextView _stepTitleTextView;
        private AppCompatImageView _tryAgainImageView;
        private Android.Widget.TextView _messageSubtitleTextView;
        private Android.Widget.TextView _helpMessageTextView;

        protected override int LayoutId => Resource.Layout.activity_try_again;

        public PinRevealTryAgainActivity()
        {

        }

        public PinRevealTryAgainActivity(System.IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
        {

        }

        protected override void FindControls()
        {
            base.FindControls();
            _stepTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.stepTitleTextView);
            _tryAgainImageView = FindViewById<AppCompatImageView>(Resource.Id.tryAgainImageView);
            _messageSubtitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.messageSubtitleTextView);
            _helpMessageTextView = FindViewById<Android.Widget.TextView>(Resource.Id.helpMessageTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            UIHelpers.SetText(_messageSubtitleTextView, LocalizationHelpers.GetString("PinReveal_TryAgainMessage"));
            ImageHelpers.SetImageResourceEx(_tryAgainImageView, this, Resource.Drawable.img_try_again);
            SetupCloseButton();
            // Builds the two-part help text once during setup; nothing later changes it.
            SetHellpMessage();
        }

        protected override void UpdateBindings()
        {
            base.UpdateBindings();
            UpdateRemainingHoursBeforeTryAgain();
        }

        protected override void Cleanup()
        {
            // The view references are cleared before base.Cleanup, so the activity holds none of
            // these views afterwards.
            _stepTitleTextView = null;
            _tryAgainImageView = null;
            _messageSubtitleTextView = null;
            _helpMessageTextView = null;
            base.Cleanup();
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            // The whole help message view is clickable, not only the number span.
            UIHelpers.BindClick(_helpMessageTextView, CallToHelpOnClick);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            UIHelpers.UnbindClick(_helpMessageTextView, CallToHelpOnClick);
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(PinRevealTryAgainViewModel.BlockedRemainingHours):
                    UpdateRemainingHoursBeforeTryAgain();
                    break;
            }
        }

        private void CallToHelpOnClick(object sender, EventArgs e)
        {
            ViewModel?.CallToHelpAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void SetHellpMessage()
        {
            var bold = SpannableHelpers.GetFormattedText(this, Resource.Font.font_semibold, LocalizationHelpers.GetString("NeedHelpCall"), Resource.Color.grey_dark, 14, false);
            // Only this second span is underlined; both spans use the semibold font in dark grey
            // at size 14.
            var end = SpannableHelpers.GetFormattedText(this, Resource.Font.font_semibold, "+000 0000 00000", Resource.Color.grey_dark, 14, true);
            UIHelpers.SetTextFormatted(_helpMessageTextView, SpannableHelpers.Concat(new[] { bold, end }));
        }

        private void SetupCloseButton()
        {
            // ContinueButton may be null when the layout has none, in which case no label is set.
            if (ContinueButton != null)
            {
                // The origin picks the label: "Login" gives Close, "Dashboard" and "Profile" give
                // their return labels, and anything else, null included, gives Next. Only the text
                // changes here.
                switch (NavigationServiceParameters.PinReveal.Origin)
                {
                    case "Login":
                        UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("Close"));
                        break;
                    case "Dashboard":
                        UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("ReturnDashboard"));
                        break;
                    case "Profile":
                        UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("ReturnProfile"));
                        break;
                    default:
                        UIHelpers.SetText(ContinueButton, LocalizationHelpers.GetString("Next"));
                        break;
                }
            }
        }

        private void UpdateRemainingHoursBeforeTryAgain()
        {
            // Falls back to 24 when there is no view model; for example, a value of 5 fills the
            // localized template with 5.
            UIHelpers.SetText(_stepTitleTextView, string.Format(LocalizationHelpers.GetString("TryAgainXHours"), ViewModel?.BlockedRemainingHours ?? 24));
        }
    }
}
