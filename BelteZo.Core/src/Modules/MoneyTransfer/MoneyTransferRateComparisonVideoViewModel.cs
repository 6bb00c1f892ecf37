/*
 * Shows a rates comparison video whose thumbnail and video addresses come from the cached user
 * profile, tracks whether it is playing in IsPlayingVideo, and logs analytics events as playback
 * reaches set points. StartAsync loads the addresses once. The continue command logs an event and
 * returns to the money transfer main screen as a new root, and the On... methods update playback
 * state and log progress.
 */
using BelteZo.Base.ViewServices.Navigation;
using System.Threading.Tasks;
using System;
using System.Threading;
using BelteZo.Core.Services.Users;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Helpers;
using BelteZo.Base.Utilities;
using System.Collections.Generic;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferRateComparisonVideoViewModel : ViewModelBase, IVideoEventTrackingManager
    {
        private readonly IUsersService _usersService;
        /// <summary>
        /// Changed through Set so that views bound to IsPlayingVideo refresh when playback starts
        /// or finishes.
        /// </summary>
        private bool _isPlayingVideo;

        public string VideoUrl { get; set; }
        public string VideoThumbnailUrl { get; set; }
        public bool IsPlayingVideo
        {
            get => _isPlayingVideo;
            private set => Set(ref _isPlayingVideo, value);
        }
        public override string NavigationKey => "MoneyTransferRateComparisonVideo";

        public MoneyTransferRateComparisonVideoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService) 
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // A null profile makes the next line throw, and the catch logs it, so the URLs
                // stay null.
                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                VideoThumbnailUrl = userProfile.EhRatesAreBetterThumbnailURL;
                VideoUrl = userProfile.EhRatesAreBetterVideoURL;
            }
            catch (Exception ee)
            {
                await EventTracker?.ErrorAsync(ee);
            }
            finally
            {
                DecrementBusyCounter();

                // This runs in finally, so continuing is allowed even when loading the profile
                // failed.
                CanContinue = true;
                RaisePropertyChanged(nameof(VideoUrl));
            }
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("send_now_ratesvideo");
            await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);
        }

        public void OnPlayVideo(int length = 0)
        {
            IsPlayingVideo = true;
        }

        public void OnPauseVideo(int currentVideoPosition, int totalVideoDuration)
        {
        }

        /// <summary>
        /// Clears IsPlayingVideo after logging completion so that the view leaves its playing
        /// state.
        /// </summary>
        public void OnVideoFinished()
        {
            EventTracker?.Log("transfer_rates_video_completed");
            IsPlayingVideo = false;
        }

        /// <summary>
        /// Logs only when the reported second is exactly 1, 5, 10 or 30, so reports of 4, 5 and 6
        /// seconds log a single event with Time "5". Values below 1 return early.
        /// </summary>
        public void OnVideoProgress(int watchedDurationInSeconds)
        {
            if (watchedDurationInSeconds < 1) return;

            if (watchedDurationInSeconds == 1)
            {
                TrackVideoPlayerEvent(watchedDurationInSeconds);
            }
            else if (watchedDurationInSeconds == 5)
            {
                TrackVideoPlayerEvent(watchedDurationInSeconds);
            }
            else if (watchedDurationInSeconds == 10)
            {
                TrackVideoPlayerEvent(watchedDurationInSeconds);
            }
            else if (watchedDurationInSeconds == 30)
            {
                TrackVideoPlayerEvent(watchedDurationInSeconds);
            }
        }

        /// <summary>
        /// Sends the watched seconds as the "Time" string property of a "transfer_rates_video"
        /// event.
        /// </summary>
        private void TrackVideoPlayerEvent(int duration)
        {
            var dictionary = new Dictionary<string, string>
            {
                { "Time", duration.ToString() }
            };
            EventTracker?.Log("transfer_rates_video", dictionary);
        }
    }
}
