/*
 * Plays the gold incentive video full screen and logs analytics events for screen load, start,
 * progress, errors, timeouts and the continue button, each tagged with the video URL. A one-second
 * System.Timers.Timer watches for buffering. StartAsync and OnPlayVideo start it, and so does a
 * language toggle. If rendering has not begun once the tick count passes
 * Globals.MAX_VIDEO_BUFFER_TIME_IN_SEC, OnTimeOut sends the user to the money transfer main
 * screen. Continue, back, video completion and timeout all stop the timer before leaving, so a
 * late tick cannot navigate away from another page. Completion only sets a flag in secure storage.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Utilities;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using Timer = System.Timers.Timer;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferGoldIncentiveVideoViewModel : FullScreenVideoViewModelBase
    {
        private readonly ISecureStorage _secureStorage;

        /// <summary>
        /// Highest playback position reported so far, in seconds. It only ever grows, and the
        /// continue event reports it as the watched duration.
        /// </summary>
        private int _secondsWatched;
        /// <summary>
        /// Counts timer ticks, about one per second. StartTimer never resets it, so ticks add up
        /// across every restart from replays and language toggles.
        /// </summary>
        private int _screenDurationElapsed;
        private const string TIME_OUT_REASON = "InitialBuffer";
        /// <summary>
        /// Created on the first StartTimer and reused after that, so OnTimerElapsed is subscribed
        /// only once.
        /// </summary>
        private Timer _timer;
        public override string NavigationKey => "MoneyTransferGoldIncentiveVideo";

        public IAsyncCommand VideoCompleteAsyncCommand { get; }

        public MoneyTransferGoldIncentiveVideoViewModel(ITaskManagerFactory taskManagerFactory,
                                             INavigationService navigationService,
                                             ISecureStorage secureStorage) : base(taskManagerFactory, navigationService)
        {
            _secureStorage = secureStorage;
            VideoCompleteAsyncCommand = Command.Async(ExecuteVideoCompleteCommandAsync);
        }

        public override void OnVideoProgress(int duration)
        {
            // Only a new maximum is logged. Reports of 3, 3, 5 and 4 seconds log two events, for 3
            // and for 5, so repeated or backward-seek reports add no noise.
            if (duration > _secondsWatched)
            {
                _secondsWatched = duration;
                // VideoDetails stays null until StartAsync assigns it, so the URL falls back to
                // the navigation parameter. Every event here uses the same fallback.
                var dict = new Dictionary<string, string>
                {
                    { "VideoName", NavigationKey },
                    { "Duration (sec)", duration.ToString() },
                    { "video_url", VideoDetails?.Url ?? NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl }
                };
                EventTracker.Log("v3_mt_video_watch", dict);
            }            
        }

        public override void OnPlayVideo(int length = 0)
        {
            var dict = new Dictionary<string, string>
            {
                { "VideoName", NavigationKey },
                { "video_url", VideoDetails?.Url ?? NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl }
            };
            EventTracker.Log("v3_mt_video_start", dict);
            // Playback start restarts the buffering watch: StartTimer disables and then re-enables
            // the timer, which begins a fresh one-second interval.
            StartTimer();
            base.OnPlayVideo(length);
        }

        public override void OnError()
        {
            base.OnError();
            var dict = new Dictionary<string, string>
            {
                { "VideoName", NavigationKey },
                { "video_url", VideoDetails?.Url ?? NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl }
            };
            EventTracker.Log("v3_mt_video_error", dict);
            // The returned task is not awaited, so the error event is logged before navigation
            // finishes. Going back stops the timer.
            GoBackAsyncCommand.ExecuteAsync();
        }

        public override void OnTimeOut(string reason = null)
        {
            // This can run on a timer thread-pool thread through OnTimerElapsed. The timer is
            // stopped first so later ticks do not call it again.
            base.OnTimeOut(reason);
            StopTimer();
            var dict = new Dictionary<string, string>
            {
                { "VideoName", NavigationKey },
                { "TimeoutReason", reason },
                { "video_url", VideoDetails?.Url ?? NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl }
            };
            EventTracker.Log("v3_mt_video_timeout", dict);
            // The tab is chosen before navigating so the main screen opens on the beneficiaries
            // list.
            NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
            // This method returns void, so the navigation task cannot be awaited. Its exceptions
            // go to ErrorHandler instead.
            NavigateToAsync("MoneyTransferMain", NavigationLink.Dismiss).FireAndForgetSafeAsync(ErrorHandler);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var dict = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title }
            };
            EventTracker?.Log("v3_mt_screen_load", dict);

            // Every visit starts on the Hindi video at the base URL. The property change is raised
            // explicitly so the view picks up the new instance.
            this.VideoDetails = new VideoDetails
            {
                IsDefault = true,
                Url = NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl,
                LanguageCode = "hi"
            };
            RaisePropertyChanged(nameof(VideoDetails));
            // The timer runs from screen load, so a video that never begins rendering times out
            // even if play is never reported.
            StartTimer();
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var dict = new Dictionary<string, string>
            {
                { "VideoName", NavigationKey },
                { "Duration (sec)", _secondsWatched.ToString() },
                { "video_url", VideoDetails?.Url ?? NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl }
            };
            EventTracker.Log("v3_mt_video_cta", dict);
            // The timer is stopped before navigating so a tick cannot trigger OnTimeOut after the
            // screen has been left.
            StopTimer();
            NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
            await NavigateToAsync("MoneyTransferMain", NavigationLink.Dismiss);
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Leaving by back stops the timer too, so its timeout cannot navigate from a page
            // already left.
            StopTimer();
            return base.ExecuteGoBackCommandAsync();
        }

        protected override Task ExecuteToggleVideoLanguageCommandAsync()
        {
            if (this.VideoDetails == null)
                return Task.CompletedTask;
            
            // Any code other than "hi", including "en", switches back to Hindi. "hi" becomes "en"
            // with a URL derived from the base URL by the helper, and "en" becomes "hi" with the
            // base URL itself.
            if (this.VideoDetails.LanguageCode == "hi")
            {
                this.VideoDetails.LanguageCode = "en";                
                this.VideoDetails.Url = MoneyTransferHelpers.GetVideoUrlBasedOnLanguageForExperiment( NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl,
                                                                                                     this.VideoDetails.LanguageCode);
            }
            else
            {
                this.VideoDetails.LanguageCode = "hi";
                this.VideoDetails.Url = NavigationServiceParameters.MoneyTransfer.GoldIncentiveAcquisitionVideoUrl;
            }
            // A new URL means a new buffering phase, so the timeout watch is restarted for it.
            StartTimer();
            RaisePropertyChanged(nameof(VideoDetails));
            return Task.CompletedTask;
        }

        void StartTimer()
        {
            // Stopping first means enabling again restarts the interval instead of continuing a
            // partly elapsed one.
            StopTimer();
            if (_timer == null)
            {
                _timer = new Timer
                {
                    Interval = 1000
                };
                // The handler is attached only when the timer is created, which keeps a single
                // subscription however often StartTimer runs.
                _timer.Elapsed += OnTimerElapsed;
            }
            _timer.Enabled = true;
        }

        void StopTimer()
        {
            if (_timer != null)
                _timer.Enabled = false;

        }
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The comparison is strict, so with a limit of 10 the eleventh tick without rendering
            // is the one that times out.
            _screenDurationElapsed += 1;
            if (_screenDurationElapsed > Globals.MAX_VIDEO_BUFFER_TIME_IN_SEC
                && !IsVideoRenderingStarted)
            {
                OnTimeOut(TIME_OUT_REASON);
            }
        }

        private Task ExecuteVideoCompleteCommandAsync()
        {
            // Runs through the TaskManager, which supplies the cancellation token for the overload
            // below.
            return TaskManager.ExecuteWithCancellationToken(ExecuteVideoCompleteCommandAsync);
        }

        private async Task ExecuteVideoCompleteCommandAsync(CancellationToken token)
        {
            //Mark Video as Complete
            await _secureStorage.SetAsync("IsMTGoldIncentiveVideoWatched", true)
                                                    .ConfigureAwait(false);
            StopTimer();
        }
    }
}
