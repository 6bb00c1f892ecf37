/*
 * Plays the salary advance video and keeps Continue disabled until a minimum viewing time has
 * passed. StartAsync reads the eligibility result passed through navigation and picks one of two
 * video URL templates based on ethical-lending eligibility. It then fills in the video language
 * and loads the must-watch seconds from remote configuration. Each progress report at zero
 * restarts a one-second timer, and Continue is enabled once the tick count reaches the must-watch
 * value. Back and Continue both log watch time and dispose of the timer.
 */
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.SalaryAdvance;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceVideoViewModel : FullScreenVideoViewModelBase
    {
        /// <summary>
        /// Used as the default until remote configuration replaces it, and kept when StartAsync
        /// returns early.
        /// </summary>
        private int _mustWatchNumberOfSeconds = 30;
        private int _secondsWatched = 0;
        /// <summary>
        /// Counts timer ticks toward the must-watch value. StartTimer does not reset it, so a
        /// replay carries on the count, and only CleanupTimer sets it back to zero.
        /// </summary>
        private int _screenDurationElapsed = 0;
        private System.Timers.Timer _timer;
        private SalaryAdvanceVideoType _videoType;
        private SalaryAdvanceEligibilityResponse _eligibility;

        private readonly ISecureStorage _secureStorage;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        public override string NavigationKey => "SalaryAdvanceVideo";

        public SalaryAdvanceVideoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            ISecureStorage secureStorage,
            IRemoteConfigurationService remoteConfigurationService
            )
            : base(taskManagerFactory, navigationService)
        {
            _secureStorage = secureStorage;
            _remoteConfigurationService = remoteConfigurationService;
        }

        public override void OnVideoProgress(int duration)
        {
            // A progress report of zero, whether at first play or on a replay, disables Continue
            // and restarts the gating timer.
            if (duration == 0)
            {
                CanContinue = false;
                StartTimer();
            }

            // Keeping the maximum means that seeking backwards does not lower the watch time that
            // is logged.
            if (duration > _secondsWatched)
            {
                _secondsWatched = duration;
            }
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            CanContinue = false;
            _eligibility = NavigationService.GetParameter<SalaryAdvanceEligibilityResponse>("EligibilityCheckResult");
            // Without an eligibility result, no video details are set and the must-watch value
            // keeps its default.
            if (_eligibility == null)
            {
                return;
            }

            string currentLanguage = !string.IsNullOrWhiteSpace(LocalizationHelpers.CurrentVideoCulture) ? LocalizationHelpers.CurrentVideoCulture : "en";

            var url = _eligibility.IsEligibleForEthicalLending ? "https://cdn.example/salary-advance-videos/AAS_EthicalLending_{0}.mp4" : "https://cdn.example/salary-advance-videos/AAS_Educational_{0}.mp4";
            // For example, a video culture of fr fills the placeholder so the file name ends in
            // _fr.mp4. A blank culture falls back to en.
            url = string.Format(url, currentLanguage);

            if (!string.IsNullOrWhiteSpace(url))
            {
                VideoDetails = new VideoDetails { Url = url, LanguageCode = currentLanguage, IsDefault = true };
                RaisePropertyChanged(nameof(VideoDetails));
            }

            // The video type follows first-time use, independently of the URL chosen above, and is
            // used only in event parameters.
            _videoType = _eligibility.IsFirstTimeUser ? SalaryAdvanceVideoType.IntroductionVideo : SalaryAdvanceVideoType.EthicalLendingVideo;
            var SADurationConfigKey = FirebaseRemoteConfiguration.GetKey("sa_video_must_watch_seconds", true);
            var SAVideoDuration = await _remoteConfigurationService?.GetStringAsync(SADurationConfigKey);
            // A null configuration string converts to 0, which lets Continue unlock on the first
            // tick. Text that is not a whole number within Int16 range throws out of StartAsync.
            _mustWatchNumberOfSeconds = System.Convert.ToInt16(SAVideoDuration);
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            var eventParams = new Dictionary<string, string>
            {
                { "Video Type", _videoType.ToString() }
            };
            EventTracker?.Log("SA_video_back", eventParams);
            LogVideoWatchTimeEvent();
            CleanupTimer();
            await NavigateToAsync("Dashboard", NavigationLink.Simple);
        }

        protected override async Task ExecuteToggleVideoLanguageCommandAsync()
        {
            // Passes the eligibility result on under the same key that StartAsync reads.
            NavigationService.AddParameter("EligibilityCheckResult", _eligibility);

            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");

            await NavigateToAsync("SelectLanguage", NavigationLink.Simple);
            EventTracker?.Log("SA_video_switchlanguage", null);
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("SA_video_getmoney", null);
            LogVideoWatchTimeEvent();
            CleanupTimer();
            // First-time users go to the confirmation screen. Everyone else, including the case
            // with no eligibility result, goes straight to the amount screen.
            var nextPageName = _eligibility != null && _eligibility.IsFirstTimeUser ? "SalaryAdvanceVideoConfirmation" : "SalaryAdvanceAmount";
            await NavigateToAsync(nextPageName, NavigationLink.Simple);
        }

        private void StartTimer()
        {
            // The timer and its Elapsed handler are created once and reused until CleanupTimer
            // clears them, so the handler is never attached twice.
            StopTimer();
            if (_timer == null)
            {
                _timer = new System.Timers.Timer
                {
                    Interval = 1000.0
                };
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

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Raised on a thread-pool thread once per second. With a must-watch value of 30, the
            // count climbs from 0 to 30 over 30 ticks, and the 31st tick enables Continue and
            // stops the timer.
            if (_screenDurationElapsed >= _mustWatchNumberOfSeconds)
            {
                CanContinue = true;
                StopTimer();

            }
            else
            {
                _screenDurationElapsed++;
            }
        }

        private void CleanupTimer()
        {
            StopTimer();
            _screenDurationElapsed = 0;
            if (_timer != null)
            {
                // Unsubscribing and clearing the reference means the next StartTimer builds a
                // fresh timer, with the count back at zero.
                _timer.Elapsed -= OnTimerElapsed;
            }
            _timer = null;
        }

        private void LogVideoWatchTimeEvent()
        {
            var eventParams = new Dictionary<string, string>
            {
                { "Language", VideoDetails?.LanguageCode },
                { "Seconds Watched", _secondsWatched.ToString() },
                { "Video Type", _videoType.ToString() }
            };
            EventTracker?.Log("SA_video_watch", eventParams);
        }
    }
}
