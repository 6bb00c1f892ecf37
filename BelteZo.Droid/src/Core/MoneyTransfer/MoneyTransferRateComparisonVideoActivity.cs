/*
 * Shows a portrait screen that plays a video supplied by the view model, with a thumbnail as the
 * alternative view. When the view model's VideoUrl changes, the thumbnail image is loaded and
 * playback starts from that URL. Changes to IsPlayingVideo swap which of the thumbnail and player
 * is visible. Tapping the thumbnail replays the video. The player is paused whenever the screen
 * pauses, stops or continues onward. The view model is the player's listener only while view
 * events are subscribed.
 */
using System;
using Android.App;
using Android.Content.PM;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;

namespace BelteZo.Droid.Core.MoneyTransfer
{
    [Activity(ScreenOrientation = ScreenOrientation.Portrait)]
    public class MoneyTransferRateComparisonVideoActivity : ActivityBase<MoneyTransferRateComparisonVideoViewModel>
    {
        private C3VideoPlayer _videoPlayer;
        private AppCompatImageView _videoThumbnailImageView;

        protected override int StatusBarColorResourceId => Resource.Color.default_screen_bg;

        protected override int LayoutId => Resource.Layout.moneytransferratecomparisonvideo;

        protected override int GetToolbarLayoutId() => Resource.Layout.common_toolbar_blue;

        protected override void OnPause()
        {
            // Pausing here and again in OnStop keeps the video from playing on once the screen
            // leaves the foreground.
            _videoPlayer?.Pause();
            base.OnPause();
        }

        protected override void OnStop()
        {
            _videoPlayer?.Pause();
            base.OnStop();
        }

        protected override void FindControls()
        {
            base.FindControls();
            _videoPlayer = FindViewById<C3VideoPlayer>(Resource.Id.player);
            _videoThumbnailImageView = FindViewById<AppCompatImageView>(Resource.Id.video_thumbnail);
        }

        protected override void SetupControls()
        {
            base.SetupControls();
            // The null-conditional call tolerates a layout that has no continue button.
            ContinueButton?.SetText(LocalizationHelpers.GetString("MoneyTransfer_DashboardCard_SendMoneyNow"));
            // The thumbnail starts hidden and only appears after an IsPlayingVideo change or
            // through UpdateVideoViews.
            _videoThumbnailImageView.SetVisible(false, false);
        }

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);
            switch (propertyName)
            {
                case nameof(ViewModel.VideoUrl):
                    UpdateVideoViews();
                    break;

                case nameof(ViewModel.IsPlayingVideo):
                    UpdateThumbnailAndVideoPlayerVisibility();
                    break;
            }
        }

        protected override void SubscribeToViewEvents()
        {
            base.SubscribeToViewEvents();
            _videoThumbnailImageView.BindClick(OnVideoThumbnailClick);
            // Player events go to the view model. UnsubscribeFromViewEvents clears this listener
            // so the player stops calling back after the screen unsubscribes.
            _videoPlayer?.SetListener(ViewModel);
        }

        protected override void UnsubscribeFromViewEvents()
        {
            _videoThumbnailImageView.UnbindClick(OnVideoThumbnailClick);
            _videoPlayer?.SetListener(null);
            base.UnsubscribeFromViewEvents();
        }

        protected override void OnContinue()
        {
            // The video is paused before the base continue step runs, so playback stops while
            // moving on.
            _videoPlayer?.Pause();
            base.OnContinue();
        }

        private void UpdateVideoViews()
        {
            if (ViewModel == null)
            {
                return;
            }

            _videoThumbnailImageView.SetImageResourceEx(this, ViewModel.VideoThumbnailUrl, ImageUrlTypes.Url, 0, 0, false);
            // A new URL is loaded from scratch rather than replayed.
            PlayVideo(false);
        }

        private void PlayVideo(bool isReplay = false)
        {
            // A null, empty or whitespace URL leaves the current visibility untouched.
            if (string.IsNullOrWhiteSpace(ViewModel?.VideoUrl))
            {
                return;
            }

            _videoThumbnailImageView.SetVisible(false, false);
            _videoPlayer.SetVisible(true, false);
            // Only the first play loads the URL. A replay restarts the already loaded video
            // through Replay.
            if (!isReplay)
            {
                _videoPlayer?.PlayVideoFromUrl(ViewModel?.VideoUrl, true);
                return;
            }

            _videoPlayer?.Replay();
        }

        private void UpdateThumbnailAndVideoPlayerVisibility()
        {
            if (ViewModel == null)
            {
                return;
            }

            // The two flags are opposite, so exactly one of thumbnail and player is visible.
            _videoThumbnailImageView.SetVisible(!ViewModel.IsPlayingVideo, false);
            _videoPlayer.SetVisible(ViewModel.IsPlayingVideo, false);
        }

        private void OnVideoThumbnailClick(object sender, EventArgs e) => PlayVideo(true);
    }
}
