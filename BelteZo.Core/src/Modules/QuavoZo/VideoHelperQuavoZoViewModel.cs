/*
 * Runs a full-screen promotional video screen that comes before the QuavoZo value-props screen and
 * leads to a subscription. On start it either sends users whose value-props data is already active
 * to onboarding, or loads subscription details, picks a video by the current video culture and
 * starts a one-second timer. The timer moves on to the value props if playback has not begun
 * within about seven ticks, and otherwise enables Continue once the remote-configured wait time is
 * reached. Continue confirms the price in a dialog and subscribes. The loop count and the
 * value-props and subscribe responses are shared with other screens through
 * NavigationServiceParameters.QuavoZo.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.QuavoZo;
using BelteZo.Models.Consts;
using Timer = System.Timers.Timer;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class VideoHelperQuavoZoViewModel : FullScreenVideoViewModelBase
    {
        private readonly IQuavoZoService _quavoZoService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;

        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly ISubscriptionsService _subscriptionsService;
        /// <summary>
        /// Set by OnPlayVideo, and never cleared afterwards; it switches OnTimerElapsed from
        /// waiting for the load to waiting for playback time.
        /// </summary>
        private bool _isVideoStartedPlaying;
        private Timer _loadVideoTimer;
        private DateTime _screenOpenTime;
        /// <summary>
        /// Counts timer ticks, including those before playback began. StartTimer leaves it as is,
        /// so a timer resumed after a language change keeps counting from where it stopped.
        /// </summary>
        private int _timeElapsed;
        /// <summary>
        /// Seconds of counting before Continue is enabled. StartAsync replaces it with the remote
        /// value, and maps a remote 0 back to 15.
        /// </summary>
        private int _defualtVideoWaitingTime = 15;
        /// <summary>
        /// Records whether the timer was running when the language screen opened, so
        /// ExecuteReloadAsync restarts it only in that case.
        /// </summary>
        private bool _restartTimerOnResume;

        public VideoHelperQuavoZoViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService, IQuavoZoService quavoZoService,
            IRemoteConfigurationService remoteConfigurationService, IDialogService dialogService,
            ISubscriptionsService subscriptionsService) : base(taskManagerFactory, navigationService)
        {
            _navigationService = navigationService;
            _quavoZoService = quavoZoService;
            _remoteConfigurationService = remoteConfigurationService;
            _dialogService = dialogService;
            _subscriptionsService = subscriptionsService;
            ReplayVideoAsyncCommand = Command.Async(ExecuteReplayVideoCommandAsync);
            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);
            NextAsyncCommand = Command.Async(ExecuteNextAsyncCommandAsync);
        }

        public IAsyncCommand ReplayVideoAsyncCommand { get; private set; }

        public IAsyncCommand ChangeLanguageAsyncCommand { get; private set; }

        public IAsyncCommand NextAsyncCommand { get; }

        public ValuePropsQuavoZo SubscriptionDetails { get; private set; }

        public override string NavigationKey => "QuavoZoVideoHelper";

        public override void OnPlayVideo(int length = 0)
        {
            base.OnPlayVideo(length);
            _isVideoStartedPlaying = true;
            EventTracker?.Log("quavozo_video_screen_video_started");

            // The count starts at 0 in StartAsync, so the first play sets it to 1 and the timer
            // keeps running. A second play raises it to 2 and stops the timer.
            NavigationServiceParameters.QuavoZo.VideoHelperScreenVideoLoopCount++;
            if (NavigationServiceParameters.QuavoZo.VideoHelperScreenVideoLoopCount > 1) StopTimer();
        }

        public override void OnError()
        {
            base.OnError();
            EventTracker?.Log("quavozo_landing_page_video_load_error");
            // A video that fails to load skips straight to the value props, without waiting for
            // the timer.
            ExecuteNextAsyncCommandAsync().FireAndForgetSafeAsync();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // Continue stays disabled until OnTimerElapsed enables it.
            CanContinue = false;
            NavigationServiceParameters.QuavoZo.VideoHelperScreenVideoLoopCount = 0;
            var valuePropsResponse = NavigationServiceParameters.QuavoZo.ValuePropsResponse;
            // Active users go to onboarding. The return comes before the try block, so neither the
            // timer nor the finally block runs.
            if (valuePropsResponse?.Data?.IsActive == true)
            {
                await NavigateToAsync("OnboardingQuavoZo", NavigationLink.Simple);
                return;
            }

            try
            {
                // The timer starts before the remote value is fetched, so the load-wait count
                // covers the fetch as well.
                StartTimer();
                var videoWaitingTimeKey = FirebaseRemoteConfiguration
                        .GetKey("drararix_plus_enrollment_video_waiting_time", true)
                    ;
                var value = await _remoteConfigurationService?.GetStringAsync(videoWaitingTimeKey);
                // For example, "20" gives a 20-second wait and "0" gives 15. Blank or non-numeric
                // text keeps the current value.
                if (!string.IsNullOrWhiteSpace(value) && int.TryParse(value, out var intValue))
                    _defualtVideoWaitingTime = intValue == 0 ? 15 : intValue;

                if (valuePropsResponse != null)
                {
                    SubscriptionDetails = valuePropsResponse;
                }
                else
                {
                    var data = await _quavoZoService.GetQuavoZoDetails(cancellationToken);
                    if (data?.Data == null || !data.Successful)
                    {
                        // When the service fails or returns no data, the user is told; only an Ok
                        // answer moves on to the value props. SubscriptionDetails is still set to
                        // the failed result afterwards.
                        var response = await _dialogService.ShowAsync(
                            LocalizationHelpers.GetString("QuavoZo_Error_Dialog_Title"),
                            data?.Error ?? LocalizationHelpers.GetString("QuavoZo_Error_Dialog_Message"),
                            null, LocalizationHelpers.GetString("CTA_Ok"), false, ct: cancellationToken);

                        if (response == DialogResponse.Ok) await ExecuteNextAsyncCommandAsync();
                    }

                    SubscriptionDetails = data;
                }

                // Details that load but hold no login videos have nothing to play, so the screen
                // moves on.
                if (SubscriptionDetails?.Data != null && SubscriptionDetails.Data.LoginVideos.Any() != true)
                    await ExecuteNextAsyncCommandAsync();

                RaisePropertyChanged(nameof(SubscriptionDetails));
            }
            catch (Exception ex)
            {
                MonitoringHelpers.LogError(ex);
                await ExecuteNextAsyncCommandAsync();
            }
            finally
            {
                // The finally block also runs after an error or after navigating away. The open
                // time it records is later used by LogTotalScreenActiveTimeEvent.
                _screenOpenTime = DateTime.Now;
                // Prefers the video whose language code matches the current video culture,
                // ignoring case. Otherwise it takes the video flagged IsDefault.
                if (LocalizationHelpers.CurrentVideoCulture != null)
                    VideoDetails = SubscriptionDetails?.Data?.LoginVideos.First(video =>
                        video.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture));
                if (VideoDetails == null)
                    VideoDetails = SubscriptionDetails?.Data?.LoginVideos.First(video => video.IsDefault);
                if (VideoDetails != null)
                {
                    // Stores the chosen video's language as the current video culture, so later
                    // visits pick the same language first.
                    LocalizationHelpers.CurrentVideoCulture = VideoDetails.LanguageCode;
                    RaisePropertyChanged(nameof(VideoDetails));
                }

                // Status is "True" or "False", or null when no details loaded.
                var customProperties = new Dictionary<string, string>
                {
                    { "Status", SubscriptionDetails?.Data?.IsActive.ToString() }
                };

                EventTracker.Log("quavozo_subscription_status", customProperties);
            }
        }

        /// <summary>
        /// The busy counter covers the whole flow, including both dialogs. The price and type id
        /// come from ValuePropsResponse in the navigation parameters, not from SubscriptionDetails.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                var valuePropsQuavoZoData = NavigationServiceParameters.QuavoZo.ValuePropsResponse;
                await LogEvent(cancellationToken, "quavozo_subscribe_video");

                var response = await _dialogService.ShowAsync(LocalizationHelpers.GetString("QuavoZo_Title"),
                    $"AED {valuePropsQuavoZoData?.Data?.PriceVatInclusive} {LocalizationHelpers.GetString("QuavoZo_Subscription_dialog_Title")}",
                    LocalizationHelpers.GetString("CTA_Cancel"),
                    LocalizationHelpers.GetString("QuavoZo_Subscribe_CTA_Dialog"), false, ct: cancellationToken);

                if (response == DialogResponse.Ok)
                {
                    // Without a type id there is nothing to subscribe to; the finally block still
                    // decrements the busy counter.
                    if (valuePropsQuavoZoData?.Data?.QuavoZoTypeId == null) return;
                    try
                    {
                        var fee = new QuavoZoSubscribeRequest
                        {
                            QuavoZoTypeId = valuePropsQuavoZoData?.Data?.QuavoZoTypeId ?? -1
                        };

                        var subscriptions =
                            await _quavoZoService.Subscribe(fee, cancellationToken);
                        // An unsuccessful or null result shows nothing and leaves the user on this
                        // screen.
                        if (subscriptions != null && subscriptions.Successful)
                        {
                            await LogEvent(cancellationToken, "QuavoZo_subscribe_confirm");
                            // The congratulations screen reads the subscribe response and wizard
                            // flow from these shared parameters.
                            NavigationServiceParameters.QuavoZo.SubscribeResponseQuavoZo = subscriptions;
                            NavigationServiceParameters.WizardFlow = "ValuePropsQuavoZo";
                            await NavigateToAsync("QuavoZoCongratulations",
                                NavigationLink.Simple);
                        }
                    }
                    catch (Exception e)
                    {
                        await MonitoringHelpers.ErrorAsync(e);
                        await _dialogService.ShowErrorAsync(
                            LocalizationHelpers.GetString("QuavoZo_Error_Subscription_Dialog_Message"),
                            cancellationToken);
                    }
                }

                // Only an explicit Cancel is logged; any other dialog response logs nothing.
                if (response == DialogResponse.Cancel)
                    EventTracker.Log("QuavoZo_subscribe_cancel");
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
                await _dialogService.ShowErrorAsync(
                    LocalizationHelpers.GetString("QuavoZo_Error_Subscription_Dialog_Message"),
                    cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Logs the event with the active flags of the user's T, S and BE subscriptions. First
        /// throws when a code is missing, and the empty catch then drops the event, so logging
        /// never interrupts the subscribe flow.
        /// </summary>
        private async Task LogEvent(CancellationToken cancellationToken, string eventName)
        {
            try
            {
                var subs = await _subscriptionsService?.GetUserSubscriptionsAsync(cancellationToken);

                var securityAlert = subs.First(sub => sub.Code.EqualsCI("T"));
                var salaryAlert = subs.First(sub => sub.Code.EqualsCI("S"));
                var balanceInquiry = subs.First(sub => sub.Code.EqualsCI("BE"));
                var customProperties = new Dictionary<string, string>
                    {
                        { "balance_inquirey_subscription", balanceInquiry.IsActive.ToString() },
                        { "salary_alerts_subscription", salaryAlert.IsActive.ToString() },
                        { "security_alerts_subscription", securityAlert.IsActive.ToString() }
                    }
                    ;

                MonitoringHelpers.LogEvent(eventName, customProperties);
            }
            catch
            {
            }
        }

        private Task ExecuteReplayVideoCommandAsync()
        {
            // Shares its counter with OnPlayVideo and is logged as video_loop_count.
            NavigationServiceParameters.QuavoZo.VideoHelperScreenVideoLoopCount++;

            var customProperties = new Dictionary<string, string>
            {
                {
                    "video_loop_count",
                    $"{NavigationServiceParameters.QuavoZo.VideoHelperScreenVideoLoopCount}"
                }
            };
            EventTracker?.Log("quavozo_subscribe_video", customProperties);
            return Task.CompletedTask;
        }

        private async Task ExecuteNextAsyncCommandAsync()
        {
            // Leaving for the value props stops the wait for the video, which would otherwise
            // move on to them a second time.
            StopTimer();
            EventTracker.Log("quavozo_landing_next");
            // Navigates from whatever key is current rather than from this screen's own
            // NavigationKey.
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                "ValuePropsQuavoZo",
                NavigationLink.Simple);
        }

        /// <summary>
        /// Stopping first makes repeated calls harmless. The Elapsed handler is attached only when
        /// a timer is created, so restarts never add a second handler.
        /// </summary>
        private void StartTimer()
        {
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
            if (_loadVideoTimer != null) _loadVideoTimer.Enabled = false;
        }

        /// <summary>
        /// With the default System.Timers.Timer settings this runs on a thread-pool thread. Before
        /// playback, ticks 1 to 6 only count (0 to 5 are not greater than 5), and the seventh tick,
        /// about seven seconds in, enables Continue and moves on. After playback starts, Continue
        /// is enabled on the tick that finds the count at or above the wait time. With the default
        /// 15, that is the sixteenth tick since the timer first started.
        /// </summary>
        private void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            if (!_isVideoStartedPlaying)
            {
                if (_timeElapsed > 5)
                {
                    CanContinue = true;
                    StopTimer();
                    ExecuteNextAsyncCommandAsync();
                    return;
                }
            }
            else if (_timeElapsed >= _defualtVideoWaitingTime)
            {
                StopTimer();
                CanContinue = true;
            }

            // Not reached on the navigating tick, because of the return above.
            _timeElapsed++;
        }

        /// <summary>
        /// Detaches the handler and drops the timer, so a later StartTimer would build a new one.
        /// Only going back calls this.
        /// </summary>
        private void CleanupTimer()
        {
            StopTimer();
            if (_loadVideoTimer != null) _loadVideoTimer.Elapsed -= OnTimerElapsed;
            _loadVideoTimer = null;
        }

        private async Task ExecuteChangeLanguageCommandAsync()
        {
            // The wait for the video stops while the language screen is in front, so it cannot
            // move on from there. Coming back to this screen starts it again.
            _restartTimerOnResume = _loadVideoTimer?.Enabled == true;
            StopTimer();
            LogTotalScreenActiveTimeEvent();
            EventTracker?.Log("quavozo_video_screen_change_lang_video");
            // Resets the count so the video in the new language starts again from a first play.
            NavigationServiceParameters.QuavoZo.VideoHelperScreenVideoLoopCount = 0;
            // Tells the language screen that it is choosing the video language.
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            await NavigateToAsync("SelectLanguage", NavigationLink.Simple);
        }

        protected override async Task ExecuteReloadAsync(CancellationToken cancellationToken)
        {
            await base.ExecuteReloadAsync(cancellationToken);
            // The flag is cleared before restarting, so one trip to the language screen gives at
            // most one restart.
            if (_restartTimerOnResume)
            {
                _restartTimerOnResume = false;
                StartTimer();
            }
        }

        private void LogTotalScreenActiveTimeEvent()
        {
            try
            {
                // Seconds since _screenOpenTime, rounded to two places; for example, 12.3456
                // seconds is logged as "12.35".
                var time = Math.Round((DateTime.Now - _screenOpenTime).TotalSeconds, 2).ToString();
                var customProperties = new Dictionary<string, string>
                {
                    ["Time"] = time
                };
                EventTracker?.Log("quavozo_video_screen_active_time",
                    customProperties);
            }
            catch (Exception ex)
            {
                // Passed to the error handler without awaiting it, so this method stays
                // synchronous.
                ErrorHandler.HandleErrorAsync(ex, CancellationToken.None);
            }
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Tears down the timer so it cannot navigate after the user has left. Back always goes
            // to the Dashboard, not to the previous screen.
            CleanupTimer();
            return NavigateToAsync("Dashboard", NavigationLink.Simple);
        }

        public string GetCtaButtonTitle(int quavoZoTypeId, string amount)
        {
            // Type ids 0 and 1 get the subscribe text and any other id gets the upgrade text;
            // amount fills the localized format string.
            switch (quavoZoTypeId)
            {
                case 0:
                case 1 :
                    return string.Format(LocalizationHelpers.GetString("QuavoZo_Video_Button_Text"), amount);
                default:
                    return string.Format(LocalizationHelpers.GetString("QuavoZo_Video_Button_Upgrade_Text"), amount);
            }
        }
    }
}
