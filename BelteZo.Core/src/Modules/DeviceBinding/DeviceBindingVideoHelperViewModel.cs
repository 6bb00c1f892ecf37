/*
 * Drives the full-screen help video shown during device binding, in either its login or its CVV
 * variant, and reports each user step as an analytics event. StartAsync reads the load timeout
 * from remote configuration, chooses a video for the current video culture or else the default
 * one, and starts a one-second timer. If playback has not begun by the time the timer has counted
 * past the timeout, the screen logs a load failure and moves on to CardSecurityCode. Starting
 * playback, continuing, going back, switching language and Cleanup all tear the timer down, so the
 * timeout cannot fire after the user has left or the video is running.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using Timer = System.Timers.Timer;

namespace BelteZo.Core.Modules.DeviceBinding
{
    public class DeviceBindingVideoHelperViewModel : FullScreenVideoViewModelBase, IVideoEventTrackingManager
    {
        #region Member Variables
        /// <summary>
        /// Starts at 1 so that it counts the first play; the first replay is therefore logged as 2.
        /// </summary>
        private int _videoLoopCount = 1;
        private DateTime _screenOpenTime;
        private int _videoProgress;
        private bool _isDeviceBindingCvvVideo;
        /// <summary>
        /// Timeout in seconds, filled in by StartAsync from remote configuration or from the
        /// default of 10.
        /// </summary>
        private int _waitPeriodForVideoToLoad;
        private int _defaultPeriodForVideoToLoad = 10;
        /// <summary>
        /// Number of timer ticks counted so far, compared against the wait period in
        /// OnTimerElapsed.
        /// </summary>
        private int _timeElapsed;
        private Timer _loadVideoTimer;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        #endregion

        #region Constructors

        public DeviceBindingVideoHelperViewModel(ITaskManagerFactory taskManagerFactory, 
                                INavigationService navigationService, IRemoteConfigurationService remoteConfigurationService) : base(taskManagerFactory, navigationService)
        {
            _remoteConfigurationService = remoteConfigurationService;
            ReplayVideoAsyncCommand = Command.Async(ExecuteReplayVideoCommandAsync);
        }
        #endregion

        #region Overrides
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            var key = FirebaseRemoteConfiguration.GetKey("device_binding_video_timer_duration");
            var result = await _remoteConfigurationService?.GetStringAsync(key);

            // A missing, blank or non-numeric value, or "0", gives the 10-second default; for
            // example, "15" gives a 15-second wait.
            if (!string.IsNullOrWhiteSpace(result) && int.TryParse(result, out int resultInt))
            {
                _waitPeriodForVideoToLoad = resultInt == 0 ? _defaultPeriodForVideoToLoad : resultInt;
            }
            else
            {
                _waitPeriodForVideoToLoad = _defaultPeriodForVideoToLoad;
            }

            // Start time shared by the time-to-play and the screen-active-time events.
            _screenOpenTime = DateTime.Now;
            
            _isDeviceBindingCvvVideo = NavigationServiceParameters.DeviceBinding.IsDeviceBindingCvvVideo;
            var data = new Dictionary<string, string>()
            {
                {
                    "is_device_binding_cvv_video", _isDeviceBindingCvvVideo.ToString()     
                }
            };

            EventTracker?.Log("device_binding_video_screen_open", data);

            var deviceBindingValidationResponse = NavigationServiceParameters.DeviceBinding.DeviceBindingValidationResponse;

            // Without a validation response the method returns before CanContinue is set and
            // before the timer starts, so no timeout navigation happens.
            if (deviceBindingValidationResponse == null)
            {
                return;
            }

            // The login videos are used unless the navigation parameters marked this as the CVV
            // video.
            var videos = (!_isDeviceBindingCvvVideo ? deviceBindingValidationResponse?.DeviceBindingLoginVideos : deviceBindingValidationResponse?.DeviceBindingCvvVideos);

            if (!videos.Any())
            {
                return;
            }

            // A video whose language code matches the current video culture, compared
            // case-insensitively, is preferred; the video flagged as default is the fallback.
            if (LocalizationHelpers.CurrentVideoCulture != null)
            {
                VideoDetails = videos.First(video => video.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture));
            }
            
            if (VideoDetails == null)
            {
                VideoDetails = videos.First(video => video.IsDefault);
            }

            if (VideoDetails != null)
            {
                // Stores the chosen language as the current video culture, so later video screens
                // open in the same language.
                LocalizationHelpers.CurrentVideoCulture = VideoDetails.LanguageCode;
                RaisePropertyChanged(nameof(VideoDetails));
            }

            CanContinue = true;

            // The timeout timer only starts once a video has been chosen and continuing has been
            // enabled.
            StartTimer();
            
            await LoginHelpers.ClearLoginCount();
        }

        public override void OnPlayVideo(int length = 0)
        {
            // Always passes 0 to the base, whatever length was given.
            base.OnPlayVideo(0);
            // Playback has begun, so the load timeout is torn down before it can navigate away.
            CleanupTimer();

            var timeTakenToPlayVideo = 0.0;
            try
            {
                // Elapsed seconds since the screen opened, rounded to two places; for example,
                // 3.456 seconds is logged as 3.46.
                timeTakenToPlayVideo = Math.Round((DateTime.Now - _screenOpenTime).TotalSeconds, 2);
            }
            catch
            {
                // ignored
            }

            var data = new Dictionary<string, string>()
            {
                {
                    "is_device_binding_cvv_video", _isDeviceBindingCvvVideo.ToString()
                },
                {
                    "time_taken_to_play_video", timeTakenToPlayVideo.ToString()     
                }
            };
            EventTracker?.Log("device_binding_video_started_playing", data);
        }

        /// <summary>
        /// Logs the last position reported through OnVideoProgress before moving on to the card
        /// security code screen.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            CleanupTimer();
            var data = new Dictionary<string, string>
            {
                { "video_duration", _videoProgress.ToString() },
                { "is_device_binding_cvv_video", _isDeviceBindingCvvVideo.ToString() }
            };
            EventTracker?.Log("device_binding_video_next", data);
            await NavigateToAsync("CardSecurityCode", NavigationLink.Modal);
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            CleanupTimer();
            // Back returns to CardSecurityCode for the CVV video and to IntroductivePage
            // otherwise; only the latter logs a back-button event.
            var destination = _isDeviceBindingCvvVideo ? "CardSecurityCode" : "IntroductivePage";
            if(string.Equals(destination,"IntroductivePage"))
            {
                EventTracker?.Log("device_binding_video_screen_backbutton_click");
            }
            await NavigateToAsync(destination, NavigationLink.Modal);
        }

        public override void OnVideoProgress(int duration)
        {
            _videoProgress = duration;
        }

        protected override async Task ExecuteToggleVideoLanguageCommandAsync()
        {
            CleanupTimer();
            // Active time is logged before the screen is left for language selection.
            LogTotalScreenActiveTimeEvent();
            var data = new Dictionary<string, string>
            {
                {
                    "is_device_binding_cvv_video", _isDeviceBindingCvvVideo.ToString()
                }
            };
            EventTracker?.Log("device_binding_video_change_language", data);
            // Tells the SelectLanguage screen that the video language is being chosen.
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            await NavigateToAsync("SelectLanguage", NavigationLink.Modal);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            CleanupTimer();
        }
        #endregion

        #region Methods
        private void LogTotalScreenActiveTimeEvent()
        {
            try
            {
                var totalScreenActiveTime = Math.Round((DateTime.Now - _screenOpenTime).TotalSeconds, 2);
                var data = new Dictionary<string, string> { { "Time", totalScreenActiveTime.ToString() } };
                EventTracker?.Log("device_binding_video_screen_active_time", data);
            }
            catch (Exception e)
            {
                ErrorHandler.HandleErrorAsync(e, CancellationToken.None);
            }
        }

        private Task ExecuteReplayVideoCommandAsync()
        {
            // Each replay raises the count and logs the new total, so the second viewing reports
            // 2.
            _videoLoopCount++;
            var data = new Dictionary<string, string>()
            {
                {
                    "is_device_binding_cvv_video", _isDeviceBindingCvvVideo.ToString()     
                },
                {
                    "video_loop_count", _videoLoopCount.ToString()
                }
            };
            EventTracker?.Log("device_binding_video_loop_count", data);
            return Task.CompletedTask;
        }

        private void StartTimer()
        {
            // Disables any running timer first; the Elapsed handler is attached only when a new
            // timer is created, so restarting never subscribes it twice.
            StopTimer();

            if (_loadVideoTimer == null)
            {
                _loadVideoTimer = new Timer
                {
                    Interval = 1000
                };
                _loadVideoTimer.Elapsed += OnTimerElapsed;
            }

            _loadVideoTimer.Enabled = true;
        }

        private void StopTimer()
        {
            if (_loadVideoTimer != null)
            {
                _loadVideoTimer.Enabled = false;
            }
        }

        /// <summary>
        /// Called once per second by the timer. With a 10-second wait, ticks 1 to 10 raise the
        /// count from 0 to 10, and tick 11 finds 10 &gt;= 10, stops the timer, logs the failure and
        /// navigates, about 11 seconds after the start.
        /// </summary>
        private async void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            if (_timeElapsed >= _waitPeriodForVideoToLoad)
            {
                StopTimer();
                var data = new Dictionary<string, string>()
                {
                    {
                        "is_device_binding_cvv_video", _isDeviceBindingCvvVideo.ToString()
                    }
                };
                EventTracker?.Log("device_binding_video_failed_to_load", data);
                await NavigateToAsync("CardSecurityCode", NavigationLink.Modal);
            }
            else
            {
                _timeElapsed++;
            }
        }

        /// <summary>
        /// Unsubscribes the handler and drops the reference, so the next StartTimer builds a fresh
        /// timer and the old one raises no more ticks into this view model.
        /// </summary>
        private void CleanupTimer()
        {
            StopTimer();

            if (_loadVideoTimer != null)
            {
                _loadVideoTimer.Elapsed -= OnTimerElapsed;
            }
            _loadVideoTimer = null;
        }
        #endregion

        #region Commands

        /// <summary>
        /// Bound to the replay action; it only logs the loop count and completes at once.
        /// </summary>
        public IAsyncCommand ReplayVideoAsyncCommand { get; private set; }

        #endregion

        public override string NavigationKey => "DeviceBindingVideoHelper";
    }
}
