/*
 * Plays a single video from NavigationServiceParameters.LoginVideoUrl and shows a list of calls to
 * action taken from the login video experiment. SetupControls prepares the error views, the hidden
 * call-to-action list and the player controls, then builds and prepares an ExoPlayer with this
 * activity as its listener. From then on, player callbacks drive everything. Ready, End, buffering
 * and errors each send a VideoEvent through ViewModel.VideoEventAsyncCommand. Playing starts a 250
 * ms polling loop that updates the remaining time and progress bar and reveals the list after 75%
 * has been watched. Buffering starts a timer that releases the player if loading stalls. The back
 * button is ignored, and OnStop releases the player.
 */
using System;
using Android.App;
using Android.Content.PM;
using AndroidX.RecyclerView.Widget;
using AndroidX.AppCompat.Widget;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Core.Modules.Start;
using Android.Widget;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Core.Modules;
using Google.Android.ExoPlayer2;
using Android.Content;
using Google.Android.ExoPlayer2.Source;
using Google.Android.ExoPlayer2.Upstream;
using Google.Android.ExoPlayer2.UI;
using Android.Views;
using Android.Text.Method;
using Android.Text;
using BelteZo.Droid.Controls;
using Android.Graphics;
using System.Collections.Generic;
using BelteZo.Models.Consts;
using AndroidX.Core.Content;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using AndroidX.Biometric;
using BelteZo.Droid.Base;
using BelteZo.Base.Monitoring;
using Android.Runtime;
using System.Linq;
using AndroidX.Core.View;

namespace BelteZo.Droid.Core.Start.LoginExperiment
{
    /// <summary>
    /// Exported = true lets components outside the app start this activity.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Portrait, Exported = true)]
    public class LoginVideoActivity : ActivityBase<LoginVideoViewModel>, IPlayerEventListener
    {
        #region Fields

        private PlayerView _playerView;
        private SimpleExoPlayer _player;
        private TextView _textViewError;
        /// <summary>
        /// Visible exactly while the playback state is Buffering. FindControls also shows it before
        /// any player exists.
        /// </summary>
        private ElriFen _videoLoadingSpinner;
        private TextView _durationTextView;
        private ProgressBar _videoProgressBar;
        /// <summary>
        /// Counts timeout checks since the last start or stop of the timer. It is compared against
        /// MaxVideoLoadingTimeInSec, so at a 1000 ms interval it roughly tracks seconds of
        /// buffering.
        /// </summary>
        private int _videoLoadingTime;
        private C3Timer _videoTimeoutTimer;
        private const int MaxVideoLoadingTimeInSec = 3;
        private LinearLayout _linearLayoutError;
        private AppCompatImageView _imageViewError;
        private RecyclerView _callsToActionRecyclerView;
        /// <summary>
        /// Duration in milliseconds, set in DoOnVideoReady. It stays 0 until the first Ready state,
        /// and the events divide it by 1000 to report whole seconds.
        /// </summary>
        private long _videoDuration;
        /// <summary>
        /// Last state reported by OnPlaybackStateChanged. CheckForVideoTimeout reads it to decide
        /// whether loading is still stuck.
        /// </summary>
        private PlaybackState _currentPlaybackState;
        private bool _isPlaying;
        /// <summary>
        /// Fraction of the video after which the list is revealed. For a 40000 ms video, the
        /// threshold is 30000 ms.
        /// </summary>
        private const double SkipVideoMinWatchDurationPercentage = 0.75;
        private const int SkipVideoCheckIntervalInMs = 250;
        private const int VideoTimeoutIntervalInMs = 1000;

        #endregion

        #region Properties

        protected override int LayoutId => Resource.Layout.screen_login_video;

        protected override int StatusBarColorResourceId => Resource.Color.black;
        protected override int NavigationColorResourceId => Resource.Color.black;
        protected override int BackgroundColorResourceId => Resource.Color.black;

        #endregion

        #region Ctors

        #endregion

        #region Methods

        /// <summary>
        /// The override is empty and does not call the base method, so the back button leaves this
        /// screen open.
        /// </summary>
        public override void OnBackPressed()
        {
        }

        protected override void FindControls()
        {
            base.FindControls();
            _durationTextView = FindViewById<TextView>(Resource.Id.textViewDuration);
            _videoLoadingSpinner = FindViewById<ElriFen>(Resource.Id.videoSpinner);
            _playerView = FindViewById<PlayerView>(Resource.Id.playerView);
            _callsToActionRecyclerView = FindViewById<RecyclerView>(Resource.Id.callsToActionRecyclerView);
            _imageViewError = FindViewById<AppCompatImageView>(Resource.Id.imageViewError);
            _textViewError = FindViewById<TextView>(Resource.Id.textViewError);
            _linearLayoutError = FindViewById<LinearLayout>(Resource.Id.linearLayoutError);
            _videoProgressBar = FindViewById<ProgressBar>(Resource.Id.videoProgressBar);
            _videoLoadingSpinner.SetVisible(true);
        }

        protected override void OnStop()
        {
            // The player is released whenever the activity stops being visible, which also ends
            // its callbacks and the polling loop.
            CleanupVideoPlayer();
            base.OnStop();
        }

        protected override void SetupControls()
        {
            // The order of these calls matters. The call-to-action list is created hidden before
            // playback starts, so the polling loop only has to make it visible. The player view is
            // configured before PlayVideoFromUrl assigns the player to it.
            base.SetupControls();
            SetupErrorViews();
            SetupCallsToAction(NavigationServiceParameters.LoginVideoExperiment?.CallsToAction);
            SetupPlayerView();
            PlayVideoFromUrl(NavigationServiceParameters.LoginVideoUrl);
        }

        public void OnIsPlayingChanged(bool isPlaying)
        {
            // Checks the new value, so the timeout timer and error view are only cleared when
            // playback enters the playing state, not when it leaves it.
            if (isPlaying)
            {
                StopVideoTimeoutTimer();
                _linearLayoutError.SetVisible(false);
            }
            _isPlaying = isPlaying;
            // This runs on both transitions. When playback stops, the loop's next tick sees
            // _isPlaying as false and posts nothing further.
            ListenToVideoProgress();
        }

        public void OnPlaybackStateChanged([GeneratedEnum] PlaybackState state)
        {
            _currentPlaybackState = state;
            // The spinner is tied to buffering only. Idle, Ready and Ended all hide it.
            _videoLoadingSpinner.SetVisible(state == PlaybackState.Buffering);

            switch (state)
            {
                case PlaybackState.Ready:
                    DoOnVideoReady();
                    break;
                case PlaybackState.Ended:
                    DoOnVideoEnd();
                    break;
                case PlaybackState.Buffering:
                    DoOnVideoBuffering();
                    break;
            }
        }

        /// <summary>
        /// These remaining IPlayerEventListener members exist to satisfy the interface and do
        /// nothing here.
        /// </summary>
        public void OnIsLoadingChanged(bool isLoading)
        {
        }

        public void OnLoadingChanged(bool isLoading)
        {
        }


        public void OnPlayerStateChanged(bool playWhenReady, [GeneratedEnum] PlaybackState playbackState)
        {
        }

        public void OnPositionDiscontinuity([GeneratedEnum] DiscontinuityReason reason)
        {
        }

        public void OnRepeatModeChanged([GeneratedEnum] RepeatMode repeatMode)
        {
        }

        public void OnSeekProcessed()
        {
        }

        public void OnShuffleModeEnabledChanged(bool shuffleModeEnabled)
        {
        }

        public void OnStaticMetadataChanged(IList<Google.Android.ExoPlayer2.Metadata.Metadata> metadataList)
        {
        }

        public void OnTimelineChanged(Timeline timeline, [GeneratedEnum] TimelineChangeReason reason)
        {
        }

        public void OnTimelineChanged(Timeline timeline, object manifest, [GeneratedEnum] TimelineChangeReason reason)
        {
        }

        public void OnTracksChanged(TrackGroupArray trackGroups, Google.Android.ExoPlayer2.TrackSelection.TrackSelectionArray trackSelections)
        {
        }

        public void OnEvents(IPlayer player, PlayerEvents events)
        {
        }

        public void OnExperimentalOffloadSchedulingEnabledChanged(bool offloadSchedulingEnabled)
        {
        }

        public void OnExperimentalSleepingForOffloadChanged(bool sleepingForOffload)
        {
        }

        public void OnMediaItemTransition(MediaItem mediaItem, [GeneratedEnum] MediaItemTransitionReason reason)
        {
        }

        public void OnPlayWhenReadyChanged(bool playWhenReady, [GeneratedEnum] PlayWhenReadyChangeReason reason)
        {
        }

        public void OnPlaybackParametersChanged(PlaybackParameters playbackParameters)
        {
        }

        public void OnPlaybackSuppressionReasonChanged([GeneratedEnum] PlaybackSuppressionReason playbackSuppressionReason)
        {
        }

        /// <summary>
        /// Reports the failure with the message and the position reached. If reading the position
        /// throws, the watch duration stays 0.
        /// </summary>
        public void OnPlayerError(ExoPlaybackException error)
        {
            long durationInSec = 0;
            try { durationInSec = _player.CurrentPosition / 1000; } catch { }


            var videoEvent = new VideoEvent
            {
                EventType = VideoEventTypes.Error,
                Description = error?.Message,
                WatchDuration = durationInSec,
                TotalDuration = _videoDuration / 1000,
            };
            ViewModel?.VideoEventAsyncCommand?.ExecuteAsync(videoEvent).FireAndForgetSafeAsync();
        }

        private void PlayVideoFromUrl(string videoUrl)
        {
            MonitoringHelpers.LogEvent("login_video_start");
            // A single bandwidth meter is shared by the player and the HTTP source, so downloaded
            // bytes feed the player's bandwidth estimate.
            var bandwidthMeter = new DefaultBandwidthMeter.Builder(this).Build();
            _player = new SimpleExoPlayer.Builder(this).SetBandwidthMeter(bandwidthMeter).Build();
            // PlayWhenReady makes playback start on its own as soon as preparation reaches Ready.
            // The listener is attached before Prepare so that no state change is missed.
            _player.PlayWhenReady = true;
            _player.AddListener(this);
            _playerView.Player = _player;
            // A null user agent is passed on to the HTTP source factory.
            var dataSourceFactory = BuildDataSourceFactory(bandwidthMeter, null);
            var progressiveMediaSource = new ProgressiveMediaSource.Factory(dataSourceFactory);
            var mediaItem = MediaItem.FromUri(videoUrl);
            var mediaSource = progressiveMediaSource.CreateMediaSource(mediaItem);
            // The second argument is a start position of 0 ms.
            _player.SetMediaSource(mediaSource, 0);
            _player.Prepare();
        }

        /// <summary>
        /// The listener is removed before the release, so no more callbacks arrive. Resetting
        /// _isPlaying ends the polling loop at its next tick. If no player exists yet, nothing
        /// happens.
        /// </summary>
        private void CleanupVideoPlayer()
        {
            if (_player != null)
            {
                _player.RemoveListener(this);
                _player.Release();
                _isPlaying = false;
            }
        }

        /// <summary>
        /// Polls every 250 ms while playing. Once the watched share reaches 75%, each tick sends
        /// another MinWatch event and shows the list again.
        /// </summary>
        private void ListenToVideoProgress()
        {
            if (_playerView == null)
                return;

            //Handle progress
            if (_isPlaying == true)
            {
                // The tick's work runs through RunOnUiThread, since it touches views.
                RunOnUiThread(delegate
                {
                    UpdateVideoProgressBar();
                    var currentPosition = _player.CurrentPosition;
                    if (currentPosition >= (SkipVideoMinWatchDurationPercentage * _videoDuration))
                    {
                        var videoEvent = new VideoEvent
                        {
                            EventType = VideoEventTypes.MinWatch,
                            WatchDuration = (_player?.CurrentPosition ?? 0) / 1000,
                            TotalDuration = _videoDuration / 1000,
                        };
                        ViewModel?.VideoEventAsyncCommand?.ExecuteAsync(videoEvent).FireAndForgetSafeAsync();
                        _callsToActionRecyclerView.SetVisible(true);
                    }
                });
                // The method reposts itself every 250 ms for as long as _isPlaying stays true and
                // _playerView exists.
                _playerView?.PostDelayed(ListenToVideoProgress, SkipVideoCheckIntervalInMs);
            }
        }

        /// <summary>
        /// A null or empty list leaves the RecyclerView untouched. Otherwise, a vertical grid whose
        /// span count equals the number of items puts all of them on one row; for example, two
        /// calls to action become two columns. The list starts hidden unless show is true.
        /// </summary>
        private void SetupCallsToAction(IReadOnlyList<CallToAction> callsToAction, bool show = false)
        {
            if (_callsToActionRecyclerView == null)
                return;

            var callToActionCount = callsToAction?.Count ?? 0;
            if (callToActionCount <= 0)
                return;

            var callToActionLayoutManager = new GridLayoutManager(this, callToActionCount, LinearLayoutManager.Vertical, false);
            _callsToActionRecyclerView.SetLayoutManager(callToActionLayoutManager);
            var adapter = new CallToActionRecyclerViewAdapter(this, callsToAction, DoOnCallToActionClick);
            _callsToActionRecyclerView.SetAdapter(adapter);
            _callsToActionRecyclerView.SetVisible(show);
        }

        private IDataSourceFactory BuildDataSourceFactory(DefaultBandwidthMeter bandwidthMeter, string userAgent)
        {
            // DefaultDataSourceFactory handles local and asset URIs itself and hands http(s) URIs
            // to the HTTP factory built below.
            return
                new DefaultDataSourceFactory(this, bandwidthMeter, BuildStreamingDataSourceFactory(bandwidthMeter, userAgent));
        }

        private IDataSourceFactory BuildStreamingDataSourceFactory(DefaultBandwidthMeter bandwidthMeter, string userAgent)
        {
            var dataSourceFactory = new DefaultHttpDataSource.Factory();
            dataSourceFactory.SetUserAgent(userAgent);
            // Registering the meter as transfer listener is what lets it measure the bytes this
            // source downloads.
            dataSourceFactory.SetTransferListener(bandwidthMeter);
            return dataSourceFactory;
        }

        private void SetupPlayerView()
        {
            if (_playerView == null)
                return;
            _playerView.ControllerHideOnTouch = false;
            // A show timeout of 0 means the controller never hides on its own. Together with
            // ControllerHideOnTouch set to false, the controls stay on screen.
            _playerView.ControllerShowTimeoutMs = 0;
            _playerView.ControllerAutoShow = true;
            _playerView.UseController = true;
        }

        private void SetupErrorViews()
        {
            // The error layout starts hidden. OnIsPlayingChanged hides it again whenever playback
            // starts.
            _linearLayoutError.SetVisible(false);
            _imageViewError.SetImageResourceEx(this, Resource.Drawable.ic_warning_red);
            _textViewError.SetText(LocalizationHelpers.GetError("VideoError"));
        }

        #endregion

        #region Event Handlers

        private void DoOnVideoBuffering()
        {
            StartVideoTimeoutTimer();
        }

        /// <summary>
        /// Each entry into buffering resets the counter. The timer is created lazily with
        /// CheckForVideoTimeout as its callback and reused while it exists.
        /// </summary>
        private void StartVideoTimeoutTimer()
        {
            _videoLoadingTime = 0;
            if (_videoTimeoutTimer == null)
            {
                _videoTimeoutTimer = new C3Timer(() => { CheckForVideoTimeout(); }, VideoTimeoutIntervalInMs);
            }

            _videoTimeoutTimer.Start();
        }

        /// <summary>
        /// Trace with a maximum of 3: the first three invocations raise the counter from 0 to 3,
        /// and the fourth, if still buffering, calls DoOnVideoTimeout. Outside buffering, the
        /// counter keeps rising without firing.
        /// </summary>
        private void CheckForVideoTimeout()
        {
            //Still loading and past max loading time
            if (_currentPlaybackState == PlaybackState.Buffering && _videoLoadingTime >= MaxVideoLoadingTimeInSec)
            {
                DoOnVideoTimeout();
            }
            else
            {
                _videoLoadingTime += 1;
            }
        }

        /// <summary>
        /// The timer is nulled after stopping, so the next StartVideoTimeoutTimer builds a fresh
        /// one.
        /// </summary>
        private void StopVideoTimeoutTimer()
        {
            _videoLoadingTime = 0;
            if (_videoTimeoutTimer != null)
            {
                _videoTimeoutTimer.Stop();
                _videoTimeoutTimer = null;
            }
        }

        /// <summary>
        /// Playback is paused only if it is running. The event carries the chosen item and the
        /// position at the moment of the click.
        /// </summary>
        private void DoOnCallToActionClick(CallToAction callToAction)
        {
            if (_isPlaying)
            {
                _player?.Pause();
            }

            var videoEvent = new VideoEvent
            {
                EventType = VideoEventTypes.CallToAction,
                WatchDuration = (_player?.CurrentPosition ?? 0) / 1000,
                TotalDuration = _videoDuration / 1000,
                CallToAction = callToAction
            };
            ViewModel?.VideoEventAsyncCommand?.ExecuteAsync(videoEvent).FireAndForgetSafeAsync();

        }

        /// <summary>
        /// Runs on every entry into Ready, including after buffering. Each time, it stops the
        /// timeout timer, reloads the duration and sends a Start event. The progress bar's maximum
        /// is in milliseconds, and the label truncates to whole seconds, so 45900 ms shows as
        /// "45s".
        /// </summary>
        private void DoOnVideoReady()
        {
            StopVideoTimeoutTimer();
            _videoDuration = _player?.Duration ?? 0;
            if (_videoProgressBar != null)
            {
                _videoProgressBar.Max = (int)_videoDuration;
            }
            var formattedTimeString = $"{_videoDuration / 1000}s";
            _durationTextView.SetText(formattedTimeString);
            var videoEvent = new VideoEvent
            {
                EventType = VideoEventTypes.Start,
                WatchDuration = (_player?.CurrentPosition ?? 0) / 1000,
                TotalDuration = _videoDuration / 1000,
            };
            ViewModel?.VideoEventAsyncCommand?.ExecuteAsync(videoEvent).FireAndForgetSafeAsync();
        }

        private void DoOnVideoTimeout()
        {
            long durationInSec = 0;
            // The position is read before the release that follows. If the read throws, the
            // position reported is 0.
            try { durationInSec = _player.CurrentPosition / 1000; } catch { }
            // Stopping the timer and releasing the player are posted to the UI thread.
            RunOnUiThread(delegate { StopVideoTimeoutTimer(); CleanupVideoPlayer(); });
            // Unlike the other events, TotalDuration is not set here.
            var videoEvent = new VideoEvent
            {
                EventType = VideoEventTypes.Timeout,
                WatchDuration = durationInSec
            };
            ViewModel?.VideoEventAsyncCommand?.ExecuteAsync(videoEvent).FireAndForgetSafeAsync();
        }

        private void DoOnVideoEnd()
        {
            var videoEvent = new VideoEvent
            {
                EventType = VideoEventTypes.End,
                TotalDuration = _videoDuration / 1000
            };
            ViewModel?.VideoEventAsyncCommand?.ExecuteAsync(videoEvent).FireAndForgetSafeAsync();
        }

        private void UpdateVideoProgressBar()
        {
            if (_videoProgressBar == null)
                return;
            // The position is clamped to 0.._videoDuration. For example, with a duration of 40000
            // ms and a position of 12500 ms, the label shows (40000 - 12500) / 1000 = "27s"
            // through integer division, and the bar is set to 12500.
            var position = Math.Max(_player.CurrentPosition, 0);
            position = Math.Min(position, _videoDuration);

            var remainingTimeString = $"{(_videoDuration - position) / 1000}s";
            _durationTextView.SetText(remainingTimeString);

            // The SetProgress overload with an animate flag exists only from API 24. Older
            // versions set Progress directly, without animation.
            if (SdkVersionHelpers.RunningAboveApi24())
            {
                _videoProgressBar?.SetProgress((int)position, true);
            }
            else
            {
                if (_videoProgressBar != null)
                    _videoProgressBar.Progress = (int)position;
            }
        }

        #endregion
    }
}
