/*
 * Runs a portrait full-screen video page that keeps every control hidden while the video plays and
 * offers a send action only once playback finishes. FindControls fills the inherited view
 * properties, and SetupControls then reads them, hiding back, continue, replay, close and language
 * controls. A VideoDetails change from the view model starts playback and updates the language
 * label. When the player reports completion, the continue button appears and the view model's
 * VideoCompleteAsyncCommand is started without awaiting it. OnGoBack is overridden with no body,
 * so calls to it take no action here.
 */
using Android.App;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Widget;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Buttons;
using System;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MoneyTransferGoldIncentiveVideoActivity : FullScreenVideoActivity<MoneyTransferGoldIncentiveVideoViewModel>
    {
        /// <summary>
        /// Looked up and hidden during setup; no click handler is attached to it in this class.
        /// </summary>
        private AppCompatImageView _closeButton;
        private Android.Widget.LinearLayout _videoToolbarLayout;
        protected override int LayoutId => Resource.Layout.MoneyTransfer_GoldIncentiveVideoActivity;

        protected override int StatusBarColorResourceId => Resource.Color.appPagesColor;

        protected override int BackgroundColorResourceId => Resource.Color.appPagesColor;

        protected override void FindControls()
        {
            base.FindControls();

            VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
            BackButton = FindViewById<AppCompatImageView>(Resource.Id.backButton);
            VideoProgressBar = FindViewById<Google.Android.Material.ProgressIndicator.LinearProgressIndicator>(Resource.Id.linearProgressBar);
            ReplayBackgroundConstraintLayout = FindViewById<AndroidX.ConstraintLayout.Widget.ConstraintLayout>(Resource.Id.replayBackgroundConstraintLayout);
            ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.replayButton);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.changeLanguageButton);
            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.vidoeBusySpinner);
            // Both lookups search inside their parent container and produce null when that parent
            // is absent.
            _videoToolbarLayout = ReplayBackgroundConstraintLayout?.FindViewById<Android.Widget.LinearLayout>(Resource.Id.videoToolbarLayout);
            _closeButton = _videoToolbarLayout?.FindViewById<AppCompatImageView>(Resource.Id.closeButton);

        }

        protected override void SetupControls()
        {
            base.SetupControls();

            if (BackButton != null)
            {
                ImageViewCompat.SetImageTintList(BackButton, Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.White));
            }

            // The continue button reads "MoneyTransfer_SendNow" on this page instead of a generic
            // label.
            ContinueButton?.SetText(LocalizationHelpers.GetString("MoneyTransfer_SendNow"));
            ChangeLanguageButton?.SetStyleProperty(ButtonStyleProperty.TextColor, Resource.Color.appLogoColor);


            if (ReplayBackgroundConstraintLayout != null)
            {
                ReplayBackgroundConstraintLayout.Alpha = .85f;
                ReplayLayoutBackgroundColor = Android.Graphics.Color.Black;
            }

            if (ReplayButton != null)
            {
                ImageViewCompat.SetImageTintList(ReplayButton, Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.White));
            }

            VideoView?.SetVisible(true);
            VideoView?.SetZOrderOnTop(false);
            // Resets the player status before the first VideoDetails change triggers playback.
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
            // Starts with every control hidden; the continue button becomes visible only from
            // OnCompletion.
            BackButton.SetVisible(false);
            ContinueButton.SetVisible(false);
            ReplayButton.SetVisible(false);
            _closeButton.SetVisible(false);
            ChangeLanguageButton.SetVisible(false);
        }

        /// <summary>
        /// An empty override replaces the base class's back handling, so invoking it does nothing
        /// on this page.
        /// </summary>
        protected override void OnGoBack()
        {
            
        }

        public override void OnCompletion(Android.Media.MediaPlayer mp)
        {
            base.OnCompletion(mp);

            // The button is revealed before the view model is told about completion, and errors
            // from the fire-and-forget command go to ErrorHandler.
            ContinueButton.SetVisible(true);
            ViewModel?.VideoCompleteAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.VideoDetails):
                    if (ViewModel?.VideoDetails == null)
                    {
                        // Returning here ends the method, so a null VideoDetails changes neither
                        // playback nor the label.
                        return;
                    }
                    PlayVideoFromUrl(ViewModel.VideoDetails.Url, ViewModel.VideoDetails.IsDefault);
                    UpdateChangeLanguageTextView();
                    break;

                case nameof(ViewModel.CanContinue):
                    // Enablement follows CanContinue, independently of the visibility that
                    // OnCompletion sets.
                    ContinueButton.SetEnabled(ViewModel.CanContinue);
                    break;
            }
        }

        protected override void ChangeVideoLanguage(object sender, EventArgs e)
        {
            base.ChangeVideoLanguage(sender, e);
            // The label is recomputed after the base class has handled the language change.
            UpdateChangeLanguageTextView();
        }

        private void UpdateChangeLanguageTextView()
        {
            var languageCode = ViewModel?.VideoDetails?.LanguageCode;

            // Returns without change for a blank code or a missing button; the label is still
            // maintained even though setup hides this button.
            if (string.IsNullOrWhiteSpace(languageCode) || ChangeLanguageButton == null)
            {
                return;
            }

            // Case-insensitive "en" selects the "PlayInHindi" text, and any other code selects
            // "PlayInEnglish".
            var buttonText = StringsHelpers.EqualsCI(languageCode, "en") ? LocalizationHelpers.GetString("PlayInHindi") : LocalizationHelpers.GetString("PlayInEnglish");
            ChangeLanguageButton.SetText(buttonText);
        }
    }
}
