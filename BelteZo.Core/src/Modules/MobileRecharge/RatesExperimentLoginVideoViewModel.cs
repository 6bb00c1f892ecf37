using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Core.Modules.MobileRecharge
{
    public class RatesExperimentLoginVideoViewModel : FullScreenVideoViewModelBase, IVideoEventTrackingManager
    {
        private int _secondsWatched;
        private System.Timers.Timer _loadVideoTimer;
        private int _waitPeriodForVideo = 10; //10 second
        private int _timeElapsed;
        private IUsersService _usersService;
        private UserProfile _userProfile;

        /// <summary>
        /// Gets the async command to explore the recharge packages
        /// </summary>
        public IAsyncCommand ExplorePackagesAsyncCommand { get; private set; }

        /// <summary>
        /// Gets the async command to go to the dashboard
        /// </summary>
        public IAsyncCommand SkipButtonAsyncCommand { get; private set; }

        /// <summary>
        /// Gets the rates video details for the page
        /// </summary>
        public VideoDetails RatesVideoDetails { get; protected set; }

        /// <summary>
        ///  Gets the unique navigation key associated with this model type.
        /// </summary>
        public override string NavigationKey => "MobileRechargeRatesExperimentVideo";

        /// <summary>
        /// Initialize a new instance of Rates Experiment Login Video View Model
        /// </summary>
        public RatesExperimentLoginVideoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            // Set commands
            ExplorePackagesAsyncCommand = Command.Async(ExecuteExplorePackagesCommandAsync);
            SkipButtonAsyncCommand = Command.Async(ExecuteSkipButtonCommandAsync);
        }

        public override void OnPlayVideo(int length = 0)
        {
            base.OnPlayVideo(length);
            // The start event is logged only once StartAsync has loaded the profile; missing
            // profile fields are sent as empty strings.
            if (_userProfile != null)
            {
                var eventData = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "nationality",  _userProfile.Nationality ?? ""},
                    { "corporate_id", _userProfile.CorporateId ?? ""},
                    { "language", _userProfile.DraraRixLanguage ?? ""}
                };
                EventTracker?.Log("Ratexp_video_started", eventData);
            }
        }

        public override void OnVideoProgress(int duration)
        {
            // Progress only counts when it passes the furthest point logged so far, so seeking
            // back or repeated reports of the same second log no duplicate events.
            if (duration > _secondsWatched)
            {
                _secondsWatched = duration;
                var eventData = new System.Collections.Generic.Dictionary<string, string>
                {
                    { "Duration (sec)", duration.ToString() }
                };
                EventTracker.Log("Ratexp_screen_active_time", eventData);
            }
        }

        /// <summary>
        ///  Clean up.
        /// </summary>
        public override void Cleanup()
        {
            RatesVideoDetails = null;
            StopTimer();
            base.Cleanup();
        }

        /// <summary>
        ///  Handles clicks from the GoBack button
        /// </summary>
        /// <returns>An awaitable task</returns>
        protected override Task ExecuteGoBackCommandAsync()
        {
            // Back cleans up and then navigates back as the base command does.
            Cleanup();
            return base.ExecuteGoBackCommandAsync();
        }

        /// <summary>
        /// Method called when the ViewModel is being initialized
        /// </summary>
        /// <param name="cancellationToken">Cancellation token</param>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // The profile comes from the cache; the next lines read LoginVideoUrl from it without
            // a null check, so start-up needs a cached profile.
            _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken).ConfigureAwait(false);
            VideoDetails = new VideoDetails
            {
                Url = _userProfile.LoginVideoUrl
            };
            // Continue stays off until the timer has counted the wait period, which is always from
            // the start of this page, not from when playback begins.
            CanContinue = false;
            StartTimer();
        }

        /// <summary>
        /// Handles clicks from the ExplorePackagesAsyncCommand
        /// </summary>
        private async Task ExecuteExplorePackagesCommandAsync()
        {
            // Cleanup runs before navigating so the timer stops and cannot change CanContinue on a
            // page that is being left.
            Cleanup();

            EventTracker.Log("Ratexp_do_recharge_video");

            await NavigateToAsync("MobileRechargeMain", NavigationLink.Root);
        }

        /// <summary>
        /// Handles clicks from the SkipButtonAsyncCommand
        /// </summary>
        private async Task ExecuteSkipButtonCommandAsync()
        {
            Cleanup();

            EventTracker.Log("Ratexp_go_to_dashboard_video");

            await NavigateToAsync("Dashboard", NavigationLink.Root);
        }

        private void StartTimer()
        {
            // The timer and its Elapsed handler are created once, so a repeated start re-enables
            // the same timer instead of attaching the handler twice.
            if (_loadVideoTimer == null)
            {
                // With one tick per second and a wait of 10, continue becomes possible on the
                // eleventh tick, about 11 seconds after start.
                _loadVideoTimer = new System.Timers.Timer
                {
                    Interval = 1000
                };
                _loadVideoTimer.Elapsed += OnTimerElapsed;
            }
            _loadVideoTimer.Enabled = true;
        }

        /// <summary>
        /// A failed load still moves the user on, logging the error and then going to the packages
        /// screen as if they had chosen it.
        /// </summary>
        public override async void OnError()
        {
            base.OnError();
            EventTracker.Log("Ratexp_video_load_error");
            await ExecuteExplorePackagesCommandAsync();
        }

        private async void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Each tick either counts one more second or, once ten have been counted, keeps
            // enabling continue; the timer is left running, so after the tenth tick CanContinue is
            // set again on every tick until StopTimer runs.
            if (_timeElapsed == _waitPeriodForVideo)
            {
                CanContinue = true;
            }
            else
            {
                _timeElapsed++;
            }
        }

        private void StopTimer()
        {
            if (_loadVideoTimer != null)
            {
                _loadVideoTimer.Enabled = false;
                // Dropping the reference means a later StartTimer builds a new timer; _timeElapsed
                // is not reset, so the count carries on.
                _loadVideoTimer = null;
            }
        }
    }
}
