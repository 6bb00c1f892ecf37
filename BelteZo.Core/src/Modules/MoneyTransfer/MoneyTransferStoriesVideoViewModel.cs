/*
 * Plays a money transfer story video full screen. It reports start, progress, error, timeout and
 * CTA events, naming the video from the shared story config. StartAsync copies the config's player
 * modes and URL into the view model and starts a one-second timer. On each tick the timer counts
 * screen seconds, shows the CTA once the watch threshold is reached, and raises a timeout if
 * rendering has not begun within the buffer limit. OnPlayVideo can replace that threshold using
 * the real video length. Completion, continue and timeout all lead to NavigateBasedOnIdentifier,
 * which picks the next screen from the config's NextIdentifier.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.Stories;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Threading.Tasks;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferStoriesVideoViewModel : FullScreenVideoViewModelBase
    {
        #region Private fields

        /// <summary>
        /// Reason passed to OnTimeOut when the timer sees no rendering within the buffer limit.
        /// </summary>
        private const string TIME_OUT_REASON = "InitialBuffer";
        /// <summary>
        /// Highest progress value reported so far; it is also sent with the CTA event.
        /// </summary>
        private int _secondsWatched;
        /// <summary>
        /// Timer ticks counted so far, one per second, frozen once the CTA is shown.
        /// </summary>
        private int _screenDurationElapsed;
        /// <summary>
        /// Seconds of screen time before the CTA appears; the default of 1000 holds unless
        /// OnPlayVideo replaces it.
        /// </summary>
        private int _mustWatchNumberOfSeconds = 1000;
        private System.Timers.Timer _timer;

        #endregion

        #region Public fields

        public override string NavigationKey => NavigationKeys.MoneyTransfer.MoneyTransferStoriesVideo;

        public IAsyncCommand VideoCompleteAsyncCommand { get; }

        public VideoPlayerModes[] VideoPlayerModes { get; set; }

        public int VideoLength { get; set; }

        public bool ShowCTA { get; set; }

        #endregion

        #region Constructors

        public MoneyTransferStoriesVideoViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            VideoCompleteAsyncCommand = Command.Async(ExecuteVideoCompleteCommandAsync);
        }

        #endregion

        #region Override Functions

        public override void OnVideoProgress(int duration)
        {
            // Only a move past the best value is logged, so a repeated or rewound position sends
            // no event.
            if (duration > _secondsWatched)
            {
                _secondsWatched = duration;
                // When the screen was opened from a help click, the config's Identifier names the
                // video, otherwise NextIdentifier does; every event in this class makes the same
                // choice.
                var analyticsParameters = new Dictionary<string, string>
                {
                    {EventKey.VideoName, NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick ?
                            NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.Identifier : NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.NextIdentifier},    
                    {"Duration (sec)", duration.ToString()}
                };
                EventTracker.Log("v3_mt_video_watch", analyticsParameters);
            }
        }

        public override void OnPlayVideo(int length = 0)
        {
            var analyticsParameters = new Dictionary<string, string>
            {
                {EventKey.VideoName, NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick ?
                        NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.Identifier : NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.NextIdentifier}
            };
            EventTracker.Log("v3_mt_video_start", analyticsParameters);

            // Example: a 32500 ms video gives 32500 / 1000 - 5 = 27 seconds with integer division.
            // A video shorter than 5000 ms gives zero or less, so the next tick shows the CTA.
            // Without ShowCTA mode, or with length 0, the current threshold stays.
            if (VideoPlayerModes?.Contains(BelteZo.Models.Stories.VideoPlayerModes.ShowCTA) == true && length != 0)
            {
                _mustWatchNumberOfSeconds = length / 1000 - 5;
            }
            base.OnPlayVideo(length);
        }

        public override void OnError()
        {
            base.OnError();

            var analyticsParameters = new Dictionary<string, string>
            {
                {EventKey.VideoName, NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick ?
                        NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.Identifier : NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.NextIdentifier}
            };
            EventTracker.Log("v3_mt_video_error", analyticsParameters);
        }

        public override void OnTimeOut(string reason = null)
        {
            base.OnTimeOut(reason);

            var analyticsParameters = new Dictionary<string, string>
            {
                {EventKey.VideoName, NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick ?
                        NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.Identifier : NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.NextIdentifier},
                {EventKey.Video.TimeoutReason, reason},
            };
            EventTracker.Log("v3_mt_video_timeout", analyticsParameters);

            // Navigation runs in the background through TaskManager, so the timer tick that calls
            // this does not wait for it; stopping the timer ends further ticks and repeated
            // timeouts.
            TaskUtilities.FireAndForgetSafeAsync(base.TaskManager.ExecuteWithCancellationToken(NavigateBasedOnIdentifier), ErrorHandler);
            StopTimer();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            var analyticsParameters = new Dictionary<string, string>{
                    {EventKey.ScreenName, NavigationKey},
                    {"Screen Title", NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick ?
                            NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.Identifier : NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.NextIdentifier }
            };
            EventTracker?.Log("v3_mt_screen_load", analyticsParameters);

            // VideoPlayerModes can stay null here. OnPlayVideo then keeps the default watch
            // threshold.
            VideoPlayerModes = NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.VideoPlayerModes;
            RaisePropertyChanged(nameof(VideoPlayerModes));

            VideoDetails = new VideoDetails()
            {
                IsDefault = NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.IsAutoPlay ?? false,
                Url = NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.Url
            };
            RaisePropertyChanged(nameof(VideoDetails));

            // StartTimer does not reset _screenDurationElapsed, so a second start continues the
            // earlier count.
            StartTimer();
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            await base.ExecuteGoBackCommandAsync();
            // Cleared on leaving, so the Identifier-based naming applies only while the flag is
            // set again.
            NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick = false;
            StopTimer();
        }

        protected override async Task ExecuteContinueCommandAsync(
            CancellationToken cancellationToken)
        {
            var analyticsParameters = new Dictionary<string, string>
            {
                {EventKey.GroupName, NavigationServiceParameters.MoneyTransfer.MTStoriesExperimentGroup},
                {EventKey.VideoName, NavigationServiceParameters.MoneyTransfer.IsStoryVideoShownFromHelpClick ?
                        NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.Identifier : NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.NextIdentifier},
                {"Duration (sec)", _secondsWatched.ToString() }
            };
            EventTracker.Log("v3_mt_video_cta", analyticsParameters);

            // Continue leads to the same navigation as video completion and timeout.
            await NavigateBasedOnIdentifier(cancellationToken);
        }

        #endregion

        #region Timer

        private void StartTimer()
        {
            // Stopping first and creating the timer only once means the Elapsed handler is
            // attached a single time and the same timer is reused.
            StopTimer();
            if (_timer == null)
            {
                _timer = new System.Timers.Timer
                {
                    Interval = 1000,
                };
                _timer.Elapsed += OnTimerElapsed;
            }
            // No SynchronizingObject is set, so Elapsed is raised on a thread-pool thread and
            // OnTimerElapsed runs off the UI thread.
            _timer.Enabled = true;
        }

        private void StopTimer()
        {
            if (_timer != null)
            {
                _timer.Enabled = false;
            }
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // With a threshold of 25, ticks 1 to 25 raise the count to 25 and tick 26 shows the
            // CTA, about 26 seconds after the start.
            if (_screenDurationElapsed >= _mustWatchNumberOfSeconds)
            {
                ShowCTA = true;
                RaisePropertyChanged(nameof(ShowCTA));
                StopTimer();
            }
            else
            {
                _screenDurationElapsed++;
            }

            // Checked on every tick, including the one that shows the CTA; since the count stops
            // rising after that, a timeout fires only if the count passes
            // MAX_VIDEO_BUFFER_TIME_IN_SEC first while rendering has not started.
            if (_screenDurationElapsed > Globals.MAX_VIDEO_BUFFER_TIME_IN_SEC && !IsVideoRenderingStarted)
            {
                OnTimeOut(TIME_OUT_REASON);
            }
        }

        #endregion

        #region Navigation

        private Task ExecuteVideoCompleteCommandAsync()
        {
            // Runs the token overload through the task manager, which supplies the cancellation
            // token.
            return TaskManager.ExecuteWithCancellationToken(ExecuteVideoCompleteCommandAsync);
        }

        private async Task ExecuteVideoCompleteCommandAsync(CancellationToken token)
        {
            await NavigateBasedOnIdentifier(token);
            // The timer is stopped only after navigation has finished.
            StopTimer();
        }

        private async Task NavigateBasedOnIdentifier(CancellationToken cancellationToken)
        {
            // Always reads NextIdentifier, even when the events named the video by Identifier
            // after a help click.
            var nextIdentifier = NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig?.NextIdentifier;
            if (string.IsNullOrWhiteSpace(nextIdentifier))
            {
                // An empty or whitespace identifier only dismisses the BeneficiaryDetails modal;
                // unknown identifiers at the end do the same.
                await NavigationService.DismissModalAsync("BeneficiaryDetails");
                return;
            }

            // Either of these two identifiers opens the select-method screen.
            if (StringsHelpers.EqualsCI(nextIdentifier, "AddBeneficiary_SelectMethod") ||
                StringsHelpers.EqualsCI(nextIdentifier, "AddBeneficiary_SelectMethod_1"))
            {
                await NavigateToAsync(NavigationKeys.MoneyTransferSelectMethod, NavigationLink.Modal);
            }
            else if (StringsHelpers.EqualsCI(nextIdentifier, "AddBeneficiary_Main"))
            {
                // Destination is set to International before MoneyTransferMain is opened.
                NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.International;
                await NavigateToAsync(NavigationKeys.MoneyTransferMain, NavigationLink.Modal);
            }
            else if (StringsHelpers.EqualsCI(nextIdentifier, "MoneyTransfer_SendMoney"))
            {
                // Most branches first dismiss a modal under the same key they then open.
                await NavigationService.DismissModalAsync(NavigationKeys.MoneyTransferRateSendMoney);
                await NavigateToAsync(NavigationKeys.MoneyTransferRateSendMoney, NavigationLink.Modal);
            }
            else if (StringsHelpers.EqualsCI(nextIdentifier, "MoneyTransfer_Summary"))
            {
                await NavigationService.DismissModalAsync(NavigationKeys.MoneyTransferSummary);
                // Summary is the only branch that goes through a helper and passes the
                // cancellation token on.
                await MoneyTransferHelpers.NavigateToMoneyTransferSummaryScreenAsync(cancellationToken);
            }
            else if (StringsHelpers.EqualsCI(nextIdentifier, "AddBeneficiary_Review"))
            {
                await NavigationService.DismissModalAsync(NavigationKeys.MoneyTransferBeneficiaryReview);
                await NavigateToAsync(NavigationKeys.MoneyTransferBeneficiaryReview, NavigationLink.Modal);
            }
            else if (StringsHelpers.EqualsCI(nextIdentifier, "AddBeneficiary_PersonalDetail"))
            {
                await NavigationService.DismissModalAsync("BeneficiaryDetails");
                await NavigateToAsync("BeneficiaryDetails", NavigationLink.Modal);
            }
            else if (StringsHelpers.EqualsCI(nextIdentifier, "AddBeneficiary_SearchBank"))
            {
                await NavigationService.DismissModalAsync(NavigationKeys.MoneyTransfer.MoneyTransferSearchBank);
                // The bank search screens open with a Simple link rather than as a modal.
                await NavigateToAsync(NavigationKeys.MoneyTransfer.MoneyTransferSearchBank, NavigationLink.Simple);
            }
            else if (StringsHelpers.EqualsCI(nextIdentifier, "AddBeneficiary_SearchBankBranch"))
            {
                await NavigationService.DismissModalAsync(NavigationKeys.MoneyTransfer.MoneyTransferSearchBankBranch);
                await NavigateToAsync(NavigationKeys.MoneyTransfer.MoneyTransferSearchBankBranch, NavigationLink.Simple);
            }
            else
            {
                await NavigationService.DismissModalAsync("BeneficiaryDetails");
            }
        }

        #endregion
    }
}
