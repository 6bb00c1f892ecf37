/*
 * Drives a full-screen help video shown before a subscription is cancelled. On start it takes
 * subscription details from the shared navigation parameters or fetches them from the service. It
 * redirects to subscription management when the subscription is already inactive, and otherwise
 * picks the video matching the current video culture, else the default one. The continue command
 * calls the unsubscribe service and stores the result and a status navigation type in the shared
 * parameters before opening the status screen. The other commands log analytics events and
 * navigate to language selection, the dashboard, or back.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.QuavoZo;
using BelteZo.Models.Consts;
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class UnsubscribeVideoHelperQuavoZoViewModel : FullScreenVideoViewModelBase
    {
        private readonly IQuavoZoService _quavoZoService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        public IAsyncCommand ChangeLanguageAsyncCommand { get; private set; }
        public IAsyncCommand DoNotCancelSubscriptionCommand { get; }

        public UnsubscribeVideoHelperQuavoZoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IQuavoZoService quavoZoService,
            IDialogService dialogService)
            : base(taskManagerFactory, navigationService)
        {
            // Kept for the two-key NavigateToAsync call in ExecuteNextAsyncCommandAsync; other
            // navigation goes through base members.
            _navigationService = navigationService;
            _quavoZoService = quavoZoService;
            _dialogService = dialogService;
            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);
            DoNotCancelSubscriptionCommand = Command.Async(ExecuteOnClickDoNotCancelCommandAsync);
        }

        /// <summary>
        /// Set in StartAsync, and used by ExecuteContinueCommandAsync when the shared parameters
        /// carry no response.
        /// </summary>
        public ValuePropsQuavoZo SubscriptionDetails { get; private set; }

        public override void OnPlayVideo(int length = 0)
        {
            base.OnPlayVideo(length);
            EventTracker?.Log("Quavozo_unsubscribe_video_page_video_started");
        }

        public override void OnError()
        {
            base.OnError();
            EventTracker?.Log("Quavozo_unsubscribe_video_page_video_error");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("Quavozo_unsubscribe_video_page_open");
            await base.StartAsync(cancellationToken);
            CanContinue = true;
            // Resets the shared loop counter so each visit to this page counts video loops from
            // zero.
            NavigationServiceParameters.QuavoZo.VideoHelperScreenVideoLoopCount = 0;

            var value = NavigationServiceParameters.QuavoZo.ValuePropsResponse;
            // The property pattern matches only a non-null response whose Data is non-null and
            // inactive; a null response falls through to the fetch below.
            if (value is { Data.IsActive: false })
            {
                await NavigateToAsync(NavigationKeys.ManageSubscriptions, NavigationLink.Simple);
                return;
            }
            try
            {
                if (value == null)
                {
                    value = await _quavoZoService.GetQuavoZoDetails(cancellationToken);
                    // A null response, missing data or an unsuccessful flag all count as failure;
                    // the service's own error text is shown when present, else a localized
                    // message.
                    if (value?.Data == null || !value.Successful)
                    {
                        var response = await _dialogService.ShowAsync(
                            LocalizationHelpers.GetString("QuavoZo_Error_Dialog_Title"),
                            value?.Error ?? LocalizationHelpers.GetString("QuavoZo_Error_Dialog_Message"),
                            null, LocalizationHelpers.GetString("CTA_Ok"),
                            false, ct: cancellationToken);

                        // Only an Ok response leaves the page; otherwise execution goes on and the
                        // response is still stored below.
                        if (response == DialogResponse.Ok)
                        {
                            await ExecuteNextAsyncCommandAsync();
                        }
                    }
                }

                SubscriptionDetails = value;
                RaisePropertyChanged(nameof(SubscriptionDetails));
            }
            catch (Exception ex)
            {
                // Any exception from the fetch or the dialog is logged, then the user is sent on
                // to the unsubscribe page.
                MonitoringHelpers.LogError(ex);
                await ExecuteNextAsyncCommandAsync();
            }
            finally
            {
                // Runs after both success and failure inside the try, so the video is chosen on
                // every path except the inactive-subscription return above.
                if (LocalizationHelpers.CurrentVideoCulture != null)
                {
                    VideoDetails = SubscriptionDetails?.Data?
                        .CancellationVideos.First(video =>
                            video.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture));
                }

                // Falls back to the video flagged as default when no video culture is set yet.
                VideoDetails ??= SubscriptionDetails?.Data?.CancellationVideos.First(video => video.IsDefault);

                if (VideoDetails != null)
                {
                    // Stores the chosen language so later visits try the same video first.
                    LocalizationHelpers.CurrentVideoCulture = VideoDetails.LanguageCode;
                    RaisePropertyChanged(nameof(VideoDetails));
                }
            }
        }

        public override string NavigationKey => NavigationKeys.QuavoZo.UnsubscribeVideoHelperQuavoZo;

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Raised before any await and lowered in finally, so the counter stays balanced on
                // the early return and on errors.
                IncrementBusyCounter();
                // Prefers the response passed through the navigation parameters over the one
                // loaded in StartAsync.
                var value = NavigationServiceParameters.QuavoZo.ValuePropsResponse ?? SubscriptionDetails;
                // UserHasCanceled is nullable; only an explicit true counts, so null is treated as
                // not cancelled.
                if (!value.Data.IsActive || value.Data.UserHasCanceled == true)
                {
                    await NavigateToAsync(NavigationKeys.ManageSubscriptions, NavigationLink.Simple);
                    return;
                }

                EventTracker?.Log("Quavozo_unsubscribe_video_page_click_cta");
                var result = await _quavoZoService.Unsubscribe(cancellationToken);
                // A null or unsuccessful result leaves the user on this page with no navigation.
                if (result is { Successful: true })
                {
                    NavigationServiceParameters.QuavoZo.UnSubscribeResponseQuavoZo = result;
                    NavigationServiceParameters.WizardFlow = "UnSubscribeStatusQuavoZo";
                    // The status screen reads NavigationType: success only when the response lists
                    // previous subscriptions, otherwise the no-previous-subscription failure.
                    if (result.Data.PreviousSubscriptions.Any())
                    {
                        NavigationServiceParameters
                            .QuavoZo.NavigationType = QuavoZoStatusNavigationType.CancellationSuccess;
                    }
                    else
                    {
                        NavigationServiceParameters
                            .QuavoZo.NavigationType = QuavoZoStatusNavigationType.CancellationFailedNoPreviousSubscription;
                    }

                    await NavigateToAsync(NavigationKeys.QuavoZo.UnsubscribeStatusQuavoZo, NavigationLink.Simple);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the unsubscribe call sends the user to the status screen with
                // the system-error type.
                await MonitoringHelpers.ErrorAsync(ex);
                NavigationServiceParameters.WizardFlow = "UnSubscribeStatusQuavoZo";
                NavigationServiceParameters
                    .QuavoZo.NavigationType = QuavoZoStatusNavigationType.CancellationFailedSystemError;
                await NavigateToAsync(NavigationKeys.QuavoZo.UnsubscribeStatusQuavoZo, NavigationLink.Simple);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task ExecuteNextAsyncCommandAsync()
        {
            // Navigates from the current key to the unsubscribe page through the service held in
            // the field.
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey,
                NavigationKeys.QuavoZo.UnsubscribeQuavoZo, NavigationLink.Simple);
        }

        private async Task ExecuteChangeLanguageCommandAsync()
        {
            EventTracker?.Log("Quavozo_unsubscribe_video_page_click_change_language");
            // Added before navigating so the language page can tell that it is choosing the video
            // language.
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            await NavigateToAsync(NavigationKeys.SelectLanguage, NavigationLink.Simple);
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            EventTracker?.Log("Quavozo_unsubscribe_video_page_click_back_button");
            // Back goes to the dashboard rather than to the previous page; the do-not-cancel
            // command is the one that navigates back.
            return NavigateToAsync("Dashboard", NavigationLink.Simple);
        }

        private async Task ExecuteOnClickDoNotCancelCommandAsync()
        {
            // Keeping the subscription returns to the previous page without calling the service.
            await NavigationService.NavigateBackAsync();
        }
    }
}
