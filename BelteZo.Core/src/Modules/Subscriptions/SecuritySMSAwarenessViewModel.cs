/*
 * Shows a full-screen video that offers a security SMS subscription and records how the user
 * interacts with it. StartAsync takes the offer details from the navigation parameters, picks a
 * video for the current video culture or the default one, and only then sets CanContinue. The
 * activate command asks for confirmation with the price and, on OK, subscribes through the task
 * manager and opens the payment status screen. The other commands go to the dashboard or the
 * language selection screen. Two fields carry state between calls: the open time set in StartAsync
 * feeds the duration event, and the loop counter fed by the view is logged in Cleanup.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Consts;
using BelteZo.Models.ILOE;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Core.Modules.Subscriptions
{
    public class SecuritySMSAwarenessViewModel : FullScreenVideoViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly ISubscriptionsService _subscriptionsService;
        /// <summary>
        /// Counts video loops reported by the view through IncrementLoopCountAsyncCommand; no code
        /// here resets it, and Cleanup logs its value.
        /// </summary>
        private int _videoLoopCount;
        /// <summary>
        /// Set only when StartAsync finds offer details; otherwise it keeps its earlier value,
        /// DateTime.MinValue on a new instance, and the duration event measures from that.
        /// </summary>
        private DateTime _screenOpenTime;

        public override string NavigationKey => "SecuritySMSAwareness";
        public IAsyncCommand ChangeLanguageAsyncCommand { get; private set; }
        public IAsyncCommand ActivateAsyncCommand { get; private set; }
        public IAsyncCommand DoItLaterAsyncCommand { get; private set; }
        public IAsyncCommand IncrementLoopCountAsyncCommand { get; private set; }
        /// <summary>
        /// Cleared in Cleanup; ExecuteActiveCommandAsync reads it through null-conditionals, so a
        /// null value gives an empty title and amount instead of throwing.
        /// </summary>
        public SecuritySmsAwarenessDetails AwarenessDetails { get; protected set; }

        public SecuritySMSAwarenessViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            ISubscriptionsService subscriptionsService) : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _subscriptionsService = subscriptionsService;
            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);
            ActivateAsyncCommand = Command.Async(ExecuteActiveCommandAsync);
            DoItLaterAsyncCommand = Command.Async(ExecuteDoItLaterAsyncCommand);
            IncrementLoopCountAsyncCommand = Command.Async(IncrementLoopCount);
        }

        /// <summary>
        /// Clearing the details before logging is harmless, because the loop count event does not
        /// read them.
        /// </summary>
        public override void Cleanup()
        {
            AwarenessDetails = null;
            LogLoopCount();
            base.Cleanup();
        }

        public override void OnPlayVideo(int length = 0)
        {
            // Always passes 0 to the base, whatever length the caller gives.
            base.OnPlayVideo(0);
            EventTracker?.Log("security_sms_awareness_video_start");
        }

        /// <summary>
        /// Logs the time spent on the screen and does not call the base, so this override performs
        /// no navigation.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            LogTotalScreenActiveTimeEvent();
            return Task.CompletedTask;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            var awarenessDetails = NavigationServiceParameters.SecuritySmsAwarenessDetails;
            // Without details the method returns before logging the open event or setting
            // CanContinue, so the screen stays unable to continue.
            if (awarenessDetails is null)
            {
                return;
            }

            EventTracker?.Log("security_sms_awareness_screenopen");
            _screenOpenTime = DateTime.Now;
            AwarenessDetails = awarenessDetails;
            RaisePropertyChanged(nameof(AwarenessDetails));

            try
            {
                VideoDetails videoDetails = null;

                // Tries a case-insensitive language match first. With videos "en" (default) and
                // "ar", culture "ar" selects "ar" and culture "fr" falls back to "en".
                if (LocalizationHelpers.CurrentVideoCulture != null)
                {
                    videoDetails = AwarenessDetails.Videos?.AsQueryable().Where(p => p.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture)).FirstOrDefault();
                }

                if (videoDetails is null)
                {
                    videoDetails = AwarenessDetails.Videos?.AsQueryable().Where(p => p.IsDefault == true).FirstOrDefault();
                }

                if (videoDetails is not null)
                {
                    // Writes the chosen language back to the shared video culture, so the fallback
                    // choice becomes the current one for later screens.
                    LocalizationHelpers.CurrentVideoCulture = videoDetails.LanguageCode;
                    VideoDetails = videoDetails;
                    RaisePropertyChanged(nameof(VideoDetails));
                }
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }

            CanContinue = true;
        }

        private Task IncrementLoopCount()
        {
            _videoLoopCount++;
            return Task.CompletedTask;
        }

        private void LogLoopCount()
        {
            var eventData = new Dictionary<string, string>()
            {
                 { "VideoLoopCount", $"{_videoLoopCount}" }
            };

            EventTracker?.Log("security_sms_awareness_video_loop_count", eventData);
        }

        private async Task ExecuteActiveCommandAsync()
        {
            var title = AwarenessDetails?.Content?.Title;
            var activateMessage = LocalizationHelpers.GetString("SecuritySmsAwareness_Activate_Message");
            // Currency "USD" and Amount 5 give "USD 5", shown before the localized message;
            // missing values leave empty parts around the space.
            var amount = $"{AwarenessDetails?.Amount?.Currency} {AwarenessDetails?.Amount?.Amount}";
            var dismissText = LocalizationHelpers.GetString("CTA_NotNow");
            var activateText = LocalizationHelpers.GetString("SecuritySmsAwareness_Activate");

            var response = await _dialogService.ShowAsync(title, (amount + " " + activateMessage), dismissText, activateText, false, CancellationToken.None);

            EventTracker?.Log("security_sms_awareness_subscribe");
            // Any response other than Ok, including closing the dialog, is logged as not now.
            if (response == DialogResponse.Ok)
            {
                EventTracker?.Log("security_sms_awareness_subscribe_confirm");
                await ExecuteSubscribeCommandAsync();
            }
            else
            {
                EventTracker?.Log("security_sms_awareness_notnow");
            }
        }

        private async Task ExecuteChangeLanguageCommandAsync()
        {
            // Logs the duration before leaving, so it covers the time up to this navigation.
            LogTotalScreenActiveTimeEvent();
            EventTracker?.Log("security_sms_awareness_video_change_language");
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            await NavigateToAsync("SelectLanguage", NavigationLink.Simple);
        }

        private async Task ExecuteDoItLaterAsyncCommand()
        {
            EventTracker?.Log("security_sms_awareness_skip");
            await NavigateToAsync("Dashboard", NavigationLink.Simple);
        }

        private Task ExecuteSubscribeCommandAsync()
        {
            // The lambda passes the task manager's token to the overload that does the work.
            return TaskManager.ExecuteWithCancellationToken((ct) => ExecuteSubscribeCommandAsync(ct));
        }

        /// <summary>
        /// Runs under the task manager's cancellation token. A call while busy returns before the
        /// try; after that, an early return or an error still passes through the finally block, so
        /// the busy counter is decremented once for its increment.
        /// </summary>
        private async Task ExecuteSubscribeCommandAsync(CancellationToken cancellationToken)
        {
            if (IsBusy)
            {
                return;
            }

            try
            {
                EventTracker.Log("security_sms_awareness_subscribe");
                IncrementBusyCounter();

                var allSubscriptions = await _subscriptionsService.GetUserSubscriptionsAsync(cancellationToken);
                // Takes the first subscription whose Code equals "T" exactly, with case-sensitive
                // Equals; with no match the method returns silently and the finally block still
                // clears the busy state.
                var subscription = allSubscriptions.AsQueryable().Where(s => s.Code.Equals("T")).FirstOrDefault();

                if (subscription is null)
                {
                    return;
                }

                var result = await _subscriptionsService.SubscribeToSMSThroughAwarenessAsync(subscription, cancellationToken);
                if (result is not null)
                {
                    // Both parameters are set before navigating so the payment status screen can
                    // read the flow name and the response; a null result goes on to the generic
                    // error dialog.
                    NavigationServiceParameters.WizardFlow = "SecuritySMSAwareness";
                    NavigationServiceParameters.ILOE.PaymentResponse = result;
                    await NavigateToAsync("ILOEPaymentStatus", NavigationLink.Simple);
                    return;
                }

                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError("Generic"), cancellationToken);
            }
            catch (Exception ex)
            {
                // Every exception from the service calls, cancellation included, goes to the
                // shared error handler.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private void LogTotalScreenActiveTimeEvent()
        {
            try
            {
                // Seconds since the screen opened, rounded to two places, so 12.3456 becomes
                // 12.35; ToString uses the current culture, so the decimal separator can vary.
                var totalScreenActiveTime = Math.Round((DateTime.Now - _screenOpenTime).TotalSeconds, 2);
                var eventData = new Dictionary<string, string>()
                {
                    { "Time", totalScreenActiveTime.ToString() }
                };

                EventTracker?.Log("security_sms_awareness_video_duration", eventData);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleErrorAsync(ex, CancellationToken.None);
            }
        }
    }
}
