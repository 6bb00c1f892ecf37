/*
 * Runs a full-screen video screen that offers a move to an SMS-based subscription. On start it
 * takes the migration details from the navigation parameters and picks a video for the current
 * video culture, or else the default one. It then starts a one-second timer that sends the user to
 * the dashboard if playback has not begun within a wait period read from remote configuration. The
 * activate command asks for confirmation in a dialog and, on OK, subscribes to the user's
 * subscription with code "T" and opens the payment status screen. Telemetry events are logged at
 * each step, and cleanup or going back stops the timer.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using System.Threading;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Base.Services.Helpers;
using System.Timers;
using Timer = System.Timers.Timer;
using BelteZo.Base.Services.Essentials;
using BelteZo.Models.ILOE;
using BelteZo.Models.Api.Subscriptions;

namespace BelteZo.Core.Modules.Subscriptions
{
    public class SecuritySMSMigrationVideoViewModel : FullScreenVideoViewModelBase, IVideoEventTrackingManager
    {
        private readonly IDialogService _dialogService;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        /// <summary>
        /// Starts at 1 and is raised by IncrementLoopCountAsyncCommand each time the view reports
        /// another loop.
        /// </summary>
        private int _videoLoopCount = 1;
        /// <summary>
        /// Fallback wait, counted in one-second timer ticks, used when the remote value is missing,
        /// not an integer, or zero.
        /// </summary>
        private int _defaultPeriodForVideoToLoad = 5;
        /// <summary>
        /// Set by OnPlayVideo and cleared by Cleanup; the timer reads it to decide between stopping
        /// quietly and leaving for the dashboard.
        /// </summary>
        private bool _isVideoPlaying;       
        private int _waitPeriodForVideoToLoad;
        /// <summary>
        /// Number of timer ticks counted so far while waiting for playback to begin.
        /// </summary>
        private int _timeElapsed;       
        private Timer _loadVideoTimer;
        /// <summary>
        /// Becomes true only after the user presses OK in the subscribe dialog, and is sent as a
        /// telemetry property.
        /// </summary>
        private bool isSubscribeClicked;

        public IAsyncCommand ChangeLanguageAsyncCommand { get; private set; }
        public IAsyncCommand ActivateSMSMigrationCommandAsync { get; private set; }
        public IAsyncCommand ConfirmationAsyncCommand { get; private set; }
        public IAsyncCommand IncrementLoopCountAsyncCommand { get; private set; }
        public SecuritySmsMigrationVideoDetails MigrationDetails { get; protected set; }

        public override string NavigationKey => "SecuritySMSMigrationVideo";

        public SecuritySMSMigrationVideoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            ISubscriptionsService subscriptionsService,
            IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _subscriptionsService = subscriptionsService;
            _remoteConfigurationService = remoteConfigurationService;

            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);
            ActivateSMSMigrationCommandAsync = Command.Async(ExecuteActivateSMSMigrationCommandAsync);
            ConfirmationAsyncCommand = Command.Async(ExecuteConfirmationAsyncCommand);
            IncrementLoopCountAsyncCommand = Command.Async(IncrementLoopCountCommandAsync);
        }

        /// <summary>
        /// Marks playback as started, so the next timer tick at or past the wait period stops the
        /// timer instead of navigating away.
        /// </summary>
        public override void OnPlayVideo(int length = 0)
        {
            base.OnPlayVideo(length);
            _isVideoPlaying = true;
        }

        /// <summary>
        /// Clears the details and the playing flag and stops the timer before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
            MigrationDetails = null;
            _isVideoPlaying = false;
            StopTimer();
            base.Cleanup();
        }

        /// <summary>
        /// Going back only runs Cleanup here; this override does no navigation of its own.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            Cleanup();
            return Task.CompletedTask;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("salary_alert_migration_video_screenopen");      
            await GetSecuritySmsSubscriptionMigrationDetails();
        }

        private async Task GetSecuritySmsSubscriptionMigrationDetails()
        {
            // When no details were passed, it returns before CanContinue is set and before the
            // timer starts, so there is no fallback to the dashboard.
            MigrationDetails = NavigationServiceParameters.SecuritySmsMigrationVideoDetails;

            if (MigrationDetails == null)
                return;

            try
            {
                VideoDetails videoDetails = null;

                // A video matching the current video culture wins. For example, with culture "fr"
                // and no "fr" video, the video flagged IsDefault is used instead.
                if (LocalizationHelpers.CurrentVideoCulture != null)
                {
                    videoDetails = MigrationDetails.Videos?.AsQueryable()
                             .Where(p => p.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture))
                             .FirstOrDefault();
                }

                if (videoDetails == null)
                {
                    videoDetails = MigrationDetails.Videos?.AsQueryable()
                                  .Where(p => p.IsDefault == true)
                                  .FirstOrDefault();
                }

                if (videoDetails != null)
                {
                    // Writes the chosen video's language back as the current video culture, so
                    // later lookups agree with what is shown.
                    LocalizationHelpers.CurrentVideoCulture = videoDetails.LanguageCode;
                    VideoDetails = videoDetails;
                    RaisePropertyChanged(nameof(VideoDetails));
                }
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }

            //Handling video load issue
            CanContinue = true;

            var configKey = FirebaseRemoteConfiguration.GetKey("sms_migration_video_timer_duration");
            var sms_migration_video_timer_duration = await _remoteConfigurationService?.GetStringAsync(configKey);

            // Parsing examples: "8" gives 8 ticks, "0" gives the default 5, and "abc" or an empty
            // value also gives 5.
            if (!string.IsNullOrWhiteSpace(sms_migration_video_timer_duration) && int.TryParse(sms_migration_video_timer_duration, out int result))
            {
                _waitPeriodForVideoToLoad = result == 0
                                                ? _defaultPeriodForVideoToLoad
                                                : result;
            }
            else
            {
                _waitPeriodForVideoToLoad = _defaultPeriodForVideoToLoad;
            }

            // Started once the wait period is known, so the first tick does not compare against
            // an unset period of 0.
            StartTimer();
        }

        /// <summary>
        /// Only counts loops; it completes synchronously.
        /// </summary>
        private Task IncrementLoopCountCommandAsync()
        {
            _videoLoopCount++;
            return Task.CompletedTask;
        }
        private async Task ExecuteActivateSMSMigrationCommandAsync()
        {
            EventTracker?.Log("salary_alert_migration_subscribe");

            var title = MigrationDetails?.Content?.Title;
            var message = LocalizationHelpers.GetString("SecuritySmsAwareness_Activate_Message");
            // Builds "<currency> <amount>" and puts it in front of the localized message, for
            // example "AED 10 <message>".
            var amount = $"{MigrationDetails?.Amount?.Currency} {MigrationDetails?.Amount?.Amount}";

            var cancel = LocalizationHelpers.GetString("CTA_No_Cancel");
            // The OK button label joins two localized strings with a comma.
            var ok = LocalizationHelpers.GetString("CTA_Ok") + " ,  " + LocalizationHelpers.GetString("CTA_Confirm");

            var messages = amount + " " + message;

            var result = await _dialogService.ShowAsync(title, messages, cancel, ok, false, CancellationToken.None);

            // Only an OK response logs the confirm event and subscribes; any other response is
            // logged as a skip.
            if (result == DialogResponse.Ok)
            {
                isSubscribeClicked = true;
                var SMSMigrationVideoTelemetryProperties = new Dictionary<string, string>
                {
                    { "Video screen / Are you sure?", $"{isSubscribeClicked}" }
                };
                EventTracker?.Log("salary_alert_migration_subscribe_confirm", SMSMigrationVideoTelemetryProperties);
                await ExecuteSubscribeCommandAsync();
            }
            else
            {
                EventTracker?.Log("salary_alert_migration_skip");
            }
        }

        private async Task ExecuteChangeLanguageCommandAsync()
        {
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            await NavigateToAsync("SelectLanguage");
        }

        /// <summary>
        /// Logs the same confirm event with the current isSubscribeClicked value, then opens the
        /// confirmation screen without subscribing.
        /// </summary>
        private async Task ExecuteConfirmationAsyncCommand()
        {
            var SMSMigrationVideoTelemetryProperties = new Dictionary<string, string>
            {
                { "Video screen / Are you sure?", $"{isSubscribeClicked}" }
            };
            EventTracker?.Log("salary_alert_migration_subscribe_confirm", SMSMigrationVideoTelemetryProperties);
            await NavigateToAsync("SecuritySMSMigrationConfirmation");
        }

        /// <summary>
        /// Runs the subscribe call through TaskManager, which supplies the cancellation token.
        /// </summary>
        private Task ExecuteSubscribeCommandAsync() =>
            TaskManager.ExecuteWithCancellationToken(ct => ExecuteSubscribeCommandAsync(ct));

        private async Task ExecuteSubscribeCommandAsync(CancellationToken cancellationToken)
        {
            // Guards against a second tap starting a parallel subscribe while one is in flight.
            // It returns before the try, so the finally does not release a count it never took.
            if (IsBusy)
                return;
            try
            {
                // The increment sits inside the try, so every path out, including the early return
                // when no subscription is found, reaches the matching decrement in the finally
                // block.
                IncrementBusyCounter();

                var subscriptions = await _subscriptionsService.GetUserSubscriptionsAsync(cancellationToken);
                // Picks the first subscription whose code is "T". If there is none, it returns
                // quietly with no dialog.
                var smsMigrationSubscription = subscriptions.AsQueryable().Where(s => s.Code.Equals("T")).FirstOrDefault();

                if (smsMigrationSubscription == null)
                    return;

                PaymentResponse paymentResponse = await _subscriptionsService.SubscribeToSMSThroughAwarenessAsync(smsMigrationSubscription ,cancellationToken: cancellationToken);
                // A non-null payment response is stored in the ILOE parameters, together with the
                // wizard flow name, before navigating, so the payment status screen can read both.
                // A null response shows the generic error dialog instead.
                if (paymentResponse != null)
                {
                    NavigationServiceParameters.WizardFlow = "SecuritySMSMigration";
                    NavigationServiceParameters.ILOE.PaymentResponse = paymentResponse;
                    await NavigateToAsync("ILOEPaymentStatus");
                }
                else
                {
                    await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError("Generic", true), cancellationToken);
                }
            }
            catch (Exception ex)
            {                
                // Any failure in fetching or subscribing is passed to the shared error handler
                // with the same token.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Creates the timer lazily with a 1000 ms interval and subscribes the handler once. A
        /// timer that already exists is simply enabled again.
        /// </summary>
        private void StartTimer()
        {
            if (_loadVideoTimer == null)
            {
                _loadVideoTimer = new Timer();
                _loadVideoTimer.Interval = TimeSpan.FromSeconds(1).TotalMilliseconds;
                _loadVideoTimer.Elapsed += OnTimerElapsed;
            }
            _loadVideoTimer.Enabled = true;
        }

        public override void OnPauseVideo(int currentVideoPosition, int totalVideoDuration)
        {
            // A zero duration means there is no meaningful halfway point, so nothing is logged.
            if (EventTracker is null || totalVideoDuration == 0)
                return;

            // Integer division: a total of 120 gives 60, so pausing at 60 logs the watch event but
            // pausing at 59 does not. A total of 7 gives 3.
            int halfTotalVideoDuration = totalVideoDuration / 2;

            if (currentVideoPosition >= halfTotalVideoDuration)
                EventTracker.Log("salary_alert_migration_video_watch");
        }

        /// <summary>
        /// Elapsed is raised on a thread-pool thread, because the timer has no synchronizing
        /// object.
        /// </summary>
        private async void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // With a wait of 5, ticks raise the count from 0 to 5. The next tick either navigates
            // to the dashboard (not playing) or stops the timer (playing). Because both cases are
            // handled at equality, the count never goes past the wait.
            if (_timeElapsed == _waitPeriodForVideoToLoad && _isVideoPlaying.Equals(false))
            {
                EventTracker?.Log("salary_alert_migration_error");
                StopTimer();
                await NavigateToAsync("Dashboard");
            }

            else if (_timeElapsed >= _waitPeriodForVideoToLoad && _isVideoPlaying)
            {
                StopTimer();
            }
            else
            {
                _timeElapsed++;
            }
        }

        /// <summary>
        /// Disables the timer and drops the reference, so a later StartTimer builds a new timer.
        /// </summary>
        private void StopTimer()
        {
            if (_loadVideoTimer != null)
            {
                _loadVideoTimer.Enabled = false;
                _loadVideoTimer = null;
            }
        }
    }
}
