/*
 * Drives a full-screen video screen that offers to switch on automatic renewal after a mobile
 * recharge. On start it records the open time, reads the transaction details from navigation
 * parameters and picks the default video; the language toggle swaps to a video with another
 * language code. Activating asks for confirmation and, on OK, tells the recharge service to enable
 * auto-recharge for the selected beneficiary and product; cancelling skips that call. Both paths
 * then open the in-app rating screen or go back to the recharge history tab, and they log how long
 * the screen was open, as the back button also does.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.InAppRating;
using BelteZo.Models.MobileRecharge;
using BelteZo.Models.Consts;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules.MobileRecharge
{
    /// <summary>
    /// MobileRechargeAutoRenewalVideoViewModel class
    /// </summary>
    public class MobileRechargeAutoRenewalVideoViewModel : FullScreenVideoViewModelBase
    {
        private readonly IInAppRatingService _ratingService;
        private readonly IDialogService _dialogService;
        private readonly IMobileRechargeService _mobileRechargeService;
        /// <summary>
        /// Set in StartAsync and read only by LogTotalScreenActiveTimeEvent to compute the
        /// active-time figure.
        /// </summary>
        private DateTime _screenOpenTime;

        /// <summary>
        /// Gets the ViewModel navigation key
        /// </summary>
        public override string NavigationKey => "MobileRechargeAutoRenewalVideo";

        /// <summary> Gets and sets the details of the transaction</summary>
        public MobileRechargeTransactionDetails TransactionDetails { get; set; }

        /// <summary> Gets the AsyncCommand that handles activation of auto-renewal</summary>
        public IAsyncCommand ActivateAsyncCommand { get; }

        /// <summary> Gets the AsyncCommand that handles cancellation of auto-renewal</summary>
        public IAsyncCommand CancelAsyncCommand { get; }

        #region Ctor
        /// <summary>
        /// MobileRechargeAutoRenewalVideoViewModel ctor.
        /// </summary>
        public MobileRechargeAutoRenewalVideoViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService, IInAppRatingService ratingService, IDialogService dialogService, IMobileRechargeService mobileRechargeService)
            : base(taskManagerFactory, navigationService)
        {
            _ratingService = ratingService;
            _dialogService = dialogService;
            _mobileRechargeService = mobileRechargeService;
            ActivateAsyncCommand = Command.Async(ExecuteActivateCommandAsync);
            CancelAsyncCommand = Command.Async(ExecuteCancelCommandAsync);
        }

        /// <summary>
        /// Occurs when the video starts playing.
        /// </summary>
        public override void OnPlayVideo(int length = 0)
        {
            base.OnPlayVideo(length);
            // The null-conditional call skips logging when no tracker is present; the base handler
            // has already run.
            EventTracker?.Log("v2_recharge_auto_renewal_video_started_playing", null);
        }

        /// <summary>
        /// On occurs any error when playing the video,
        /// The user can subscribe to this event to close the screen for example.
        /// </summary>
        public override void OnError()
        {
            base.OnError();
            EventTracker?.Log("v2_recharge_auto_renewal_video_load_error", null);
        }
        #endregion

        #region Overridden methods
        /// <summary>
        /// Handles a go back event from the hardware back buttons.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            // This override does not call the base implementation; a back press only logs the
            // active time and does no navigation here.
            LogTotalScreenActiveTimeEvent();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Starts the life cycle for the first time.
        /// NOTE: this function will be called only once.
        /// </summary>
        /// <param name="cancellationToken">
        /// Cancellation token which may be signaled if the start runs for too
        /// long or the app decides to stop before the start is finished.
        /// </param>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // Taken after the base start finishes, so time spent in base start is not counted as
            // active time.
            _screenOpenTime = DateTime.Now;
            TransactionDetails = NavigationService.GetParameter<MobileRechargeTransactionDetails>(
                NavigationServiceParameters.MobileRecharge.MRAutoRenewalDetails);
            // TransactionDetails is an auto-property with no notification, so the change is raised
            // by hand.
            RaisePropertyChanged(nameof(TransactionDetails));
            try
            {
                // Takes the first video flagged IsDefault; if the details, the renewal details or
                // the video list is null, the result is null.
                VideoDetails = TransactionDetails?.AutoRenewalDetails?.RenewalVideos?.AsQueryable()
                    .Where(p => p.IsDefault == true).FirstOrDefault();
                if (VideoDetails != null)
                {
                    VideoDetails = VideoDetails;
                    // Raised only when a default video exists, so the view is not told about a
                    // null video.
                    RaisePropertyChanged(nameof(VideoDetails));
                }
            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
        }

        /// <summary>
        /// Toggles the video language
        /// </summary>
        protected override Task ExecuteToggleVideoLanguageCommandAsync()
        {
            if (VideoDetails != null)
            {
                // Picks the first video whose language code differs from the current one. With
                // videos [en, fr, de], en switches to fr and fr back to en, so de is never
                // reached.
                var changedVideoDetails = TransactionDetails?.AutoRenewalDetails?.RenewalVideos?.AsQueryable()
                    .Where(p => p.LanguageCode.Equals(VideoDetails.LanguageCode) == false).FirstOrDefault();

                if (changedVideoDetails != null)
                {
                    VideoDetails = changedVideoDetails;
                    RaisePropertyChanged(nameof(VideoDetails));
                }
            }

            // Logged on every press, even when no other-language video was found and nothing
            // changed.
            EventTracker?.Log("v2_recharge_auto_renewal_video_change_language", null);
            return Task.CompletedTask;
        }
        #endregion

        #region Private functions
        /// <summary>
        /// Execute handler for the cancel command.
        /// </summary>
        private async Task ExecuteCancelCommandAsync()
        {
            // Cancelling does not call the recharge service; it goes straight to the
            // rating-or-history step.
            EventTracker?.Log("v2_recharge_auto_renewal_cancel_click", null);
            await PresentRatingOrGoToMobileRechargeHistory();
        }

        /// <summary>
        /// Execute handler for the activate command.
        /// </summary>
        private async Task ExecuteActivateCommandAsync()
        {
            // The task manager supplies the cancellation token that the dialog and the service
            // call both use.
            await TaskManager.ExecuteWithCancellationToken(async (cancellationToken) =>
            {
                await ExecuteActivateAsync(cancellationToken);
            });
        }

        private async Task ExecuteActivateAsync(CancellationToken cancellationToken)
        {
            // The localized template is filled with the renewal date as a short date in the
            // current culture, the total amount and the validity. Any null along the chain formats
            // as empty text.
            var alertmessage = string.Format(LocalizationHelpers.GetString("MR_AutoRenewal_Popup_Message"), TransactionDetails?.AutoRenewalDetails?.RenewalDate.ToShortDateString(), TransactionDetails?.AutoRenewalDetails?.TotalAmount?.Amount, TransactionDetails?.AutoRenewalDetails?.Validity);
            var title = LocalizationHelpers.GetString("CTA_No_Cancel");
            var actiontitle = LocalizationHelpers.GetString("MR_AutoRenewal_Popup_Confirm");

            var result = await _dialogService.ShowAsync(string.Empty, alertmessage, title, actiontitle, false, cancellationToken);
            // Any response other than Ok counts as declining; that logs the popup response "No"
            // and leaves the screen where it is.
            if (result == DialogResponse.Ok)
            {
                EventTracker?.Log("v2_recharge_auto_renewal_activate_click", null);
                // The beneficiary is read from navigation parameters at click time; if it is
                // absent, a null id is sent to the service.
                var selectedBeneficiary = NavigationService.GetParameter<MobileRechargeBeneficiary>(NavigationServiceParameters.MobileRecharge.SelectedBeneficiary);
                // Passing true enables auto-recharge; if this call throws, the navigation below is
                // skipped.
                await _mobileRechargeService.UpdateAutoRechargeAsync(selectedBeneficiary?.BeneficiaryId,
                                                                      TransactionDetails?.SelectedProduct?.ProductCode,
                                                                      true,
                                                                      cancellationToken);
                await PresentRatingOrGoToMobileRechargeHistory();
            }
            else
            {
                var properties = new Dictionary<string, string> { { EventKey.status, "No" } };
                EventTracker?.Log("v2_recharge_renewal_confirmation_popup_response", properties);
            }
        }

        private async Task PresentRatingOrGoToMobileRechargeHistory()
        {
            try
            {
                IncrementBusyCounter();
                // The flow is set to MobileRecharge before the rating check and changed to
                // NavigateToMobileRecharge only when the rating screen will actually open.
                NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.MobileRecharge;
                var ratingData = await TaskManager.ExecuteWithCancellationToken<ShowRatingResponse>(_ratingService.GetShowRatingAsync);
                // Comparing with true treats a null response the same as "cannot show", which
                // falls through to history.
                if (ratingData?.CanShowInApp == true)
                {
                    NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.NavigateToMobileRecharge;
                    await NavigateToAsync(NavigationKeys.InAppRating, NavigationLink.Root);
                }
                else
                {
                    await ContinueWithoutRatingAsync();
                }
            }
            catch (Exception ex)
            {
                // A failure in the rating check or in navigation falls back to the history screen.
                await EventTracker.ErrorAsync(ex);
                await ContinueWithoutRatingAsync();
            }
            finally
            {
                // Runs after either navigation or a failure, so the busy counter stays balanced
                // and active time is logged once per call.
                DecrementBusyCounter();
                LogTotalScreenActiveTimeEvent();
            }
        }

        private async Task ContinueWithoutRatingAsync()
        {
            // Recharge navigation parameters are cleared first; then the History tab is requested
            // and the main recharge screen opens as root.
            NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);
            NavigationServiceParameters.MobileRecharge.SelectedTopTab = MobileRechargeMainTabs.History;
            await NavigateToAsync(NavigationKeys.MobileRechargeMain, NavigationLink.Root);
        }

        private void LogTotalScreenActiveTimeEvent()
        {
            try
            {
                // Seconds since the screen opened, rounded to two decimals; 12.3456 seconds
                // becomes 12.35, written with the current culture's ToString.
                var totalScreenActiveTime = Math.Round((DateTime.Now - _screenOpenTime).TotalSeconds, 2);
                var properties = new Dictionary<string, string>
                {
                    { EventKey.Time, totalScreenActiveTime.ToString() }
                };
                EventTracker?.Log("v2_recharge_auto_renewal_video_screen_active_time", properties);
            }
            catch (Exception e)
            {
                // Errors are handed to the error handler instead of thrown, so the callers,
                // including a finally block, are not interrupted by logging.
                ErrorHandler.HandleErrorAsync(e, CancellationToken.None);
            }
        }
        #endregion
    }
}
