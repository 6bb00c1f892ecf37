/*
 * Runs a help-video screen in the password flow. On start it takes the video list passed under the
 * NewPassword navigation key, picks a video by app language and starts a one-second timer. Once
 * the timer has run long enough, CanContinue becomes true. Meanwhile, player progress reports keep
 * the furthest second reached. Going back logs a back event and the watch time, then tears the
 * timer down; the language toggle swaps to another video and logs the switch.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Login;
using BelteZo.Models;
using BelteZo.Models.MultiLanguage;
using System.Linq;
using Timer = System.Timers.Timer;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules
{
    public class NewPasswordHelpVideoViewModel : FullScreenVideoViewModelBase
    {
        /// <summary>
        /// Highest progress value reported by the player, not total time spent on the screen.
        /// </summary>
        int _secondsWatched;
        /// <summary>
        /// Screen time, counted in timer ticks, that must pass before continuing is allowed.
        /// </summary>
        int _mustWatchNumberOfSeconds = 30;
        /// <summary>
        /// Ticks counted since the timer started; only CleanupTimer resets it.
        /// </summary>
        int _screenDurationElapsed;
        ISecureStorage _secureStorage;
        Timer _videoTimer;
        IReadOnlyList<VideoDetails> _videos;

        public override string NavigationKey => NavigationKeys.NewPasswordHelpVideo;

        public NewPasswordHelpVideoViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, ILoginService loginService, ISecureStorage secureStorage) : base(taskManagerFactory, navigationService)
        {
            _secureStorage = secureStorage;
        }

        public override void OnVideoProgress(int duration)
        {
            if(duration > _secondsWatched)
            {
                _secondsWatched = duration;
            }
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            _videos = NavigationService.GetParameter<IReadOnlyList<VideoDetails>>(NavigationKeys.NewPassword);

            if (_videos != null)
            {
                // A stored culture of "ta" or "ml" selects the "en" video. Any other culture, or
                // no stored language, selects "hi".
                var language = await _secureStorage.GetAsync<Language>(SecureStorageKeys.AppLanguage).ConfigureAwait(false);
                // The language choice wins; the default video is used only when it finds none.
                if (language != null && (language.Culture.EqualsCI("ta") || language.Culture.EqualsCI("ml")))
                {
                    VideoDetails = _videos?.FirstOrDefault(x => x.LanguageCode == "en");
                }
                else
                    VideoDetails = _videos?.FirstOrDefault(x => x.LanguageCode == "hi");

                VideoDetails ??= _videos?.FirstOrDefault(x => x.IsDefault);

                RaisePropertyChanged("VideoDetails");

                // The timer starts only when a video list was passed; with no list, this screen
                // never sets CanContinue.
                StartTimer();
            }
        }

        protected override async Task ExecuteToggleVideoLanguageCommandAsync()
        {
            if(VideoDetails != null)
            {
                // Picks the first video whose language code differs from the current one (the
                // comparison is case-sensitive). With two videos this alternates; if every video
                // shares one language, nothing changes.
                var toggleDetails = _videos.AsQueryable().Where(p => p.LanguageCode.Equals(VideoDetails.LanguageCode) == false).FirstOrDefault();
                if (toggleDetails != null)
                {
                    VideoDetails = toggleDetails;
                    RaisePropertyChanged("VideoDetails");

                    var accountDetails = new Dictionary<string, string> { { "Switched Language", VideoDetails?.LanguageCode } };
                    EventTracker?.Log("Password_video_switchlanguage", accountDetails);
                }
            }

            await Task.CompletedTask;
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            EventTracker?.Log("Password_video_back", null);
            LogVideoWatchTimeEvent();
            // Unsubscribes and drops the timer so that no tick fires after leaving; a later
            // StartAsync builds a new timer.
            CleanupTimer();
            return base.ExecuteGoBackCommandAsync();
        }

        void StartTimer()
        {
            // The handler is attached only when the timer is created, so repeated starts never
            // subscribe it twice.
            StopTimer();

            if (_videoTimer is null)
            {
                _videoTimer = new Timer
                {
                    Interval = 1000 // one second
                };

                _videoTimer.Elapsed += OnTimerElapsed;
            }

            _videoTimer.Enabled = true;

        }

        void StopTimer()
        {
            if (_videoTimer != null)
            {
                _videoTimer.Enabled = false;
            }
        }

        /// <summary>
        /// System.Timers.Timer raises this on a thread-pool thread. With the limit of 30, ticks 1
        /// to 30 raise the count to 30 and tick 31 sets CanContinue, so continuing unlocks after
        /// about 31 seconds.
        /// </summary>
        void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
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

        void CleanupTimer()
        {
            StopTimer();
            _screenDurationElapsed = 0;
            if (_videoTimer != null)
            {
                _videoTimer.Elapsed -= OnTimerElapsed;
            }

            _videoTimer = null;
        }

        /// <summary>
        /// Logs the language of the video shown at exit and the furthest progress value, which may
        /// differ from the time spent on screen.
        /// </summary>
        void LogVideoWatchTimeEvent()
        {
            var accountDetails = new Dictionary<string, string>
            {
                {"Language", VideoDetails?.LanguageCode},
                {"Seconds Watched", _secondsWatched.ToString()},
            };

            EventTracker?.Log("Password_video_watch", accountDetails);
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Continue calls the base back navigation directly, so this class's back event,
            // watch-time event and timer cleanup do not run.
            return base.ExecuteGoBackCommandAsync();
        }
    }
}
