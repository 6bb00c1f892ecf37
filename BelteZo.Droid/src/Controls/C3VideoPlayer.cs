/*
 * Wraps a VideoViewEx in a player whose state is tracked in _status by UpdateStatus.
 * PlayVideoFromUrl or a play tap calls Prepare and sets the URI. OnPrepared then starts playback
 * or shows the first frame as ReadyToPlay. The VideoViewEx Start, Pause and Resume overrides call
 * back into OnPlayVideo, OnPauseVideo and OnResumeVideo, which move the status to Playing or
 * Paused. Each status change swaps the play icon, resets or refreshes the progress bar, toggles
 * the controls, drives a one-second progress timer and informs the tracking listener.
 */
using System;
using Android.Content;
using Android.Media;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.ConstraintLayout.Widget;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers;
using BelteZo.Droid.Helpers;

namespace BelteZo.Droid.Controls
{
    public class C3VideoPlayer : ConstraintLayout, IVideoViewExListener
    {
        private IVideoEventTrackingManager _listener;

        private string _videoUrl;
        private Context _context;
        private bool _autoPlay;
        private C3VideoPlayerStatus _status;
        private VideoViewEx _videoView;
        private C3Timer _videoProgressTimer;
        private ProgressBar _videoProgressBar;
        private AppCompatImageView _playButton;
        private ElriFen _prepareProgressBar;
        private FrameLayout _videoViewContainer;

        /// <summary>
        /// Both values are in milliseconds, as the platform reports them, and both fall back to 0
        /// when the video view is missing.
        /// </summary>
        public int CurrentVideoPosition => GetVideoView()?.CurrentPosition ?? 0;

        public int CurrentVideoTotalDuration => GetVideoView()?.Duration ?? 0;

        #region Ctor

        protected C3VideoPlayer(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public C3VideoPlayer(Context context) : base(context)
        {
            Init(context);
        }

        public C3VideoPlayer(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Init(context);
        }

        public C3VideoPlayer(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Init(context);
        }

        #endregion

        #region Event Handlers

        public bool OnInfo(MediaPlayer mp, [GeneratedEnum] MediaInfo what, int extra)
        {
            return false;
        }

        public void OnPlayVideo()
        {
            UpdateStatus(C3VideoPlayerStatus.Playing);
        }

        public void OnPauseVideo()
        {
            UpdateStatus(C3VideoPlayerStatus.Paused);
        }

        public void OnResumeVideo()
        {
            UpdateStatus(C3VideoPlayerStatus.Playing);
        }

        /// <summary>
        /// Returning false lets the platform media player go on to call OnCompletion, so a playback
        /// error ends in the Finished status.
        /// </summary>
        public bool OnError(MediaPlayer mp, [GeneratedEnum] MediaError what, int extra)
        {
            return false;
        }

        public void OnPrepared(MediaPlayer mp)
        {
            mp?.SetVideoScalingMode(VideoScalingMode.ScaleToFit);
            if (GetVideoProgressBar() != null)
            {
                // The bar's maximum is the duration in milliseconds, matching the positions
                // UpdateVideoProgress writes.
                GetVideoProgressBar().Max = CurrentVideoTotalDuration;
            }

            if (_autoPlay)
            {
                // Autoplay only applies to the first preparation. Starting the view reports
                // Playing through the listener callback.
                _autoPlay = false;
                GetVideoView().Start();
            }
            else
            {
                // The listener is detached while Start, Pause and SeekTo(1) render the first
                // frame. Otherwise those calls would report Playing and Paused to the tracking
                // listener. The status is set to ReadyToPlay only after the listener is attached
                // again.
                GetVideoView()?.SetListener(null);
                GetVideoView().Start();
                GetVideoView().Pause();
                GetVideoView().SeekTo(1);
                GetVideoView()?.SetListener(this);
                UpdateStatus(C3VideoPlayerStatus.ReadyToPlay);
            }
        }

        public void OnCompletion(MediaPlayer mp)
        {
            // Rewinds to 1 ms with the listener detached, so the pause is not reported as a user
            // pause. Only Finished is reported.
            GetVideoView()?.SetListener(null);
            GetVideoView()?.Pause();
            GetVideoView()?.SeekTo(1);
            GetVideoView()?.SetListener(this);
            UpdateStatus(C3VideoPlayerStatus.Finished);
        }

        #endregion

        public void Pause()
        {
            // A pause only acts while Playing. In any other status the call is ignored.
            if (_status == C3VideoPlayerStatus.Playing)
            {
                GetVideoView()?.Pause();
            }
        }

        public void SetListener(IVideoEventTrackingManager listener)
        {
            _listener = listener;
        }

        public void PlayVideoFromUrl(string videoUrl, bool autoPlay = true)
        {
            // The URL is stored and prepared only while the status is still None. Later calls just
            // change the autoplay flag.
            _autoPlay = autoPlay;
            var notAlreadyPrepared = _status == C3VideoPlayerStatus.None;
            if (notAlreadyPrepared)
            {
                _videoUrl = videoUrl;
                Prepare();
            }
        }

        public void HideMediaController()
        {
            // Only matters below API 29, where the platform MediaController is used.
            if (!SdkVersionHelpers.RunningAboveApi29())
            {
                _videoView?.HideMediaController();
            }
        }

        public void Replay()
        {
            // Acts only from Paused or Finished, because Resume checks the status.
            Resume();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Clears the listener, timer, video callbacks, media controller and click handler.
                _listener = null;
                _videoProgressTimer?.Stop();
                _videoView?.SetListener(null);
                _videoView?.UnsetMediaController();
                _playButton.UnbindClick(PlayClick);
            }

            base.Dispose(disposing);
        }

        #region Control handlers

        private void Init(Context context)
        {
            _context = context;
            var inflater = context.GetSystemService(Context.LayoutInflaterService) as LayoutInflater;
            inflater?.Inflate(Resource.Layout.fullscreen_video_layout, this, true);

            // Starts with the controls hidden and the status set to None.
            ShowVideoControls(false);
            UpdateStatus(C3VideoPlayerStatus.None);
        }

        private void Prepare()
        {
            // Does nothing without a video view or a non-blank URL, so the status stays as it was.
            var invalid = GetVideoView() == null || string.IsNullOrWhiteSpace(_videoUrl);
            if (invalid)
            {
                return;
            }

            // The status moves to PrepareRequested before the URI is set. Any exception from
            // parsing or setting the URI is swallowed, leaving the status at PrepareRequested.
            UpdateStatus(C3VideoPlayerStatus.PrepareRequested);
            try
            {
                var uri = Android.Net.Uri.Parse(_videoUrl);
                GetVideoView().SetVideoURI(uri);
            }
            catch (Exception)
            {
            }
        }

        private void Resume()
        {
            if (_status == C3VideoPlayerStatus.Paused || _status == C3VideoPlayerStatus.Finished)
            {
                GetVideoView()?.Start();
            }
        }

        private void PlayClick(object sender, EventArgs e)
        {
            // One button handles everything: a tap prepares, starts, pauses or resumes depending
            // on the current status. PrepareRequested has no case, so taps during preparation are
            // ignored.
            switch (_status)
            {
                case C3VideoPlayerStatus.None:
                    Prepare();
                    break;
                case C3VideoPlayerStatus.ReadyToPlay:
                    GetVideoView()?.Start();
                    break;
                case C3VideoPlayerStatus.Playing:
                    Pause();
                    break;
                case C3VideoPlayerStatus.Paused:
                case C3VideoPlayerStatus.Finished:
                    Resume();
                    break;
            }
        }

        private void UpdateStatus(C3VideoPlayerStatus status)
        {
            // Repeated reports of the same status are dropped, so listener events and timer
            // restarts happen once per change.
            if (_status == status)
            {
                return;
            }

            // The timer is stopped on every change and restarted only for Playing.
            _videoProgressTimer?.Stop();
            GetPlayButton()?.SetImageResourceEx(_context, status == C3VideoPlayerStatus.Playing
                                                              ? Resource.Drawable.ic_video_pause
                                                              : Resource.Drawable.ic_video_play, 0, 0);
            // For None, PrepareRequested and ReadyToPlay, the bar is reset to 0 and the listener
            // gets no progress event.
            UpdateVideoProgress(status == C3VideoPlayerStatus.PrepareRequested ||
                                status == C3VideoPlayerStatus.None ||
                                status == C3VideoPlayerStatus.ReadyToPlay);
            switch (status)
            {
                case C3VideoPlayerStatus.None:
                    break;
                case C3VideoPlayerStatus.PrepareRequested:
                    ShowVideoControls(false);
                    break;
                case C3VideoPlayerStatus.ReadyToPlay:
                    ShowVideoControls(true);
                    break;
                case C3VideoPlayerStatus.Playing:
                    if (_videoProgressTimer == null)
                    {
                        // The timer is created once, with a 1000 ms interval, and reused across
                        // later plays.
                        _videoProgressTimer = new C3Timer(() =>
                            UpdateVideoProgress(), 1000, false);
                    }

                    _videoProgressTimer.Start();
                    _listener?.OnPlayVideo(0);
                    ShowVideoControls(true);
                    break;
                case C3VideoPlayerStatus.Paused:
                    _listener?.OnPauseVideo(CurrentVideoPosition, CurrentVideoTotalDuration);
                    ShowVideoControls(true);
                    break;
                case C3VideoPlayerStatus.Finished:
                    _listener?.OnVideoFinished();
                    ShowVideoControls(true);
                    break;
            }

            // _status is assigned only after the switch, so the code above still sees the previous
            // status.
            _status = status;
        }

        private void UpdateVideoProgress(bool reset = false)
        {
            var position = 0;
            if (!reset)
            {
                try
                {
                    position = CurrentVideoPosition;
                }
                catch (Exception)
                {
                    position = 0;
                }

                // Progress is reported in whole seconds by integer division, for example 4500 ms
                // gives 4.
                _listener?.OnVideoProgress(position / 1000);
            }

            // The clamp keeps the bar within 0 to the duration. For example, 7000 with a 6000 ms
            // video shows 6000.
            position = Math.Max(position, 0);
            position = Math.Min(position, CurrentVideoTotalDuration);
            if (SdkVersionHelpers.RunningAboveApi24())
            {
                GetVideoProgressBar()?.SetProgress(position, true);
            }
            else
            {
                if (GetVideoProgressBar() != null)
                {
                    GetVideoProgressBar().Progress = position;
                }
            }
        }

        #endregion

        #region Control accessors

        private ProgressBar GetVideoProgressBar()
        {
            if (_videoProgressBar == null)
            {
                _videoProgressBar = FindViewById<ProgressBar>(Resource.Id.video_video_progress);
            }

            return _videoProgressBar;
        }

        private AppCompatImageView GetPlayButton()
        {
            var playButtonNeedsSetup = _playButton == null;
            if (_playButton == null)
            {
                _playButton = FindViewById<AppCompatImageView>(Resource.Id.video_play_image_view);
            }

            // The click handler is attached only on the first lookup. Unbinding first keeps it
            // from being subscribed twice.
            if (playButtonNeedsSetup)
            {
                _playButton.UnbindClick(PlayClick);
                _playButton.BindClick(PlayClick);
            }

            return _playButton;
        }

        private ElriFen GetPrepareProgressBar()
        {
            var progressNeedsSetup = _prepareProgressBar == null;
            if (_prepareProgressBar == null)
            {
                _prepareProgressBar = FindViewById<ElriFen>(Resource.Id.video_prepare_progress_bar);
            }

            if (progressNeedsSetup)
            {
                _prepareProgressBar?.SetIndeterminateTint(ResourceHelpers.GetColor(_context, Resource.Color.imperialBlue));
            }

            return _prepareProgressBar;
        }

        private VideoViewEx GetVideoView()
        {
            var videoNeedsSetup = _videoView == null;
            if (_videoView == null)
            {
                _videoView = FindViewById<VideoViewEx>(Resource.Id.video_view);
            }

            // The first lookup also registers this control for the video view's callbacks, so any
            // access to the view wires them up.
            if (videoNeedsSetup)
            {
                _videoView?.SetListener(this);
            }

            return _videoView;
        }

        private FrameLayout GetVideoContainer()
        {
            if (_videoViewContainer == null)
            {
                _videoViewContainer = FindViewById<FrameLayout>(Resource.Id.video_view_container);
            }

            return _videoViewContainer;
        }

        private void ShowVideoControls(bool show)
        {
            var container = GetVideoContainer();
            if(container != null)
            {
                container.SetVisible(show, true);
            }

            // From API 29 the layout's own play button and bars are toggled, with the prepare
            // spinner always the opposite of the controls. Below that, the platform
            // MediaController is attached or removed instead.
            if (SdkVersionHelpers.RunningAboveApi29())
            {
                GetPlayButton()?.SetVisible(show, false);
                GetVideoProgressBar()?.SetVisible(show, false);
                GetPrepareProgressBar()?.SetVisible(!show, false);
            }
            else
            {
                if (show)
                {
                    _videoView?.SetMediaController();
                }
                else
                {
                    _videoView?.UnsetMediaController();
                }
            }
        }

        #endregion
    }
}
