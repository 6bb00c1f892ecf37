/*
 * Full-screen story video player for the money transfer flow. It is built on
 * FullScreenVideoActivity with black colours and adds a close button inside the replay overlay's
 * toolbar. FindControls fills the base class's view properties from this layout, and SetupControls
 * styles them and starts with back, continue, replay and close hidden. View-model property changes
 * then load the video, enable or show the continue button, and reveal the close button. Closing
 * logs an analytics event before running the go-back command, OnGoBack is made a no-op, and at
 * video end the CloseInEnd mode decides between base completion, going back and the completion
 * command.
 */
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.Media;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.Core.Widget;
using Google.Android.Material.ProgressIndicator;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Models;
using BelteZo.Models.Buttons;
using BelteZo.Models.Stories;
using BelteZo.Localization;
using System;
using System.Collections.Generic;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferStoriesVideoActivity : FullScreenVideoActivity<MoneyTransferStoriesVideoViewModel>
    {
        private AppCompatImageView _closeButton;
        private LinearLayout _videoToolbarLayout;

        protected override int LayoutId => Resource.Layout.activity_mt_fullscreen_video;
        protected override int StatusBarColorResourceId => Resource.Color.colorBlack;
        protected override int BackgroundColorResourceId => Resource.Color.colorBlack;

        protected override void SetupControls()
        {
            base.SetupControls();

            // White tints keep the back and replay icons visible against the black background.
            if (BackButton is not null)
                ImageViewCompat.SetImageTintList(BackButton, ColorStateList.ValueOf(Color.White));

            ContinueButton?.SetText(LocalizationHelpers.GetString("CTA_StartNow"));
            ChangeLanguageButton.SetStyleProperty(ButtonStyleProperty.TextColor, Resource.Color.c3payred);
            if (ReplayBackgroundConstraintLayout is not null)
            {
                // Overlay is drawn at 85% opacity, so what lies beneath shows through at 15%.
                ReplayBackgroundConstraintLayout.Alpha = 0.85f;
                ReplayLayoutBackgroundColor = Color.Black;
            }
            if (ReplayButton != null)
                ImageViewCompat.SetImageTintList(ReplayButton, ColorStateList.ValueOf(Color.White));
            VideoView?.SetVisible(true);
            VideoView?.SetZOrderOnTop(false);
            // Starts with no player status. ContinueButton and _closeButton are revealed later by
            // ShowCTA and CanClose changes respectively.
            UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);
            BackButton?.SetVisible(false);
            ContinueButton?.SetVisible(false);
            ReplayButton?.SetVisible(false);
            _closeButton?.SetVisible(false);
        }

        protected override void FindControls()
        {
            base.FindControls();

            VideoView = FindViewById<VideoViewEx>(Resource.Id.videoView);
            BackButton = FindViewById<AppCompatImageView>(Resource.Id.backButton);
            VideoProgressBar = FindViewById<LinearProgressIndicator>(Resource.Id.videoProgressBar);
            ReplayBackgroundConstraintLayout = FindViewById<ConstraintLayout>(Resource.Id.ReplayBackgroundConstraintLayout);
            ReplayButton = FindViewById<AppCompatImageView>(Resource.Id.replayButton);
            ChangeLanguageButton = FindViewById<ButtonWithSpinner>(Resource.Id.changeLanguageButton);
            VideoBusySpinner = FindViewById<ElriFen>(Resource.Id.videoBusySpinner);
            // The close button is nested in a toolbar inside the replay overlay, so every lookup
            // is null-conditional. If the overlay or toolbar is missing, _closeButton stays null
            // and close handling is skipped.
            _videoToolbarLayout = ReplayBackgroundConstraintLayout?.FindViewById<LinearLayout>(Resource.Id.videoToolbarLayout);
            _closeButton = _videoToolbarLayout?.FindViewById<AppCompatImageView>(Resource.Id.closebutton);
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();

            if (_closeButton is not null)
                _closeButton.BindClick(OnCloseButtonClicked);
        }

        private void OnCloseButtonClicked(object sender, EventArgs e)
        {
            // MTStoryVideoConfig may be null, in which case VideoName is logged as null.
            var eventLogParameters = new Dictionary<string, string>
            {
                ["GroupName"] = NavigationServiceParameters.MoneyTransfer.MTStoriesExperimentGroup,
                ["VideoName"] = NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.Identifier,
            };
            ViewModel?.EventTracker.Log("v3_mt_video_cancel", eventLogParameters);
            ViewModel?.GoBackAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
        }

        /// <summary>
        /// Empty body, so the base back handling does not run. Leaving the screen goes through
        /// GoBackAsyncCommand instead, either from the close button or at completion.
        /// </summary>
        protected override void OnGoBack()
        {
            return;
        }

        protected override void UnsubscribeFromViewEvents()
        {
            if (_closeButton is not null)
                _closeButton.UnbindClick(OnCloseButtonClicked);

            base.UnsubscribeFromViewEvents();
        }

        public override void OnCompletion(MediaPlayer mp)
        {
            // The spinner is hidden and the field cleared, so any later VideoBusySpinner?. call
            // made through this property does nothing.
            VideoBusySpinner?.SetVisible(false);
            VideoBusySpinner = null;

            // Without CloseInEnd the base class handles completion. With CloseInEnd a video opened
            // from help goes back, and any other video runs the completion command.
            if (ViewModel?.VideoPlayerModes?.Contains(VideoPlayerModes.CloseInEnd) != true)
            {
                base.OnCompletion(mp);
            }
            else
            {
                // For example, when the modes contain CloseInEnd and the help-click flag is true,
                // the screen goes back; when the flag is false, the completion command runs.
                if (NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick)
                {
                    ViewModel?.GoBackAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
                }
                else
                {
                    ViewModel?.VideoCompleteAsyncCommand?.ExecuteAsync().FireAndForgetSafeAsync(ViewModel?.ErrorHandler);
                }
            }
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(ViewModel.VideoDetails))
            {
                // A null VideoDetails is ignored and nothing new is loaded.
                if (ViewModel?.VideoDetails == null) return;

                PlayVideoFromUrl(ViewModel.VideoDetails.Url, ViewModel.VideoDetails.IsDefault);
            }
            else if (propertyName == nameof(ViewModel.CanContinue))
            {
                if (ContinueButton == null) return;
                // Mirrors CanContinue directly onto the button, and the change is dropped if the
                // layout has no continue button.
                ContinueButton.Enabled = ViewModel.CanContinue;
            }
            else if (propertyName == nameof(ViewModel.VideoPlayerModes))
            {
                SetVideoControls();
            }
            else if (propertyName == nameof(ViewModel.ShowCTA))
            {
                // ShowCTA alone controls visibility after setup hid the button; the Enabled state
                // is handled separately above.
                ContinueButton?.SetVisible(ViewModel.ShowCTA);
            }
        }

        private void SetVideoControls()
        {
            // The close button appears only in CanClose mode and is never hidden again here
            // once shown.
            if (ViewModel.VideoPlayerModes?.Contains(VideoPlayerModes.CanClose) == true)
            {
                _closeButton?.SetVisible(true);
            }
        }
    }
}
