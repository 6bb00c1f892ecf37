/*
 * Runs the full-screen QuavoZo onboarding video. StartAsync loads the cached user profile and
 * takes the value-props response passed in through NavigationServiceParameters. It picks the video
 * whose language matches LocalizationHelpers.CurrentVideoCulture and otherwise the one flagged as
 * default; when the response holds no videos it shows an error dialog instead. The cached user
 * supplies the properties of the play event. The time StartAsync finishes is kept so that leaving
 * by back or change language logs how long the screen was open. Continue, back and a video load
 * error all lead to the OnboardingQuavoZo screen.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.Monitoring;
using System.Collections.Generic;
using BelteZo.Models.Api;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Core.Modules.QuavoZo
{
    /// <summary>
    /// "OnBoardingVideoHelperQuavoZoViewModel" to help the user understand the RENMETIX card features.
    /// </summary>
    public class OnBoardingVideoHelperQuavoZoViewModel : FullScreenVideoViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Set in StartAsync's finally block and holds the default DateTime until then; the
        /// active-time event measures from this moment.
        /// </summary>
        private DateTime _screenOpenTime;
        /// <summary>
        /// Null until StartAsync reads it from the user cache; OnPlayVideo skips its event while it
        /// is null.
        /// </summary>
        private UserProfile _currentUser;

        public IAsyncCommand ReplayVideoAsyncCommand { get; private set; }
        public IAsyncCommand ChangeLanguageAsyncCommand { get; private set; }
        public ValuePropsQuavoZo SubscriptionDetails { get; private set; }
        public override string NavigationKey => "OnboardingVideoHelperQuavoZo";


        public OnBoardingVideoHelperQuavoZoViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IDialogService dialogService,
                IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _usersService = usersService;
            ReplayVideoAsyncCommand = Command.Async(ExecuteReplayVideoCommandAsync);
            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);
        }

        public override void OnPlayVideo(int length = 0)
        {
            // The length argument is dropped and 0 is passed to the base class in every call.
            base.OnPlayVideo(0);
            if (_currentUser != null)
            {
                // Null profile fields are sent as empty strings, so all three keys are present in
                // the event.
                var props = new Dictionary<string, string>
                {
                    { "nationality", _currentUser.Nationality ?? "" },
                    { "corporate_id", _currentUser.CorporateId ?? "" },
                    { "language", _currentUser.DraraRixLanguage ?? "" }
                };
                EventTracker?.Log("quavozo_enroll_screen_video_started", props);
            }
        }

        public override void OnError()
        {
            base.OnError();
            MonitoringHelpers.LogEvent("quavozo_landing_page_video_load_error", null);
            // Not awaited: the error hook returns at once while navigation to OnboardingQuavoZo
            // runs on its own, so a video that fails to load moves straight on to the next screen.
            ExecuteContinueCommandAsync(CancellationToken.None).FireAndForgetSafeAsync();
        }

        /// <summary>
        /// Method called when the navigation is completed and ViewModel start is called.
        /// </summary>
        /// <returns>Fire and Forget Task</returns>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            _currentUser = await _usersService.GetUserProfileFromCacheAsync(cancellationToken).ConfigureAwait(false);
            // Set before any lookup, so continue stays enabled even when the data is missing or an
            // exception is caught.
            CanContinue = true;
            try
            {
                IncrementBusyCounter();
                var value = NavigationServiceParameters.QuavoZo.ValuePropsResponse;
                // A null Data makes the whole expression null, and null is not false, so only a
                // missing response or an empty video list reaches the error dialog.
                if (value is null || value.Data?.OnBoardingVideos.Any() is false)
                {
                    var title = LocalizationHelpers.GetString("QuavoZo_Error_Dialog_Title");
                    var message = LocalizationHelpers.GetString("QuavoZo_Error_Subscription_Dialog_Message");
                    var cta = LocalizationHelpers.GetString("CTA_Ok");
                    // Navigation to OnboardingQuavoZo happens only when the dialog returns Ok;
                    // either way the method returns, though the finally block still runs.
                    var dialogRes = await _dialogService.ShowAsync(title, message, cta, false, cancellationToken);
                    if (dialogRes == DialogResponse.Ok)
                        await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "OnboardingQuavoZo", NavigationLink.Simple);

                    return;
                }
                SubscriptionDetails = value;
                // Evaluates to true unless the list is known to be empty, which the check above
                // has already ruled out.
                if (!(SubscriptionDetails?.Data?.OnBoardingVideos.Any() is false))
                    RaisePropertyChanged("SubscriptionDetails");
            }
            catch (Exception e)
            {
                MonitoringHelpers.LogError(e);
                // Any exception while reading the data is logged, and the user is then sent to the
                // dashboard.
                await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "Dashboard", NavigationLink.Simple);
            }
            finally
            {
                DecrementBusyCounter();
                // Also runs after the early return and after the catch; if SubscriptionDetails was
                // never set, both video lookups below yield null and no video is selected.
                _screenOpenTime = DateTime.Now;
                if (LocalizationHelpers.CurrentVideoCulture != null)
                {
                    // When no video matches the current culture this stays null, so the default
                    // video below is used instead.
                    VideoDetails = SubscriptionDetails?.Data?.OnBoardingVideos.First(video => video.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture));
                }
                if (VideoDetails == null)
                {
                    // Falls back to the default video; with none VideoDetails stays null.
                    VideoDetails = SubscriptionDetails?.Data?.OnBoardingVideos.First(video => video.IsDefault);
                }
                if (VideoDetails != null)
                {
                    // Writes the chosen language code back, so a culture that was null takes the
                    // default video's code.
                    LocalizationHelpers.CurrentVideoCulture = VideoDetails?.LanguageCode;
                    RaisePropertyChanged("VideoDetails");
                }
            }
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                await NavigateToAsync("OnboardingQuavoZo", NavigationLink.Simple);
            }
            catch (Exception e)
            {
                await EventTracker.ErrorAsync(e);
                // Reports the exception first, then shows its full text to the user.
                await _dialogService.ShowAsync(e.ToString(), "OK", cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
        private Task ExecuteReplayVideoCommandAsync()
        {
            return Task.CompletedTask;
        }

        private async Task ExecuteChangeLanguageCommandAsync()
        {
            LogTotalScreenActiveTimeEvent();
            EventTracker?.Log("quavozo_onboarding_screen_change_lang_video");
            // The parameter is added before NavigateToAsync so it is already in place when that
            // navigation runs.
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            await NavigateToAsync("SelectLanguage", NavigationLink.Simple);
        }
        private void LogTotalScreenActiveTimeEvent()
        {
            try
            {
                // Seconds since _screenOpenTime, rounded to two places: a screen opened at
                // 10:00:00 and left at 10:00:12.3456 gives 12.35.
                var totalActiveTimeCalculated = Math.Round((DateTime.Now - _screenOpenTime).TotalSeconds, 2);
                var param = new Dictionary<string, string> { { "Time", $"{totalActiveTimeCalculated}" } };
                EventTracker?.Log("quavozo_onboarding_screen_active_time", param);
            }
            catch (Exception e)
            {
                // Not awaited, and the catch keeps a logging failure from propagating to the
                // navigating caller.
                ErrorHandler.HandleErrorAsync(e, CancellationToken.None);
            }
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Logs the active time first, then returns to OnboardingQuavoZo, the same target that
            // continue uses.
            LogTotalScreenActiveTimeEvent();
            return NavigateToAsync("OnboardingQuavoZo", NavigationLink.Simple);
        }
    }
}
