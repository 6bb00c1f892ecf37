/*
 * Shows a waiting screen while a new card is activated: an animated spinner, a fixed localized
 * title and a subtitle that states the timer duration. The spinner and title are set once in
 * SetupControls. The subtitle is rebuilt each time the view model reports a change to
 * DefaultTimerDuration, by formatting that value into a localized template.
 */
using System;

using Android.App;
using Android.Runtime;

using AndroidX.AppCompat.Widget;

using BelteZo.Droid.Base;
using BelteZo.Droid.Helpers;
using BelteZo.Core.Modules.CardRenewal;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.CardRenewal
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ProcessingNewCardActivationActivity : ActivityBase<ProcessingNewCardActivationViewModel>
    {
        private AppCompatImageView? _statusImageView;
        private Android.Widget.TextView? _titleTextView;
        private Android.Widget.TextView? _subTitleTextView;

        protected override int LayoutId => Resource.Layout.Core_ProcessingNewCard_Activation;

        public ProcessingNewCardActivationActivity()
        {
        }

        /// <summary>
        /// Constructor used by the Android runtime when it wraps an existing Java instance.
        /// </summary>
        public ProcessingNewCardActivationActivity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
        {
        }

        protected override void FindControls()
        {
            base.FindControls();

            _statusImageView = FindViewById<AppCompatImageView>(Resource.Id.statusImageView);
            _titleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.titleTextView);
            _subTitleTextView = FindViewById<Android.Widget.TextView>(Resource.Id.subTitleTextView);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            _statusImageView.LoadGIF(this, Resource.Drawable.structure_loading_spinner, 1);

            // Styled through SpannableHelpers with a bold font at size 24; the subtitle uses the
            // same color resource but a medium font at size 16.
            var titleWithIcon = SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_bold, LocalizationHelpers.GetString("CardRenewal_ActivateNewCard_Waiting"), Resource.Color.color_7f060027, 24, false);
            _titleTextView.SetTextFormatted(titleWithIcon);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            // Only the timer duration drives the subtitle; other property changes leave it as it
            // is.
            if (propertyName == nameof(ViewModel.DefaultTimerDuration))
            {
                UpdateDescriptionText();
            }
        }

        private void UpdateDescriptionText()
        {
            // The duration fills the template's placeholder; a null view model or a null value
            // formats as an empty string.
            var stringToReturn = string.Format(LocalizationHelpers.GetString("CardRenewal_ActivateNewCard_Waiting_Timer"), ViewModel?.DefaultTimerDuration);

            var titleWithIcon = SpannableHelpers.GetFormattedText(this, Resource.Font.montserrat_medium, stringToReturn, Resource.Color.color_7f060027, 16, false);
            _subTitleTextView.SetTextFormatted(titleWithIcon);
        }
    }
}
