/*
 * Plays a full-screen video before the user turns off an automatic mobile recharge bundle, and
 * handles the confirm, keep and language choices. It reads the video list and the chosen bundle
 * from shared navigation parameters that the bundles list screen fills before navigating here.
 * StartAsync records the open time and picks a video by culture. The deactivate and keep commands
 * both log the time spent on screen from that mark. Confirming shows a dialog first, then turns
 * the bundle's auto recharge off and opens the payment status screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.MobileRecharge.AutomaticRechargeDeactivation
{
    public class MobileRechargeDeactivateBundleVideoViewModel : FullScreenVideoViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private readonly INavigationService _navigationService;
        private readonly IMobileRechargeService _mobileRechargeService;

        /// <summary>
        /// Marked in StartAsync and read by LogTotalScreenActiveTimeEvent, so the deactivate and
        /// keep paths both measure from this one point.
        /// </summary>
        private DateTime _screenOpenTime;

        /// <summary>
        /// Filled in StartAsync from the shared MRAutoRenewalVideoDetails parameter; the initial
        /// selection and every language toggle pick from this list.
        /// </summary>
        public IReadOnlyList<VideoDetails> DeactivateVideoDetails { get; set; }

        public IAsyncCommand DeactivatePackAsyncCommand;
        public IAsyncCommand DontDeactivatePackAsynCommmand;

        public IAsyncCommand ChangeLanguageAsyncCommand { get; private set; }

        /// <summary>
        /// Also stored as the selection origin when the language picker opens, which changes where
        /// the keep command navigates.
        /// </summary>
        public override string NavigationKey => "DeactivateRechargeBundleVideo";

        public MobileRechargeDeactivateBundleVideoViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            IUsersService usersService,
            IMobileRechargeService mobileRechargeService) : base(taskManagerFactory, navigationService)
        {
            _navigationService = navigationService;
            _dialogService = dialogService;
            _usersService = usersService;
            _mobileRechargeService = mobileRechargeService;
            ChangeLanguageAsyncCommand = Command.Async(ExecuteChangeLanguageCommandAsync);
            DeactivatePackAsyncCommand = Command.Async(ExecuteDeactivatePackCommandAsync);
            DontDeactivatePackAsynCommmand = Command.Async(ExecuteDontDeactivatePackCommmandAsync);
        }

        public override void OnPlayVideo(int length = 0)
        {
            base.OnPlayVideo(length);
            EventTracker?.Log("v2_recharge_auto_renewal_deactivate_video_started_playing");
        }

        public override void OnError()
        {
            base.OnError();
            EventTracker?.Log("v2_recharge_auto_renewal_deactivate_video_load_error");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Marked after the base start completes, so active time is counted from here.
            _screenOpenTime = DateTime.Now;

            DeactivateVideoDetails = NavigationServiceParameters.MobileRecharge.MRAutoRenewalVideoDetails;
            if (DeactivateVideoDetails.Any())
            {
                // If the culture is null - select the default one
                try
                {
                    // The bundles screen resets the culture to null before navigating here, so a
                    // fresh visit gets the entry flagged IsDefault; the result is null if no entry
                    // is flagged.
                    if (LocalizationHelpers.CurrentVideoCulture == null)
                    {
                        VideoDetails = DeactivateVideoDetails?.AsQueryable().FirstOrDefault(p => p.IsDefault == true);
                    }
                    else
                    {
                        // The culture match ignores case, so culture "AR" matches code "ar"; with
                        // culture "fr" and only "en" and "ar" entries nothing matches, and the
                        // next line falls back to "en".
                        VideoDetails = DeactivateVideoDetails?.FirstOrDefault(video => video.LanguageCode.EqualsCI(LocalizationHelpers.CurrentVideoCulture));
                        if (VideoDetails == null)
                            VideoDetails = DeactivateVideoDetails?.FirstOrDefault(video => video.LanguageCode.EqualsCI("en"));
                    }

                    if (VideoDetails != null)
                    {
                        VideoDetails = VideoDetails;
                        RaisePropertyChanged(nameof(DeactivateVideoDetails));
                    }
                }
                catch (Exception ex)
                {
                    // Selection errors are reported and not rethrown, so the screen still opens
                    // with whatever VideoDetails holds.
                    await EventTracker?.ErrorAsync(ex);
                }
            }
        }

        /// <summary>
        /// Switches to the first entry whose code differs from the current one, compared
        /// case-sensitively here. With entries [en, ar] it flips back and forth; with [en, ar, hi]
        /// it moves en to ar and ar to en, so hi is never reached this way. The change event is
        /// logged even when nothing switched.
        /// </summary>
        protected override Task ExecuteToggleVideoLanguageCommandAsync()
        {
            if (VideoDetails != null)
            {
                var videoLanguage = DeactivateVideoDetails
                        .AsQueryable()
                        .FirstOrDefault(p => p.LanguageCode.Equals(VideoDetails.LanguageCode) == false);

                if (videoLanguage != null)
                {
                    VideoDetails = videoLanguage;
                    RaisePropertyChanged(nameof(VideoDetails));
                }
            }

            EventTracker?.Log("v2_recharge_auto_renewal_deactivate_video_change_language");
            return Task.CompletedTask;
        }

        /// <summary>
        /// The command entry point; it runs the work through TaskManager so that the work receives
        /// a cancellation token.
        /// </summary>
        private async Task ExecuteDeactivatePackCommandAsync()
        {
            await TaskManager.ExecuteWithCancellationToken(ct => ExecuteDeactivatePackCommandAsync(ct));
        }

        private async Task ExecuteDeactivatePackCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Every exit, including the early return and exceptions, reaches the finally
                // block, which logs active time and releases this busy count.
                IncrementBusyCounter();
                var mobileRechargeRenewalsBundleDetails = NavigationServiceParameters.MobileRecharge.MRAutoRenewalSelectedBundle;
                EventTracker?.Log("v2_recharge_auto_renewal_video_deactivate_click");
                // Only DialogResponse.Ok counts as confirmation; any other response takes the
                // denied branch. The confirm label joins the Yes and Confirm strings with a comma.
                if (await TaskManager.ExecuteWithCancellationToken(ct => _dialogService.ShowAsync(LocalizationHelpers.GetString("MobileRecharge_AutomaticRecharges_Bundle_Deactivate_Alert"),
                                                                                  LocalizationHelpers.GetString("CTA_No_Cancel"),
                                                                                  LocalizationHelpers.GetString("CTA_Yes") + "," + LocalizationHelpers.GetString("CTA_Confirm"),
                                                                                  default, ct)) == DialogResponse.Ok)
                {
                    // With no selected bundle, the command ends after the dialog without calling
                    // the service; the finally block still runs.
                    if (mobileRechargeRenewalsBundleDetails == null) return;

                    // Passing false switches auto recharge off for this beneficiary and product;
                    // if the call throws, the catch reports it and no navigation happens.
                    await _mobileRechargeService.UpdateAutoRechargeAsync(mobileRechargeRenewalsBundleDetails?.BeneficiaryID,
                        mobileRechargeRenewalsBundleDetails?.ProductCode,
                        false,
                        cancellationToken);

                    EventTracker?.Log("v2_recharge_auto_renewal_deactivate_alert_confirm_click");

                    NavigationServiceParameters.WizardFlow = "DeactivateAutomaticRecharges";

                    await NavigateToAsync("ILOEPaymentStatus", NavigationLink.Simple);
                }
                else
                {
                    EventTracker?.Log("auto_renewal_deactivate_alert_denied");
                }
            }
            catch (Exception ex)
            {
                // Errors from the dialog, the service or navigation are reported here and not
                // rethrown.
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                LogTotalScreenActiveTimeEvent();
                DecrementBusyCounter();
            }
        }

        private async Task ExecuteChangeLanguageCommandAsync()
        {
            // Recording this screen's key as the origin means that from now on the keep command
            // opens the main screen's History tab instead of going back.
            NavigationService.AddParameter("SelectLanguage", "VideoLanguage");
            NavigationServiceParameters.MobileRecharge.MRAutoRenewalDeactivationVideoSelectionOrigin = NavigationKey;
            await NavigateToAsync("SelectLanguage", NavigationLink.Simple);
        }

        /// <summary>
        /// Logs active time first, then picks the route: with no origin recorded it goes back to
        /// the previous screen; once the language picker has set an origin, it opens the main
        /// screen on the History tab.
        /// </summary>
        private async Task ExecuteDontDeactivatePackCommmandAsync()
        {
            LogTotalScreenActiveTimeEvent();

            EventTracker?.Log("v2_recharge_auto_renewal_video_dont_deactivate_click");

            if (string.IsNullOrWhiteSpace(NavigationServiceParameters.MobileRecharge.MRAutoRenewalDeactivationVideoSelectionOrigin))
            {
                await ExecuteGoBackCommandAsync();
            }
            else
            {
                NavigationServiceParameters.MobileRecharge.SelectedTopTab = MobileRechargeMainTabs.History;

                await NavigateToAsync("MobileRechargeMain", NavigationLink.Simple);
            }
        }

        private void LogTotalScreenActiveTimeEvent()
        {
            try
            {
                // Elapsed time since StartAsync; for example, 12.3456 seconds rounds to 12.35,
                // which ToString formats with the current culture.
                var totalTime = DateTime.Now - _screenOpenTime;
                var roundedTotalTime = Math.Round(totalTime.TotalSeconds, 2);
                var paremeters = new Dictionary<string, string>
                {
                    ["Time"] = roundedTotalTime.ToString()
                };
                EventTracker?.Log("v2_recharge_auto_renewal_deactivate_video_active_time", paremeters);
            }
            catch (Exception ex)
            {
                ErrorHandler.HandleErrorAsync(ex, CancellationToken.None);
            }
        }
    }
}
