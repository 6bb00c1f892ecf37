/*
 * Provides the base for full-screen video screens: a subclass supplies the views, and this class
 * drives a VideoViewEx through a status kept in _status (None, PrepareRequested, ReadyToPlay,
 * Playing, Paused, Finished). PlayVideoFromUrl prepares a URL only from None or Finished. The
 * prepared callback then scales the view and either starts playback or parks on the first frame.
 * Later status changes come from the video view listener and the completion callback; each one
 * rebinds the replay and language buttons and reports to the view model. Two timers run beside
 * playback: one pushes progress, the other counts buffering ticks and reports a timeout.
 */
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.Views;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;
using BelteZo.Droid.Base;
using BelteZo.Droid.Controls;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Core.Modules;
using System;
using System.Collections.Generic;
using AndroidX.ConstraintLayout.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Models;
using Google.Android.Material.ProgressIndicator;

namespace BelteZo.Droid.Core
{
	public abstract class FullScreenVideoActivity<TViewModel> : ActivityBase<TViewModel>, IVideoViewExListener, MediaPlayer.IOnErrorListener, MediaPlayer.IOnPreparedListener, MediaPlayer.IOnCompletionListener, MediaPlayer.IOnInfoListener
		where TViewModel : FullScreenVideoViewModelBase
	{
		/// <summary>
		/// Ratio of the video's aspect to the view's aspect, set in OnPrepared and reapplied on
		/// Finished; it stays 0 until the first prepare, and the Finished branch skips that case.
		/// </summary>
		private float _videoScale;

		/// <summary>
		/// Each falls back to 0 when no video view is bound.
		/// </summary>
		private int _currentVideoPosition => VideoView?.CurrentPosition ?? 0;
		private int _currentVideoTotalDuration => VideoView?.Duration ?? 0;
		/// <summary>
		/// Read once per prepare in OnPrepared: true starts playback, false parks on the first
		/// frame.
		/// </summary>
		private bool _autoPlay = true;

		/// <summary>
		/// Position seen at the previous progress update; if it has not moved, the busy spinner is
		/// shown.
		/// </summary>
		private int _oldVideoPosition;

		private C3Timer _videoProgressTimer;
		private C3VideoPlayerStatus _status;
        private C3Timer _bufferingTimer;
        /// <summary>
        /// Ticks counted since buffering last began, reset on every start and stop.
        /// </summary>
        private int _bufferingSeconds;
        private const string TIME_OUT_REASON = "BufferInBetween";

        /// <summary>
        /// Overlay colour shown once the video finishes.
        /// </summary>
        protected Color ReplayLayoutBackgroundColor;

        protected AppCompatImageView BackButton { get; set; }

		protected AppCompatImageView ReplayButton { get; set; }
        
		protected ButtonWithSpinner ChangeLanguageButton { get; set; }

		protected LinearProgressIndicator VideoProgressBar { get; set; }

		protected ConstraintLayout ReplayBackgroundConstraintLayout { get; set; }

		protected VideoViewEx VideoView { get; set; }

		protected ElriFen VideoBusySpinner { get; set; }

        /// <summary>
        /// Only the first-frame, buffering-start and buffering-end events are acted on; returning
        /// false reports every event as not handled.
        /// </summary>
        public bool OnInfo(MediaPlayer mp, [Android.Runtime.GeneratedEnum] MediaInfo what, int extra)
        {
            if (this.ViewModel == null)
                return false;
            
            if(what == MediaInfo.RenderingStart)
            {
                this.ViewModel.IsVideoRenderingStarted = true;
            }
            else if(what == MediaInfo.BufferingStart)
            {
                StartBufferingTimer();
            }
            else if(what == MediaInfo.BufferingEnd)
            {
                StopBufferingTimer();
            }

            return false;
        }
        
        /// <summary>
        /// The count is reset on each buffering start; a new timer is made only when none exists,
        /// because StopBufferingTimer discards it.
        /// </summary>
        private void StartBufferingTimer()
        {
            _bufferingSeconds = 0;

            if(_bufferingTimer == null)
            {
                _bufferingTimer = new C3Timer(() =>
                {
                    CheckForVideoTimeout();
                    
                }, 1000, true);
            }
            
            _bufferingTimer?.Start();
        }

        /// <summary>
        /// The count goes up only while it is within the limit, so the timeout fires on the first
        /// tick that finds it already above. With a limit of 10, ticks 1–11 raise it from 0 to 11,
        /// and tick 12 reports the timeout.
        /// </summary>
        private void CheckForVideoTimeout()
        {
            if(_bufferingSeconds > Globals.MAX_VIDEO_BUFFER_TIME_IN_SEC)
            {
                DoOnVideoTimeout();
                return;
            }

            _bufferingSeconds++;
        }

        private void StopBufferingTimer()
        {
            _bufferingSeconds = 0;
            _bufferingTimer?.Stop();
            _bufferingTimer = null;
        }

        private void DoOnVideoTimeout()
        {
            // The stop is queued on the UI thread, while the view model is told straight away on
            // the calling thread, so the timeout report can come before the timer stops.
            RunOnUiThread(() =>
            {
                StopBufferingTimer();
            });

            ViewModel?.OnTimeOut(TIME_OUT_REASON);
        }

		#region IVideoViewExListener

		/// <summary>
		/// A resume counts as Playing, just like a first play.
		/// </summary>
		public void OnPlayVideo() => UpdateVideoPlayerStatus(C3VideoPlayerStatus.Playing);
		public void OnPauseVideo() => UpdateVideoPlayerStatus(C3VideoPlayerStatus.Paused);
		public void OnResumeVideo() => UpdateVideoPlayerStatus(C3VideoPlayerStatus.Playing);

		#endregion

		#region MediaPlayer.IOnErrorListener

		/// <summary>
		/// Under Android's listener contract, returning false marks the error as not handled, so
		/// the player goes on to call its completion listener.
		/// </summary>
		public bool OnError(MediaPlayer mp, [Android.Runtime.GeneratedEnum] MediaError what, int extra)
		{
			ViewModel?.OnError();

			return false;
		}

		#endregion

		#region MediaPlayer.IOnPreparedListener

		public void OnPrepared(MediaPlayer mp)
		{
			if (VideoView == null)
				return;

			float videoWidth = mp.VideoWidth;
			float videoHeight = mp.VideoHeight;
			float videoProportion = videoWidth / videoHeight;
			int screenWidth = VideoView.Width;
			int screenHeight = VideoView.Height;
			float screenProportion = (float)screenWidth / (float)screenHeight;

			// With a 1920×1080 video (1.778) in a 1080×1920 view (0.5625), the scale is 3.16 and
			// sets ScaleX. A 0.5625 video in a 0.75 view gives 0.75, which sets ScaleY to 1.333.
			_videoScale = videoProportion / screenProportion;
			
			if (_videoScale >= 1)
			{
				VideoView.ScaleX = _videoScale;
			}
			else
			{
				VideoView.ScaleY = 1 / _videoScale;
			}

			if(VideoProgressBar != null)
			{
				// The bar's maximum is the duration, so the positions passed to it later are in
				// the same units.
				VideoProgressBar.Max = _currentVideoTotalDuration;
			}

			if (_autoPlay)
			{
				// The flag is cleared, so a later prepare that does not go through
				// PlayVideoFromUrl parks instead of playing.
				_autoPlay = false;
				VideoView?.Start();
				return;
			}

			// The listener is detached so this start and pause do not report Playing and Paused.
			// Seeking to 1 ms shows the opening frame while the screen waits.
			VideoView?.SetListener(null);
			VideoView?.Start();

			VideoView?.Pause();
			VideoView?.SeekTo(1);
			VideoView?.SetListener(this);

			UpdateVideoPlayerStatus(C3VideoPlayerStatus.ReadyToPlay);
		}

		#endregion

		#region MediaPlayer.IOnCompletionListener

		/// <summary>
		/// It rewinds silently in the same way as OnPrepared, then Finished shows the replay
		/// button, and the buffering watch is stopped because playback has ended.
		/// </summary>
		public virtual void OnCompletion(MediaPlayer mp)
		{
			VideoView?.SetListener(null);
			VideoView?.Pause();
			VideoView?.SeekTo(1);
			VideoView?.SetListener(this);

			UpdateVideoPlayerStatus(C3VideoPlayerStatus.Finished);
            
            StopBufferingTimer();
        }

		#endregion

		/// <summary>
		/// This has an effect only when the status is None or Finished.
		/// </summary>
		public void LoopVideo() => PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);

        protected override void OnResume()
        {
            base.OnResume();

			Window.AddFlags(WindowManagerFlags.Fullscreen);
			// Because PlayVideoFromUrl checks the status, resuming a paused or still-loading video
			// does not prepare it again.
			PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);
        }

        protected override void SubscribeToViewEvents()
		{
			base.SubscribeToViewEvents();

			// The replay button is not bound here; UpdateVideoPlayerStatus binds it only on
			// Finished.
			if (BackButton != null)
				UIHelpers.BindClick(BackButton, OnBackButtonClick);

			if (ChangeLanguageButton != null)
				UIHelpers.BindClick(ChangeLanguageButton, ChangeVideoLanguage);
		}

		protected override void UnsubscribeFromViewEvents()
		{
			if (BackButton != null)
				UIHelpers.UnbindClick(BackButton, OnBackButtonClick);

            if (ReplayButton != null)
                UIHelpers.UnbindClick(ReplayButton, ReplayVideo);

			if (ChangeLanguageButton != null)
				UIHelpers.UnbindClick(ChangeLanguageButton, ChangeVideoLanguage);

			base.UnsubscribeFromViewEvents();
		}

		protected override void OnPause()
		{
			// When Playing, this halts the progress tick, the video and the buffering watch.
			if (_status == C3VideoPlayerStatus.Playing)
			{
				_videoProgressTimer?.Stop();

				VideoView?.Pause();
                StopBufferingTimer();
			}

			base.OnPause();
		}

		protected override void OnStop()
		{
			if (_status == C3VideoPlayerStatus.Playing)
			{
				_videoProgressTimer?.Stop();

				VideoView?.Pause();
				// The listener is also detached, so the view reports no play or pause while
				// stopped. Prepare attaches it again.
				VideoView?.SetListener(null);
                StopBufferingTimer();
			}

			base.OnStop();
		}

        protected override void OnViewModelPropertyChanged(string propertyName)
        {
            base.OnViewModelPropertyChanged(propertyName);

            if (propertyName == nameof(FullScreenVideoViewModelBase.CanContinue))
            {
                SetContinueButton();
            }
        }

        /// <summary>
        /// A repeated status is ignored. The progress timer is stopped on every real change and
        /// restarted only in the Playing branch, so it ticks only while Playing.
        /// </summary>
        protected void UpdateVideoPlayerStatus(C3VideoPlayerStatus status)
		{
			if (_status == status)
				return;

			_videoProgressTimer?.Stop();

			// These statuses move the bar to 0 and send no progress to the view model.
			bool justReset = status == C3VideoPlayerStatus.PrepareRequested || status == C3VideoPlayerStatus.None || status == C3VideoPlayerStatus.ReadyToPlay;

			UpdateVideoProgress(justReset);

			switch (status)
			{
				// The language handler stays unbound while a source loads. The other branches
				// unbind before binding, so the handler ends up bound once whatever the previous
				// status was.
				case C3VideoPlayerStatus.PrepareRequested:
					UIHelpers.SetVisible(ReplayButton, false);
					UIHelpers.UnbindClick(ReplayButton, ReplayVideo);
					UIHelpers.UnbindClick(ChangeLanguageButton, ChangeVideoLanguage);
					break;

				case C3VideoPlayerStatus.ReadyToPlay:
					UIHelpers.SetVisible(ReplayButton, false);
                    UIHelpers.UnbindClick(ReplayButton, ReplayVideo);
                    UIHelpers.UnbindClick(ChangeLanguageButton, ChangeVideoLanguage);
                    UIHelpers.BindClick(ChangeLanguageButton, ChangeVideoLanguage);
					break;

				case C3VideoPlayerStatus.Playing:
					UIHelpers.SetVisible(ReplayButton, false);
					UIHelpers.UnbindClick(ReplayButton, ReplayVideo);
					UIHelpers.UnbindClick(ChangeLanguageButton, ChangeVideoLanguage);
					UIHelpers.BindClick(ChangeLanguageButton, ChangeVideoLanguage);

					ReplayBackgroundConstraintLayout?.SetBackgroundColor(Color.Transparent);

					// The timer is created once and reused; status changes stop it but keep it.
					if (_videoProgressTimer == null)
					{
						_videoProgressTimer = new C3Timer(() =>
						{
							UpdateVideoProgress(false);

						}, 1000, false);
					}

					_videoProgressTimer?.Start();

                    int videoDuration = VideoView != null ? VideoView.Duration : 0;
                    
                    ViewModel?.OnPlayVideo(videoDuration);

                    if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled || MoneyTransferHelpers.GetGoldIncentiveEligibility())
                    {
                        KeyboardHelper.HideSoftKeyboard();
                    }

                    break;

				case C3VideoPlayerStatus.Paused:
					UIHelpers.SetVisible(ReplayButton, false);
                    UIHelpers.UnbindClick(ReplayButton, ReplayVideo);
                    UIHelpers.UnbindClick(ChangeLanguageButton, ChangeVideoLanguage);
                    UIHelpers.BindClick(ChangeLanguageButton, ChangeVideoLanguage);

                    ViewModel?.OnPauseVideo(_currentVideoPosition, _currentVideoTotalDuration);

                    break;

				case C3VideoPlayerStatus.Finished:
					UIHelpers.SetVisible(ReplayButton, true);
					UIHelpers.BindClick(ReplayButton, ReplayVideo);
					UIHelpers.UnbindClick(ChangeLanguageButton, ChangeVideoLanguage);
					UIHelpers.BindClick(ChangeLanguageButton, ChangeVideoLanguage);

                    ReplayBackgroundConstraintLayout?.SetBackgroundColor(ReplayLayoutBackgroundColor);

                    ViewModel?.OnVideoFinished();

                    // The scale from OnPrepared is reapplied; a 0 scale means no prepare has
                    // happened, and skipping it avoids dividing by zero.
                    if (_videoScale >= 1)
                    {
                        VideoView.ScaleX = _videoScale;
                    }
                    else if (_videoScale != 0)
                    {
                        VideoView.ScaleY = 1 / _videoScale;
                    }

                    break;
			}

			// The status is written only after the switch, so code reached from the branches still
			// sees the previous value.
			_status = status;
		}

		protected void PlayVideoFromUrl(string videoUrl, bool autoPlay = true)
		{
			// The flag is stored even when no prepare follows, so the next OnPrepared uses the
			// latest value.
			_autoPlay = autoPlay;

			if ((_status == C3VideoPlayerStatus.None || _status == C3VideoPlayerStatus.Finished) && !string.IsNullOrWhiteSpace(videoUrl))
			{
				Prepare(videoUrl);
			}
		}

		protected virtual void ChangeVideoLanguage(object sender, EventArgs e)
		{
			// Resetting to None lets the view model's next VideoDetails pass the status check in
			// PlayVideoFromUrl; the command is not awaited.
			UpdateVideoPlayerStatus(C3VideoPlayerStatus.None);

			ViewModel?.ChangeVideoLanguageAsyncCommand?.ExecuteAsync();
		}

		protected virtual void ReplayVideo(object sender, EventArgs e) => PlayVideoFromUrl(ViewModel?.VideoDetails?.Url, true);

		private void OnBackButtonClick(object sender, EventArgs e) => OnGoBack();

		private void SetContinueButton()
		{
			if(ContinueButton != null)
				UIHelpers.SetEnabled(ContinueButton, ViewModel?.CanContinue);
		}

		#region VideoView

		private void UpdateVideoProgress(bool reset = false)
		{
			int currentPosition = 0;
			
			// Progress goes to the view model in whole seconds by integer division, so 12750
			// becomes 12.
			if (!reset)
			{
				currentPosition = _currentVideoPosition;
				ViewModel?.OnVideoProgress(currentPosition / 1000);
			}
			
			// Clamp progress to within bounds
			currentPosition = Math.Max(currentPosition, 0);
			// With no video view the duration is 0, so any position is clamped to 0.
			currentPosition = Math.Min(currentPosition, _currentVideoTotalDuration);

			VideoProgressBar?.SetProgressCompat(currentPosition, true);
			// An unchanged position between updates, for example 5000 on two ticks in a row,
			// counts as stalled and shows the spinner. The old position stores the raw value, not
			// the clamped one.
			UIHelpers.SetVisible(VideoBusySpinner, _oldVideoPosition == _currentVideoPosition);

			_oldVideoPosition = _currentVideoPosition;
		}

		private void Prepare(string videoUrl)
		{
			if (VideoView == null || string.IsNullOrWhiteSpace(videoUrl))
				return;

			// PrepareRequested is set before the source is given, which hides replay and unbinds
			// the language button until OnPrepared or the listener moves the status on.
			UpdateVideoPlayerStatus(C3VideoPlayerStatus.PrepareRequested);

			try
			{
                Android.Net.Uri uriVideoUrl = Android.Net.Uri.Parse(videoUrl);
                    
				VideoView?.SetListener(this);
				VideoView?.SetVideoURI(uriVideoUrl);
			}
			catch (Exception ex)
			{
				Dictionary<string, string> properties = new Dictionary<string, string>
				{
					{ "video_url", videoUrl }
				};

				MonitoringHelpers.LogError(ex, properties);
			}
		}

		#endregion

	}
}
