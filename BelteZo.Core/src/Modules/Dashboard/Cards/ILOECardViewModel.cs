/*
 * Handles a tap on the dashboard's unemployment insurance card. A remote flag, read on each tap,
 * picks a newer or an older subscription lookup, and either one runs through the task manager with
 * a cancellation token. Both lookups log the same click event, raise the busy counter and fetch
 * subscription details. They then route by a case-insensitive status string to a policy-details,
 * video or status screen, handing data over through static navigation parameters or the navigation
 * service. Exceptions whose message is a known code get their own dialogs, and the rest go to the
 * shared error handler.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.ILOE;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using static BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    /// <summary>
    /// Card view model whose only action is the insurance command; the screen it opens depends on
    /// the remote flag and the returned subscription status.
    /// </summary>
    public class ILOECardViewModel : ViewModelBase
    {
        private readonly IILOEService _iloeService;
        private readonly IDialogService _dialogService;
        private readonly IPlatformService _platformService;
        /// <summary>
        /// Supplies both the flag that chooses the flow and, after a missing-worker failure, the
        /// profile URL to open.
        /// </summary>
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        public override string NavigationKey => "ILOEIntroduction";
        public IAsyncCommand GetInsuranceAsyncCommand { get; }

        public ILOECardViewModel
        (
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IILOEService iloeService,
            IDialogService dialogService,
            IPlatformService platformService,
            IRemoteConfigurationService remoteConfigurationService
        )
        : base(taskManagerFactory, navigationService)
        {
            _iloeService = iloeService;
            _dialogService = dialogService;
            _platformService = platformService;
            _remoteConfigurationService = remoteConfigurationService;

            // The command wraps the flag check, so both flows start from the same binding.
            GetInsuranceAsyncCommand = Command.Async(ExecuteGetInsuranceCommandAsync);
        }

        #region -- Private helpers --

        /// <summary>
        /// Reads the flag on every execution rather than once in the constructor.
        /// </summary>
        private async Task ExecuteGetInsuranceCommandAsync()
        {
            // No default is passed, so a flag that cannot be read is taken as false and, like an
            // explicit false, keeps members on the older flow. The true passed to GetKey is
            // shouldEncode.
            var enable_iloe_v2Key = FirebaseRemoteConfiguration.GetKey("enable_iloe_v2", true);
            bool isILOEV2EnabledInFirebase = await _remoteConfigurationService.GetBooleanAsync(enable_iloe_v2Key);

            if (isILOEV2EnabledInFirebase)
            {
                // TaskManager supplies the cancellation token that the chosen flow passes to the
                // service, the dialogs and the error handler.
                await TaskManager.ExecuteWithCancellationToken(ExecuteGetInsuranceAsync);
            }
            else
            {
                await TaskManager.ExecuteWithCancellationToken(ExecuteGetOldInsuranceAsync);
            }

        }

        /// <summary>
        /// Newer flow: the three finished statuses share one details screen, which receives the
        /// whole response.
        /// </summary>
        private async Task ExecuteGetInsuranceAsync(CancellationToken cancellationToken)
        {
            // Logged before the try block, so the click is recorded even when the fetch fails.
            EventTracker?.Log("unemployment_ins_card_click");
            try
            {
                // Incremented inside try and paired with the decrement in finally, so early
                // returns and handled exceptions still release the busy state.
                IncrementBusyCounter();
              
                var iloe = await _iloeService.GetILOESubscriptionDetailsV2Async(cancellationToken);

                // A null response is reported with a fixed message rather than treated as a
                // status; the return still runs the finally block.
                if (iloe == null)
                {
                    await ErrorHandler.HandleErrorAsync("[BE] NULL ILOE subscription details", cancellationToken);
                    return;
                }

                // Comparison ignores case, so "Expired" and "EXPIRED" both take this branch.
                if
                (
                    StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "SUBSCRIBED")
                    || StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "EXPIRED")
                    || StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "CANCELLED")
                )
                {
                    if (iloe.PolicyDetails != null)
                    {
                        // The details screen reads the response from this static parameter, so it
                        // must be set before navigating; it stays set until something overwrites
                        // it.
                        BelteZo.Models.NavigationServiceParameters.ILOE.PolicyDetails = iloe;
                        await NavigateToAsync("ILOEPolicyDetails");
                    }
                    else
                    {
                        await ErrorHandler.HandleErrorAsync("[BE] NULL ILOE subscription policy details", cancellationToken);
                    }
                }
                else if (StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "UNSUBSCRIBED"))
                {
                    // The list is stored as returned, null included; the video screen reads it
                    // from the static parameter.
                    BelteZo.Models.NavigationServiceParameters.ILOE.VideosList = iloe?.VideosList;
                    await NavigateToAsync("ILOEVideo");
                }
                else if
                (
                    StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "INPROGRESS")
                    || StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "RETRYING")
                    || StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "PENDINGPAYMENT")
                )
                {
                    // Pending states pass the response through the navigation service under
                    // "Subscription" instead of the static parameters.
                    NavigationService.AddParameter("Subscription", iloe);
                    await NavigateToAsync("ILOEPolicyStatus");
                }
                else
                {
                    // Reached by any status string not matched above.
                    await ErrorHandler.HandleErrorAsync("[BE] Unknown ILOE subscription status", cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // Failures are told apart by exact message text, ignoring case, not by exception
                // type.
                if (StringsHelpers.EqualsCI(ex.Message, "WorkerNotFound"))
                {
                    // Two-button dialog: "CTA_Cancel" and "UpdateMyProfile"; only an Ok result
                    // continues to the profile link.
                    var dialogResult = await _dialogService.ShowAsync
                    (
                       LocalizationHelpers.GetError("ILOEWorkderDetailsNotFoundError", true),
                       LocalizationHelpers.GetString("CTA_Cancel"),
                       LocalizationHelpers.GetString("UpdateMyProfile"),
                       false,
                       cancellationToken
                    );

                    if (dialogResult != DialogResponse.Ok)
                    {
                        return;
                    }

                    // Passes false as shouldEncode here, unlike the flag key.
                    var iloe_ministry_profile_url_key = FirebaseRemoteConfiguration.GetKey("iloe_ministry_profile_url", false);
                    string ILOE_MOL_Profile_URL = await _remoteConfigurationService?.GetStringAsync(iloe_ministry_profile_url_key);

                    // A missing or blank URL ends the handling silently, with no further message.
                    if (string.IsNullOrWhiteSpace(ILOE_MOL_Profile_URL))
                    {
                        return;
                    }

                    await _platformService?.OpenUrlAsync(ILOE_MOL_Profile_URL);
                }
                else if (StringsHelpers.EqualsCI(ex.Message, "ExternalApiFailed"))
                {
                    // Single-button notice; its result is not used, and the flow ends after it.
                    await _dialogService?.ShowAsync
                    (
                        LocalizationHelpers.GetError("ILOEExternalApiFailedError", true),
                        LocalizationHelpers.GetString("CTA_OkGotIt"),
                        cancellationToken
                    );
                }
                else
                {
                    // Every other exception goes to the shared handler unchanged.
                    await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                }
            }
            finally
            {
                DecrementBusyCounter();
            }
        }


        /// <summary>
        /// Older flow: it uses the non-V2 service call, and only SUBSCRIBED opens policy details,
        /// stored as PolicyDetails alone in OldPolicyDetails.
        /// </summary>
        private async Task ExecuteGetOldInsuranceAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("unemployment_ins_card_click");
            try
            {
                IncrementBusyCounter();

                // Same null and exception handling as the newer flow; only the status routing and
                // the stored data differ.
                var iloe = await _iloeService.GetILOESubscriptionDetailsAsync(cancellationToken);

                if (iloe == null)
                {
                    await ErrorHandler.HandleErrorAsync("[BE] NULL ILOE subscription details", cancellationToken);
                    return;
                }

                // Unlike the newer flow, EXPIRED and CANCELLED do not match here and end in the
                // unknown-status error.
                if (StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "SUBSCRIBED"))
                {
                    if (iloe.PolicyDetails != null)
                    {
                        // Only the policy part is stored, in its own static parameter read by the
                        // old details screen.
                        BelteZo.Models.NavigationServiceParameters.ILOE.OldPolicyDetails = iloe.PolicyDetails;
                        await NavigateToAsync("ILOEOldPolicyDetails");
                    }
                    else
                    {
                        await ErrorHandler.HandleErrorAsync("[BE] NULL ILOE subscription policy details", cancellationToken);
                    }
                }
                else if (StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "UNSUBSCRIBED"))
                {
                    BelteZo.Models.NavigationServiceParameters.ILOE.VideosList = iloe?.VideosList;
                    await NavigateToAsync("ILOEVideo");
                }
                else if
                (
                    StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "INPROGRESS")
                    || StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "RETRYING")
                    || StringsHelpers.EqualsCI(iloe.SubscriptionStatus, "PENDINGPAYMENT")
                )
                {
                    // The pending statuses route exactly as in the newer flow.
                    NavigationService.AddParameter("Subscription", iloe);
                    await NavigateToAsync("ILOEPolicyStatus");
                }
                else
                {
                    await ErrorHandler.HandleErrorAsync("[BE] Unknown ILOE subscription status", cancellationToken);
                }
            }
            catch(Exception ex)
            {
                // Missing-worker handling matches the newer flow: a confirm dialog, then the
                // profile URL from remote configuration if it is not blank.
                if (StringsHelpers.EqualsCI(ex.Message, "WorkerNotFound"))
                {
                    var dialogResult = await _dialogService.ShowAsync
                    (
                       LocalizationHelpers.GetError("ILOEWorkderDetailsNotFoundError", true),
                       LocalizationHelpers.GetString("CTA_Cancel"),
                       LocalizationHelpers.GetString("UpdateMyProfile"),
                       false,
                       cancellationToken
                    );

                    if (dialogResult != DialogResponse.Ok)
                    {
                        return;
                    }

                    var iloe_ministry_profile_url_key = FirebaseRemoteConfiguration.GetKey("iloe_ministry_profile_url", false);
                    string ILOE_MOL_Profile_URL = await _remoteConfigurationService?.GetStringAsync(iloe_ministry_profile_url_key);

                    if (string.IsNullOrWhiteSpace(ILOE_MOL_Profile_URL))
                    {
                        return;
                    }

                    await _platformService?.OpenUrlAsync(ILOE_MOL_Profile_URL);

                }
                else if (StringsHelpers.EqualsCI(ex.Message, "ExternalApiFailed"))
                {
                    await _dialogService?.ShowAsync
                    (
                        LocalizationHelpers.GetError("ILOEExternalApiFailedError", true),
                        LocalizationHelpers.GetString("CTA_OkGotIt"),
                        cancellationToken
                    );
                }
                else
                {
                    await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                }
            }
            finally
            {
                // Releases the busy counter raised at the start of the try block.
                DecrementBusyCounter();
            }
        }

        #endregion
    }
}
