/*
 * Drives a full-screen video screen in the money-transfer flow and logs start, progress, error,
 * timeout and call-to-action events with the video name and URL. StartAsync sets a default "hi"
 * video from the login video URL and starts a one-second timer. Each tick adds to a screen-time
 * count, and if that count passes the global buffer limit before rendering has begun, OnTimeOut
 * fires and stops the timer. Toggling the language swaps the URL and restarts the timer, while
 * video completion, going back and the timeout disable it. The continue command logs the furthest
 * second reached and then navigates back.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;


namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferFreeTransferVideoViewModel : FullScreenVideoViewModelBase
    {
        /// <summary>
        /// Highest progress position reported so far; it only grows, and the continue event reports
        /// it.
        /// </summary>
        private int _secondsWatched;
        /// <summary>
        /// Ticks counted since the timer first started; nothing resets it, so ticks from before a
        /// language toggle still count toward the timeout.
        /// </summary>
        private int _screenDurationElapsed;
        private const string TIME_OUT_REASON = "InitialBuffer";
        /// <summary>
        /// Created lazily by StartTimer and reused by every later start and stop.
        /// </summary>
        private System.Timers.Timer _timer = null;

        public override string NavigationKey => "MoneyTransferFreeTransferVideo";

        public IAsyncCommand VideoCompleteAsyncCommand { get; }

        public MoneyTransferFreeTransferVideoViewModel(ITaskManagerFactory taskManagerFactory,
                                                INavigationService navigationService)
                                                : base(taskManagerFactory, navigationService)
        {
            VideoCompleteAsyncCommand = Command.Async(ExecuteVideoCompleteCommandAsync);
        }

        public override void OnVideoProgress(int duration)
        {
            // Only a new maximum is logged: reports of 3, 5, 5 and then 4 seconds produce events
            // for 3 and 5 only.
            if (duration > _secondsWatched)
            {
                _secondsWatched = duration;

                var properties = new Dictionary<string, string>
                {
                    { "VideoName", NavigationKey },
                    { "Duration (sec)", duration.ToString()},
                    { "video_url", VideoDetails?.Url ?? NavigationServiceParameters.LoginVideoUrl }
                };

                EventTracker.Log("v3_mt_video_watch", properties);
            }
        }

        public override void OnPlayVideo(int length = 0)
        {
            var properties = new Dictionary<string, string>
            {
                { "VideoName", NavigationKey },
                { "video_url", VideoDetails?.Url ?? NavigationServiceParameters.LoginVideoUrl }
            };

            EventTracker.Log("v3_mt_video_start", properties);

            base.OnPlayVideo(length);
        }

        public override void OnError()
        {
            base.OnError();

            var properties = new Dictionary<string, string>
            {
                {"VideoName", this.NavigationKey },
                {"video_url", VideoDetails?.Url ?? NavigationServiceParameters.LoginVideoUrl }
            };

            EventTracker.Log("v3_mt_video_error", properties);
        }

        public override void OnTimeOut(string reason = null)
        {
            base.OnTimeOut(reason);

            var properties = new Dictionary<string, string>
            {
                {"VideoName", this.NavigationKey },
                {"TimeoutReason", reason },
                {"video_url", VideoDetails?.Url ?? NavigationServiceParameters.LoginVideoUrl }
            };

            EventTracker.Log("v3_mt_video_timeout", properties);

            // Disabling the timer here means a timeout fires at most once per timer start.
            StopTimer();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var properties = new Dictionary<string, string>()
            {
                {"ScreenName", NavigationKey},
                {"Screen Title", this.Title},
            };

            EventTracker?.Log("v3_mt_screen_load", properties);

            // "hi" is the starting language that the toggle command flips away from; the change is
            // raised explicitly so bound views pick up the new details.
            VideoDetails = new VideoDetails { IsDefault = true, Url = NavigationServiceParameters.LoginVideoUrl, LanguageCode = "hi" };
            RaisePropertyChanged(nameof(VideoDetails));

            StartTimer();
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            await base.ExecuteGoBackCommandAsync();

            StopTimer();
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var properties = new Dictionary<string, string>
            {
                { "VideoName", NavigationKey },
                { "Duration (sec)", _secondsWatched.ToString()},
                { "video_url", VideoDetails?.Url ?? NavigationServiceParameters.LoginVideoUrl }
            };

            EventTracker.Log("v3_mt_video_cta", properties);

            // Goes straight to the base go-back rather than this class's override, so StopTimer is
            // not called on this path.
            await base.ExecuteGoBackCommandAsync();
        }

        protected override Task ExecuteToggleVideoLanguageCommandAsync()
        {
            if (VideoDetails == null)
            {
                return Task.CompletedTask;
            }

            // Only "hi" switches to English; any other code, including "en", switches back to the
            // "hi" login URL.
            if (VideoDetails.LanguageCode == "hi")
            {
                VideoDetails.LanguageCode = "en";
                VideoDetails.Url = MoneyTransferHelpers.GetVideoUrlBasedOnLanguageForExperiment(NavigationServiceParameters.LoginVideoUrl, "en");
            }
            else
            {
                VideoDetails.LanguageCode = "hi";
                VideoDetails.Url = NavigationServiceParameters.LoginVideoUrl;
            }

            // Restarting gives the new URL its own buffering window, but the elapsed count carries
            // over from before the toggle.
            StartTimer();

            RaisePropertyChanged(nameof(VideoDetails));
            return Task.CompletedTask;
        }

        private async Task ExecuteVideoCompleteCommandAsync()
        {
            // Routes the token-taking overload through TaskManager so it runs with a cancellation
            // token.
            await TaskManager.ExecuteWithCancellationToken(ExecuteVideoCompleteCommandAsync);
        }

        private Task ExecuteVideoCompleteCommandAsync(CancellationToken token)
        {
            StopTimer();

            return Task.CompletedTask;
        }

        private void StartTimer()
        {
            // Disabling first and creating the timer only when it is null means repeated starts
            // never attach a second Elapsed handler.
            StopTimer();

            if (_timer == null)
            {
                _timer = new System.Timers.Timer { Interval = 1000 };
                _timer.Elapsed += OnTimerElapsed;
            }

            _timer.Enabled = true;
        }

        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Enabled = false;
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread when no synchronizing object
        /// is set, so OnTimeOut and its logging run off the UI thread.
        /// </summary>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            _screenDurationElapsed += 1;

            // With a limit of 10, the eleventh tick triggers the timeout if rendering hasn't
            // started; once rendering has started, ticks keep counting with no effect until the
            // timer is stopped.
            if (_screenDurationElapsed > Globals.MAX_VIDEO_BUFFER_TIME_IN_SEC && !IsVideoRenderingStarted)
            {
                OnTimeOut(TIME_OUT_REASON);
            }
        }
    }
}
