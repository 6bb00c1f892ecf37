/*
 * Runs a portrait full-screen video page that plays whatever video the view model publishes, lets
 * the viewer swap between two languages, and sends the viewer back through the view model.
 * FindControls fills the inherited view properties and the two private fields, and SetupControls
 * and SubscribeToViewEvents then read them, so they rely on it having run first. Each time
 * VideoDetails changes, the video is played from its Url and the language button is relabelled.
 * The back path and the close button both run GoBackAsyncCommand, and CanContinue drives whether
 * the continue button is enabled.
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
    public class MoneyTransferFreeTransferVideoActivity : FullScreenVideoActivity<MoneyTransferFreeTransferVideoViewModel>
    {
        /// <summary>
        /// Nested inside the toolbar, which is itself inside the replay overlay, so it is null when
        /// either container is missing; its click handler is bound and unbound in matching
        /// subscribe and unsubscribe overrides.
        /// </summary>
        private AppCompatImageView _closeButton;
        private Android.Widget.LinearLayout _videoToolbarLayout;
        protected override int LayoutId => Resource.Layout.MoneyTransfer_FreeTransferVideoActivity;

        protected override int StatusBarColorResourceId => Resource.Color.appPagesColor;

        protected override int BackgroundColorResourceId => Resource.Color.appPagesColor;

        protected override void SetupControls()
        {
            base.SetupControls();

            if (BackButton != null)
            {
                // A single-colour ColorStateList applies white to every state of the icon, not
                // just the default one.
                ImageViewCompat.SetImageTintList(BackButton, Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.White));
            }

            ContinueButton?.SetText(LocalizationHelpers.GetString("Understood"));
            ChangeLanguageButton.SetStyleProperty(ButtonStyleProperty.TextColor, Resource.Color.appLogoColor);


            if (ReplayBackgroundConstraintLayout != null)
            {
                // At 85% opacity over a black background the replay overlay dims the video rather
                // than hiding it completely.
                ReplayBackgroundConstraintLayout.Alpha = .85f;
                ReplayLayoutBackgroundColor = Android.Graphics.Color.Black;
            }

            if (ReplayButton != null)
            {
                ImageViewCompat.SetImageTintList(ReplayButton, Android.Content.Res.ColorStateList.ValueOf(Android.Graphics.Color.White));
            }

            VideoView?.SetVisible(true);
            VideoView?.SetZOrderOnTop(false);
            // Resets the player status before anything plays; playback itself starts only when
            // VideoDetails arrives in OnViewModelPropertyChanged.
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
            // Sets the starting visibility: back and continue are shown, while replay and close
            // stay hidden.
            BackButton.SetVisible(true);
            ContinueButton.SetVisible(true);
            ReplayButton.SetVisible(false);
            _closeButton.SetVisible(false);
        }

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
            // Each lookup searches only inside its parent, and ?. gives null instead of throwing
            // when the parent was not found.
            _videoToolbarLayout = ReplayBackgroundConstraintLayout?.FindViewById<Android.Widget.LinearLayout>(Resource.Id.videoToolbarLayout);
            _closeButton = _videoToolbarLayout?.FindViewById<AppCompatImageView>(Resource.Id.closeButton);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            if (_closeButton != null)
            {
                _closeButton.BindClick(OnCloseButtonClicked);
            }
        }

        protected override void OnGoBack()
        {
            // ExecuteAsync is started without awaiting it, and failures go to the view model's
            // ErrorHandler; if ViewModel or the command is null, the whole chain short-circuits
            // and nothing runs.
            ViewModel?.GoBackAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_closeButton != null)
            {
                _closeButton.UnbindClick(OnCloseButtonClicked);
            }
            // Teardown runs in the reverse order of SubscribeToViewEvents: this class's handler is
            // removed first, then the base class cleans up.
            base.UnsubscribeFromViewEvents();
        }

        public override void OnCompletion(Android.Media.MediaPlayer mp)
        {
            base.OnCompletion(mp);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            switch (propertyName)
            {
                case nameof(ViewModel.VideoDetails):
                    // Returning here exits both the switch and the method, so a null VideoDetails
                    // leaves the current video and label untouched.
                    if (ViewModel?.VideoDetails == null)
                    {
                        return;
                    }
                    PlayVideoFromUrl(ViewModel.VideoDetails.Url, ViewModel.VideoDetails.IsDefault);
                    UpdateChangeLanguageTextView();
                    break;

                case nameof(ViewModel.CanContinue):
                    if (ContinueButton != null)
                    {
                        // The continue button is enabled only while the view model reports
                        // CanContinue.
                        ContinueButton.Enabled = ViewModel.CanContinue;
                    }
                    break;
            }
        }

        protected override void ChangeVideoLanguage(object sender, EventArgs e)
        {
            base.ChangeVideoLanguage(sender, e);
            // The label is refreshed after the base handler has run, so it reflects whatever
            // VideoDetails holds at that point.
            UpdateChangeLanguageTextView();
        }

        private void OnCloseButtonClicked(object sender, EventArgs e)
        {
            // The close button behaves exactly like the back path and ends up in the same view
            // model command.
            ViewModel?.GoBackAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        private void UpdateChangeLanguageTextView()
        {
            var languageCode = ViewModel?.VideoDetails?.LanguageCode;

            // A missing or blank language code leaves the button's previous text unchanged.
            if (string.IsNullOrWhiteSpace(languageCode) || ChangeLanguageButton == null)
            {
                return;
            }

            // The button offers the other language. For example, "en" or "EN" (compared
            // case-insensitively) gives the "PlayInHindi" text, while "hi" or any other code gives
            // "PlayInEnglish".
            var buttonText = StringsHelpers.EqualsCI(languageCode, "en") ? LocalizationHelpers.GetString("PlayInHindi") : LocalizationHelpers.GetString("PlayInEnglish");
            ChangeLanguageButton.SetText(buttonText);
        }
    }
}
