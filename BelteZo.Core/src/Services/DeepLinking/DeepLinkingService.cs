/*
 * Turns an incoming deep-link string into in-app navigation. HandleDeepLinkAsync strips the scheme
 * prefixes, takes the first path segment and hands off to one private helper per feature. Each
 * helper reads the cached user profile, remote configuration or a backend service, and writes its
 * choices into static NavigationServiceParameters fields, Globals or the navigation service's
 * parameter store. It then calls NavigateToAsync from the current navigation key, mostly as a Root
 * link, so those values must be set before that call. Exceptions that escape a helper reach the
 * single catch in HandleDeepLinkAsync, which logs them and applies the caller's fallback or opens
 * the dashboard; the stored DeepLink is cleared afterwards on every path.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Core.Services.ILOE;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.BillPayments;
using BelteZo.Models.QuavoZo;
using BelteZo.Models.Consts;
using BelteZo.Models.ILOE.ILOEOld;
using BelteZo.Models.KYC;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Services.DeepLinking
{
    /// <summary>
    /// Keeps no per-link state in its own fields. Everything a destination screen needs is handed
    /// over through NavigationServiceParameters, Globals or AddParameter on the navigation service.
    /// </summary>
    public class DeepLinkingService : IDeepLinkingService
    {
        #region Constructor and Private members

        /// <summary>
        /// Number of days that must pass after the stored login video timestamp before a money
        /// transfer link shows the gold incentive video. The comparison is strictly greater, so
        /// exactly 2.0 days does not qualify.
        /// </summary>
        private const int TIME_TO_SHOW_GOLD_INCENTIVE_VIDEO = 2;

        private readonly IEventTrackingManager _eventTrackingManager;
        private readonly IUsersService _usersService;
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly INavigationService _navigationService;
        private readonly IILOEService _iloeService;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly IDialogService _dialogService;
        private readonly IErrorHandler _errorHandler;
        private readonly IPlatformService _platformService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly IBillPaymentsService _billPaymentsService;
        private readonly IQuavoZoService _quavoZoService;
        /// <summary>
        /// Read only by the gold incentive check, for the login video timestamp and the
        /// incentive-video watched flag.
        /// </summary>
        private readonly ISecureStorage _secureStorage;

        public DeepLinkingService(ITaskManagerFactory taskManagerFactory,
                                  INavigationService navigationParametersService,
                                  IUsersService usersService,
                                  IMobileRechargeService mobileRechargeService,
                                  IILOEService iloeService,
                                  IPlatformService platformService,
                                  IRemoteConfigurationService remoteConfigurationService,
                                  IEventTrackingManager eventTrackingManager,
                                  ISubscriptionsService subscriptionsService,
                                  IDialogService dialogService,
                                  IMoneyTransferService moneyTransferService,
                                  IBillPaymentsService billPaymentsService,
                                  IQuavoZoService quavoZoService,
                                  ISecureStorage secureStorage)
        {
            _mobileRechargeService = mobileRechargeService;
            _navigationService = navigationParametersService;
            _usersService = usersService;
            _eventTrackingManager = eventTrackingManager;
            _iloeService = iloeService;
            _subscriptionsService = subscriptionsService;
            _dialogService = dialogService;
            _platformService = platformService;
            _remoteConfigurationService = remoteConfigurationService;
            // Only the error handler is taken from the factory. The null-conditional chain leaves
            // it null when the factory or its Get result is null.
            _errorHandler = taskManagerFactory?.Get()?.ErrorHandler;
            _moneyTransferService = moneyTransferService;
            _billPaymentsService = billPaymentsService;
            _quavoZoService = quavoZoService;
            _secureStorage = secureStorage;
        }

        #endregion

        #region Methods

        /// <summary>
        /// behaviour decides what happens on failure. When it is null the dashboard opens;
        /// otherwise it can show the error, navigate to its NavigateTo key, both, or neither. On
        /// success every branch ends in a navigation, except where a helper below chooses to stay
        /// on the current screen.
        /// </summary>
        public async Task HandleDeepLinkAsync(string deepLink, CancellationToken cancellationToken, DeepLinkFallbackBehaviour behaviour = null)
        {
            // Reset so a key left by an earlier link is not read as this one. Branches that want
            // it set it just before navigating. Branches that don't, such as donations and the
            // dashboard fallbacks, leave it empty.
            NavigationServiceParameters.DeepLinkedNavigationKey = string.Empty;
            string module = deepLink;
            try
            {
                module = module
                            .Replace("https://", string.Empty)
                            .Replace("http://", string.Empty)
                            .Replace("drararix://", string.Empty)
                            .TrimStart('/')
                            .Trim();
                // A link that was empty or only a scheme opens the dashboard as a root page.
                if (module?.Trim()?.Length == 0)
                {
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.Dashboard, NavigationLink.Root);
                    return;
                }

                // Any link containing "hr" under ContainsCI is logged as an announcement
                // notification, whatever branch then handles it. Logging does not stop the normal
                // routing below.
                if (module.ContainsCI("hr"))
                {
                    _eventTrackingManager.Log(EventNames.HR.hr_announcements_notification);
                }

                // Only the first segment picks the feature. Sub-paths are checked later inside the
                // helpers against the whole module string, so "moneytransfer/c3toc3/" with a
                // trailing slash does not match "moneytransfer/c3toc3".
                string firstModule = module.Split('/', StringSplitOptions.RemoveEmptyEntries)[0];
                if (string.IsNullOrWhiteSpace(firstModule))
                {
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.Dashboard, NavigationLink.Root);
                    return;
                }

                // Each literal has its leading slash trimmed before the comparison, so the segment
                // is compared with "moneytransfer". Every branch below follows the same pattern.
                if (firstModule.EqualsCI("/moneytransfer".TrimStart('/')))
                {
                    await NavigateToMoneyTransferModuleAsync(module, cancellationToken);
                }
                else if (firstModule.EqualsCI("/mobilerecharge".TrimStart('/')))
                {
                    await NavigateToMobileRechargeModuleAsync(module, cancellationToken);
                }
                else if (firstModule.EqualsCI("/salaryadvance".TrimStart('/')))
                {
                    // Salary advance is only reachable for the "DirectUser" role; every other role
                    // lands on the dashboard.
                    if (NavigationServiceParameters.Configuration.UserRole.EqualsCI("DirectUser"))
                    {
                        await NavigateToSalaryAdvanceModuleAsync(module, cancellationToken);
                    }
                    else
                    {
                        await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.Dashboard, NavigationLink.Root);
                    }
                }
                else if (firstModule.EqualsCI("/ewa".TrimStart('/')))
                {
                    // For EWA, roles other than "DirectUser" still get a feature screen, the
                    // eligibility check page, rather than the dashboard.
                    if (NavigationServiceParameters.Configuration.UserRole.EqualsCI("DirectUser"))
                    {
                        await NavigateToEWAModuleAsync(module, cancellationToken);
                    }
                    else
                    {
                        await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.EWA.EWAEligibilityCheck, NavigationLink.Root);
                    }
                }
                else if (firstModule.EqualsCI("/billpayments".TrimStart('/')))
                {
                    await NavigateToBillPaymentsModuleAsync(module);
                }
                else if (firstModule.EqualsCI("/spendpolicies".TrimStart('/')))
                {
                    // The target is recorded as the deep-linked key before navigating, the same
                    // order the helpers use.
                    NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.OnlinePurchaseLimits;
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.OnlinePurchaseLimits, NavigationLink.Root);
                }
                else if (firstModule.EqualsCI("/iloe".TrimStart('/')))
                {
                    // The remote configuration flag enable_iloe_v2 chooses between the V2
                    // subscription API and the older one. Both helpers map statuses to screens and
                    // handle the same two error messages.
                    string supportILOEv2RemoteConfigKey = FirebaseRemoteConfiguration.GetKey("enable_iloe_v2", true);
                    bool supportILOEv2 = await _remoteConfigurationService?.GetBooleanAsync(supportILOEv2RemoteConfigKey);
                    if (supportILOEv2)
                    {
                        await NavigateToILOEModuleAsync(cancellationToken);
                    }
                    else
                    {
                        await NavigateToOldILOEModuleAsync(cancellationToken);
                    }
                }
                else if (firstModule.EqualsCI("/pinreveal".TrimStart('/')))
                {
                    // PIN reveal routing depends on the cached profile's PIN block date and
                    // identification state.
                    await ShowAtmPinAsync(cancellationToken);
                }
                else if (firstModule.EqualsCI("/transactions".TrimStart('/')))
                {
                    NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.Transactions;
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.Transactions, NavigationLink.Root);
                }
                else if (firstModule.EqualsCI("/securityalerts".TrimStart('/')))
                {
                    await NavigateToSecurityAlertsAsync(cancellationToken);
                }
                else if (firstModule.EqualsCI("/profile".TrimStart('/')))
                {
                    NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.Profile;
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.Profile, NavigationLink.Root);
                }
                else if (firstModule.EqualsCI("/kyc".TrimStart('/')))
                {
                    await StartKYCFlow(cancellationToken);
                }
                else if (firstModule.EqualsCI("/donations".TrimStart('/')))
                {
                    // Donations set no DeepLinkedNavigationKey, so it stays empty from the reset
                    // at the top.
                    await StartDonationsFlowAsync(cancellationToken);
                }
                else if (firstModule.EqualsCI("/nol".TrimStart('/')))
                {
                    await StartNolFlowAsync(module, cancellationToken);
                }
                else if (firstModule.EqualsCI("/quavozo".TrimStart('/')))
                {
                    await StartQuavoZoFlowAsync(module, cancellationToken);
                }
                else
                {
                    // An unrecognised first segment opens the dashboard instead of failing.
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.Dashboard, NavigationLink.Root);
                }
            }
            catch (Exception ex)
            {
                // Every exception that escapes a branch is logged first, whatever fallback
                // follows.
                await _eventTrackingManager.ErrorAsync(ex);
                // With a behaviour, both actions are optional: ShowError false plus a blank
                // NavigateTo means nothing is shown and no navigation happens. Without a
                // behaviour, the dashboard opens.
                if (behaviour != null)
                {
                    if (behaviour.ShowError)
                        await _errorHandler.HandleErrorAsync(ex, cancellationToken);
                    if (!string.IsNullOrWhiteSpace(behaviour.NavigateTo))
                    {
                        NavigationServiceParameters.DeepLinkedNavigationKey = behaviour.NavigateTo;
                        await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, behaviour.NavigateTo, NavigationLink.Root);
                    }
                }
                else
                {
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.Dashboard, NavigationLink.Root);
                }
            }
            finally
            {
                // Runs after success, early return and failure alike, so the pending deep link is
                // consumed once and not replayed.
                NavigationServiceParameters.DeepLink = string.Empty;
            }
        }

        /// <summary>
        /// The flag is read outside the try, so a remote configuration failure propagates to
        /// HandleDeepLinkAsync and its fallback. Failures inside the try are only logged, and the
        /// user stays on the current screen.
        /// </summary>
        private async Task StartNolFlowAsync(string module, CancellationToken cancellationToken)
        {
            string isNolEnabledKey = FirebaseRemoteConfiguration.GetKey("enable_nol_bottom_nav", true);
            bool isNolEnabled = await _remoteConfigurationService.GetBooleanAsync(isNolEnabledKey);
            try
            {
                if (isNolEnabled)
                {
                    var beneficiaries = await _billPaymentsService.GetNolRechargeDetailsAsync(cancellationToken);
                    // A null result and an empty list are treated alike: the user is sent to enter
                    // a first Nol card.
                    if ((beneficiaries?.Count() ?? 0) == 0)
                    {
                        NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.NOL.EnterNewNolCardDetails;
                        await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.NOL.EnterNewNolCardDetails, NavigationLink.Root);
                        return;
                    }
                    else
                    {
                        // The default tab is Nol; only the exact path "nol/status" selects the
                        // Status tab.
                        NavigationServiceParameters.Nol.SelectedTopTab = NolRechargeMainTabs.Nol;
                        if (module.EqualsCI("/nol/status".TrimStart('/')))
                        {
                            NavigationServiceParameters.Nol.SelectedTopTab = NolRechargeMainTabs.Status;
                        }
                        NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.NOL.NolRechargeMain;
                        await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.NOL.NolRechargeMain, NavigationLink.Root);
                        return;
                    }
                }
                else
                {
                    // With the Nol flag off, the link opens the bill payments main screen on the
                    // All Bills tab instead.
                    NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.AllBills;
                    if (module.EqualsCI("/billpayments/status".TrimStart('/')))
                    {
                        NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.BillStatus;
                    }
                    NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.BillPaymentsMain;
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.BillPaymentsMain, NavigationLink.Root);
                }
            }
            catch (Exception exception)
            {
                await _eventTrackingManager.ErrorAsync(exception);
            }
        }

        private async Task StartDonationsFlowAsync(CancellationToken cancellationToken)
        {
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.Donation.Donations, NavigationLink.Root);
        }

        /// <summary>
        /// Starts as International on MoneyTransferMain. Sub-paths and the experiment checks below
        /// may replace destinationKey, and the last navigation at the end uses whatever key
        /// remains.
        /// </summary>
        private async Task NavigateToMoneyTransferModuleAsync(string module, CancellationToken cancellationToken)
        {
            string destinationKey = NavigationKeys.MoneyTransferMain;
            NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.International;

            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            // "moneytransfer/c3toc3" applies to every role and also switches the destination to
            // C3ToC3, which excludes both the gold incentive and stories paths below. The
            // beneficiary and referral sub-paths apply only when the role is not
            // "ExchangeHouseUser".
            if (module.EqualsCI("/moneytransfer/c3toc3".TrimStart('/')))
            {
                NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.C3ToC3;
                destinationKey = "DirectTransferMain";
            }
            else if (!userProfile.Role.EqualsCI("ExchangeHouseUser"))
            {
                if (module.EqualsCI("/moneytransfer/beneficiary".TrimStart('/')))
                {
                    // The beneficiary flow does its own navigation, so nothing below runs.
                    await StartNewMoneyTransferBeneficiaryFlowAsync(cancellationToken);
                    return;
                }
                else if (module.EqualsCI("/moneytransfer/referralprogram".TrimStart('/')))
                {
                    destinationKey = NavigationKeys.ReferralProgramInvite;
                }
            }

            // The gold incentive path needs three things: helper eligibility, zero money transfers
            // so far, and a destination that is not C3ToC3. Otherwise the MT stories experiment
            // may take over.
            if (MoneyTransferHelpers.GetGoldIncentiveEligibility() && userProfile.MoneyTransferTransactionsCount == 0 && NavigationServiceParameters.MoneyTransfer.Destination != MoneyTransferDestination.C3ToC3)
            {
                try
                {
                    string loginVideoWatchedTimestamp = await _secureStorage.GetAsync("LoginVideoWatchedTimeStamp").ConfigureAwait(false);
                    bool goldIncentiveVideoWatched = await _secureStorage.GetBooleanAsync("IsMTGoldIncentiveVideoWatched", false);

                    // With no login video timestamp and the incentive video not yet watched, the
                    // incentive video opens as a modal, and the method returns without the final
                    // navigation.
                    if (loginVideoWatchedTimestamp == null && !goldIncentiveVideoWatched)
                    {
                        await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.MoneyTransfer.MoneyTransferGoldIncentiveVideo, NavigationLink.Modal);
                        return;
                    }
                    else
                    {
                        // The stored timestamp is parsed back for the elapsed-days check. For
                        // example, a timestamp 3 days old gives TotalDays 3 > 2, and with the
                        // incentive video unwatched the modal opens. A timestamp 1 day old, or one
                        // in the future, goes to the Beneficiaries tab instead.
                        DateTime loginVideoWatchedDateTime = DateTime.Parse(loginVideoWatchedTimestamp);
                        TimeSpan timeElapsed = DateTime.Now - loginVideoWatchedDateTime;

                        if (loginVideoWatchedDateTime < DateTime.Now && timeElapsed.TotalDays > TIME_TO_SHOW_GOLD_INCENTIVE_VIDEO && !goldIncentiveVideoWatched)
                        {
                            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.MoneyTransfer.MoneyTransferGoldIncentiveVideo, NavigationLink.Modal);
                            return;
                        }
                        else
                        {
                            // Selects the Beneficiaries tab on the international screen before
                            // opening MoneyTransferMain.
                            NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
                            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.MoneyTransferMain, NavigationLink.Root);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Errors in this block are logged. The method then goes on to the final
                    // navigation with the current destinationKey.
                    await _eventTrackingManager.ErrorAsync(e);
                }
            }
            else if (NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled && NavigationServiceParameters.MoneyTransfer.Destination != MoneyTransferDestination.C3ToC3)
            {
                // Both guided walkthrough flags are set to false before the stories destination is
                // chosen.
                Globals.GuidedWalkthrough.IsShownInMTMainScreen = false;
                Globals.GuidedWalkthrough.IsShownInSelectMethodScreen = false;

                // The experiment picks the stories video, select-method or main screen. A corridor
                // whose Code3 equals the user's nationality is then passed as SelectedCountry, and
                // the add-beneficiary start time is recorded.
                destinationKey = await GetDestinationKeyForMTStoriesExperiment(userProfile);
                var corridors = await _moneyTransferService?.GetMoneyTransferCorridorsAsync(cancellationToken);
                var anyCorridorForNationality = corridors?.First(c => c.Code3 == userProfile?.Nationality);
                // A blank nationality, or no corridor found, replaces the key with country
                // selection. CountrySelectionOrigin then points back at the beneficiaries screen.
                if (!string.IsNullOrWhiteSpace(userProfile?.Nationality) && anyCorridorForNationality != null)
                {
                    _navigationService?.AddParameter(NavigationServiceParameters.SelectedCountry, anyCorridorForNationality);
                    Globals.MoneyTransfer.AddBeneficiaryStartTime = DateTime.Now;
                }
                else
                {
                    NavigationServiceParameters.CountrySelectionOrigin = NavigationKeys.MoneyTransferBeneficiaries;
                    NavigationServiceParameters.SelectCountryTransferType = "MoneyTransferBeneficiary";
                    destinationKey = NavigationKeys.MoneyTransfer.MoneyTransferCountrySelection;
                }

                // Reports stories eligibility together with the experiment group name.
                var parameters = new Dictionary<string, string>
                {
                    {"GroupName", NavigationServiceParameters.MoneyTransfer.MTStoriesExperimentGroup }
                };
                MonitoringHelpers.LogEvent("v3_mt_stories_eligibility", parameters);
            }

            // Every path that did not return earlier ends here with the chosen key as a Root
            // navigation.
            NavigationServiceParameters.DeepLinkedNavigationKey = destinationKey;
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, destinationKey, NavigationLink.Root);
        }

        /// <summary>
        /// Users with zero international beneficiaries get identifier
        /// AddBeneficiary_SelectMethod_1, others AddBeneficiary_Main. The video config for that
        /// identifier is stored for the stories screen. When it is non-null, the stories video key
        /// is returned; otherwise the select-method or main screen that matches the identifier is
        /// returned.
        /// </summary>
        private async Task<string> GetDestinationKeyForMTStoriesExperiment(UserProfile userProfile)
        {
            var identifier = userProfile.MTInternationalBeneficiaryCount == 0 ? "AddBeneficiary_SelectMethod_1" : "AddBeneficiary_Main";
            NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig = await MoneyTransferHelpers.GetVideoConfigForMTStories(identifier);

            if (NavigationServiceParameters.MoneyTransfer.MTStoryVideoConfig != null)
                return NavigationKeys.MoneyTransfer.MoneyTransferStoriesVideo;
            else
                return identifier.EqualsCI("AddBeneficiary_SelectMethod_1") ? NavigationKeys.MoneyTransferSelectMethod : NavigationKeys.MoneyTransferMain;
        }

        /// <summary>
        /// The eligibility helper receives the cached profile and navigates on its own from the
        /// current key.
        /// </summary>
        private async Task NavigateToSalaryAdvanceModuleAsync(string module, CancellationToken cancellationToken)
        {
            await SalaryAdvanceHelpers.CheckForSalaryAdvanceEligibilityAsync(await _usersService.GetUserProfileFromCacheAsync(cancellationToken), NavigationServiceParameters.CurrentNavigationKey, _navigationService);
        }

        /// <summary>
        /// As with salary advance, the EWA helper receives the cached profile and does the
        /// navigation itself.
        /// </summary>
        private async Task NavigateToEWAModuleAsync(string module, CancellationToken cancellationToken)
        {
            await EWAHelpers.CheckForEWAEligibilityAsync(await _usersService.GetUserProfileFromCacheAsync(cancellationToken), NavigationServiceParameters.CurrentNavigationKey, _navigationService);
        }

        /// <summary>
        /// Only the exact path "billpayments/status" selects Bill Status; any other billpayments
        /// link shows All Bills.
        /// </summary>
        private async Task NavigateToBillPaymentsModuleAsync(string module)
        {
            NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.AllBills;
            if (module.EqualsCI("/billpayments/status".TrimStart('/')))
            {
                NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.BillStatus;
            }
            NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.BillPaymentsMain;
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.BillPaymentsMain, NavigationLink.Root);
        }

        /// <summary>
        /// Only "mobilerecharge/myself" can change the destination. If no beneficiary matches the
        /// user's own number, the generic recharge main screen opens.
        /// </summary>
        private async Task NavigateToMobileRechargeModuleAsync(string module, CancellationToken cancellationToken)
        {
            string destinationKey = NavigationKeys.MobileRechargeMain;
            if (module.EqualsCI("/mobilerecharge/myself".TrimStart('/')))
            {
                var myself = await GetMobileRechargeMyselfAsync(cancellationToken);
                if (myself != null)
                {
                    destinationKey = NavigationKeys.LocalRechargeMain;
                    // Earlier recharge parameters are cleared before the beneficiary is added, so
                    // the local recharge screen gets the newly added value.
                    NavigationHelpersCore.ClearMobileRechargeNavigationParameters(_navigationService);
                    _navigationService.AddParameter(NavigationServiceParameters.MoneyTransfer.SelectedBeneficiary, myself);
                }
            }
            NavigationServiceParameters.DeepLinkedNavigationKey = destinationKey;
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, destinationKey, NavigationLink.Root);
        }

        /// <summary>
        /// Returns null when the beneficiary list is empty or when any step throws. The exception
        /// is logged rather than rethrown, so the caller falls back to the main recharge screen.
        /// </summary>
        private async Task<MobileRechargeBeneficiary> GetMobileRechargeMyselfAsync(CancellationToken cancellationToken)
        {
            MobileRechargeBeneficiary beneficiary = null;
            try
            {
                var mobileRechargeBeneficiaries = await _mobileRechargeService.GetMobileRechargeBeneficiariesAsync(string.Empty, cancellationToken);

                if (mobileRechargeBeneficiaries.Any())
                {
                    var user = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    // The user's number and each beneficiary's number go through the same
                    // formatter, so both sides have the same form when compared.
                    var userPhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(user?.PhoneNumber);
                    beneficiary = mobileRechargeBeneficiaries.First(b => PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(b?.PhoneNumber).EqualsCI(userPhoneNumber));
                }
            }
            catch (Exception ex)
            {
                await _eventTrackingManager.ErrorAsync(ex);
                beneficiary = null;
            }
            return beneficiary;
        }

        /// <summary>
        /// Branches are checked in order: an active PIN block wins over identification state, valid
        /// identification comes before the validating state, and anything else starts the ID
        /// update.
        /// </summary>
        private async Task ShowAtmPinAsync(CancellationToken cancellationToken)
        {
            var user = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            // Before any branch runs, the PIN reveal flow is given Dashboard as its destination
            // and the card plastic type from the cached profile.
            _navigationService.AddParameter(NavigationServiceParameters.PinReveal.Destination, NavigationKeys.Dashboard);
            NavigationServiceParameters.CardPlasticType = user.CardPlasticType;

            // Compares ticks against UtcNow. A block end date still in the future opens the
            // try-again screen.
            if (user.AtmPinBlockEndDate.HasValue && user.AtmPinBlockEndDate.Value.Ticks > DateTime.UtcNow.Ticks)
            {
                NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.PinRevealTryAgain;
                await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.PinRevealTryAgain, NavigationLink.Root);
            }
            else if (IdentificationHelpers.IsIdentificationValid(user))
            {
                // Valid identification without verification throws. The exception reaches the
                // catch in HandleDeepLinkAsync and its fallback.
                if (!user.IsVerified)
                    throw new Exception("[FE] user is not verified to view his ATM PIN");

                NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.PinRevealRequirements;
                await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.PinRevealRequirements, NavigationLink.Root);
            }
            else if (IdentificationHelpers.IsUserIdValidating(user))
            {
                NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.PinRevealCongratulations;
                await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.PinRevealCongratulations, NavigationLink.Root);
            }
            else
            {
                // Identification that is neither valid nor validating sends the user to update
                // their ID.
                await StartUpdateIdFlowAsync();
            }
        }

        /// <summary>
        /// Sets up the KYC wizard for an Emirates ID update that also accepts a passport and
        /// finishes on the profile screen, then opens the prepare sign-up page.
        /// </summary>
        private async Task StartUpdateIdFlowAsync()
        {
            NavigationServiceParameters.WizardFlow = WizardFlow.PinRevealUpdateEmiratesId;
            NavigationServiceParameters.KYC.FinishDestinationKey = NavigationKeys.Profile;
            NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Update;
            NavigationServiceParameters.KYC.AllowPassport = true;
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.PrepareSignUp;
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.PrepareSignUp, NavigationLink.Root);
        }

        /// <summary>
        /// Statuses map to screens as follows. SUBSCRIBED, EXPIRED and CANCELLED go to policy
        /// details; UNSUBSCRIBED goes to the video; INPROGRESS, RETRYING and PENDINGPAYMENT go to
        /// policy status. Any other status goes to the error handler, with no navigation.
        /// </summary>
        private async Task NavigateToILOEModuleAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Cleared first, so data from an earlier visit is not shown when this call fails
                // or takes another branch.
                NavigationServiceParameters.ILOE.PolicyDetails = null;
                NavigationServiceParameters.ILOE.VideosList = null;

                var subscriptionDetails = await _iloeService.GetILOESubscriptionDetailsV2Async(cancellationToken);

                // This message matches neither handled message in the catch below, so it is
                // rethrown to HandleDeepLinkAsync.
                if (subscriptionDetails == null)
                    throw new Exception("[BE] NULL ILOE subscription details");

                if (subscriptionDetails.SubscriptionStatus.EqualsCI("SUBSCRIBED") ||
                    subscriptionDetails.SubscriptionStatus.EqualsCI("EXPIRED") ||
                    subscriptionDetails.SubscriptionStatus.EqualsCI("CANCELLED"))
                {
                    if (subscriptionDetails.PolicyDetails != null)
                    {
                        // The whole V2 response is stored as PolicyDetails. The old flow stores
                        // only the PolicyDetails part of its response.
                        NavigationServiceParameters.ILOE.PolicyDetails = subscriptionDetails;
                        NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.ILOE.ILOEPolicyDetails;
                        await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.ILOE.ILOEPolicyDetails, NavigationLink.Root);
                    }
                    else
                    {
                        await _errorHandler.HandleErrorAsync("[BE] NULL ILOE subscription policy details", cancellationToken);
                        return;
                    }
                }
                else if (subscriptionDetails.SubscriptionStatus.EqualsCI("UNSUBSCRIBED"))
                {
                    NavigationServiceParameters.ILOE.VideosList = subscriptionDetails?.VideosList;
                    NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.ILOE.ILOEVideo;
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.ILOE.ILOEVideo, NavigationLink.Root);
                }
                else if (subscriptionDetails.SubscriptionStatus.EqualsCI("INPROGRESS") ||
                        subscriptionDetails.SubscriptionStatus.EqualsCI("RETRYING") ||
                        subscriptionDetails.SubscriptionStatus.EqualsCI("PENDINGPAYMENT"))
                {
                    // Pending states hand the subscription to the status screen through the
                    // navigation parameter store.
                    _navigationService.AddParameter(NavigationServiceParameters.Subscription, subscriptionDetails);
                    NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.ILOE.ILOEPolicyStatus;
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.ILOE.ILOEPolicyStatus, NavigationLink.Root);
                }
                else
                {
                    await _errorHandler.HandleErrorAsync("[BE] Unknown ILOE subscription status", cancellationToken);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are told apart by message. "WorkerNotFound" offers a profile update,
                // "ExternalApiFailed" shows an information dialog, and anything else is rethrown
                // to HandleDeepLinkAsync.
                if (ex.Message.EqualsCI("WorkerNotFound"))
                {
                    var dialogResult = await _dialogService?.ShowAsync(LocalizationHelpers.GetError("ILOEWorkderDetailsNotFoundError", true), LocalizationHelpers.GetString("CTA_Cancel"), LocalizationHelpers.GetString("UpdateMyProfile"), false, cancellationToken);
                    if (dialogResult == DialogResponse.Ok)
                    {
                        // Only after the user picks Ok is the profile URL read from remote
                        // configuration, and it is opened only when non-blank.
                        string ministryProfileUpdateUrlRemoteConfigKey = FirebaseRemoteConfiguration.GetKey("iloe_ministry_profile_url", false);
                        string ministryProfileUpdateUrl = await _remoteConfigurationService?.GetStringAsync(ministryProfileUpdateUrlRemoteConfigKey);
                        if (!string.IsNullOrWhiteSpace(ministryProfileUpdateUrl))
                        {
                            await _platformService?.OpenUrlAsync(ministryProfileUpdateUrl);
                        }
                    }
                }
                else if (ex.Message.EqualsCI("ExternalApiFailed"))
                {
                    await _dialogService?.ShowAsync(LocalizationHelpers.GetError("ILOEExternalApiFailedError", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Remote configuration supplies the destination key, and the subscription with Code "T" is
        /// taken from the user's subscriptions. Any failure in either call leaves the subscription
        /// null, which routes to manage subscriptions.
        /// </summary>
        private async Task NavigateToSecurityAlertsAsync(CancellationToken cancellationToken)
        {
            Subscription securitySubscription = null;
            string securityAlertNavigationKey = NavigationKeys.SubscriptionDetails;
            try
            {
                string securityNavKeyRemoteConfigKey = FirebaseRemoteConfiguration.GetKey("sec_alerts_nav_key", true);
                securityAlertNavigationKey = await _remoteConfigurationService?.GetStringAsync(securityNavKeyRemoteConfigKey);

                var allSubscriptions = await _subscriptionsService.GetUserSubscriptionsAsync(cancellationToken);
                securitySubscription = allSubscriptions?.First(sub => sub.Code.EqualsCI("T"));
            }
            catch (Exception ex)
            {
                await _eventTrackingManager.ErrorAsync(ex);
                securitySubscription = null;
            }
            // The parameter is written before the branch, carrying null on the
            // manage-subscriptions path.
            _navigationService?.AddParameter(NavigationServiceParameters.Subscription, securitySubscription);
            if (securitySubscription != null)
            {
                NavigationServiceParameters.SubscriptionDetails_MainMenuTab = "Profile";
                // A blank remote value falls back to SubscriptionDetails.
                if (string.IsNullOrWhiteSpace(securityAlertNavigationKey))
                {
                    securityAlertNavigationKey = NavigationKeys.SubscriptionDetails;
                }
                NavigationServiceParameters.DeepLinkedNavigationKey = securityAlertNavigationKey;
                await _navigationService?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, securityAlertNavigationKey, NavigationLink.Root);
            }
            else
            {
                NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.ManageSubscriptions;
                await _navigationService?.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.ManageSubscriptions, NavigationLink.Root);
            }
        }


        /// <summary>
        /// Clears leftovers from an earlier add-beneficiary attempt, then preselects the country
        /// whose Code3 equals the user's nationality.
        /// </summary>
        private async Task StartNewMoneyTransferBeneficiaryFlowAsync(CancellationToken cancellationToken)
        {
            #region Clear old money transfer beneficiary details

            ClearOldMoneyTransferBeneficiaryDetails();
            #endregion
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            var countries = await _moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken);
            var countryDetails = countries.First(c => c.Code3 == userProfile?.Nationality);
            // The event carries the country name, or the raw nationality code when no country was
            // found.
            _eventTrackingManager?.Log("transfer_add_benef", new Dictionary<string, string> { { "Country", countryDetails?.Name ?? userProfile?.Nationality }, { "MarketingPlatformName", Globals.MarketingPlatformName } });
            if (countryDetails != null)
            {
                _navigationService.AddParameter(NavigationServiceParameters.SelectedCountry, countryDetails);
                Globals.MoneyTransfer.AddBeneficiaryStartTime = DateTime.Now;
                NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.MoneyTransferBeneficiaryPersonalDetails;
                await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.MoneyTransferBeneficiaryPersonalDetails, NavigationLink.Root);
            }
            else
            {
                // Without a country, the selection screen opens with the current screen recorded
                // as its origin.
                NavigationServiceParameters.SelectCountryTransferType = "MoneyTransferBeneficiary";
                NavigationServiceParameters.CountrySelectionOrigin = NavigationServiceParameters.CurrentNavigationKey;
                NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.CountrySelection;
                await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.CountrySelection, NavigationLink.Root);
            }
        }

        /// <summary>
        /// Removes each navigation parameter that the beneficiary entry screens fill in, including
        /// name parts and bank identifiers, and empties the chosen method.
        /// </summary>
        private void ClearOldMoneyTransferBeneficiaryDetails()
        {
            _navigationService.DeleteParameter(NavigationKeys.MoneyTransferBeneficiaryBankAccount);
            _navigationService.DeleteParameter(NavigationKeys.MoneyTransferBeneficiaryBankDetails);
            _navigationService.DeleteParameter(NavigationServiceParameters.MoneyTransfer.SelectedBeneficiary);
            _navigationService.DeleteParameter(NavigationKeys.MoneyTransfer.MoneyTransferSearchBank);
            _navigationService.DeleteParameter(NavigationKeys.MoneyTransfer.MoneyTransferSearchBankBranch);
            _navigationService.DeleteParameter("FirstName");
            _navigationService.DeleteParameter("MiddleName");
            _navigationService.DeleteParameter("LastName");
            _navigationService.DeleteParameter(NavigationServiceParameters.MoneyTransfer.BankBranches);
            _navigationService.DeleteParameter("IBAN");
            _navigationService.DeleteParameter("IFSCCode");
            _navigationService.DeleteParameter("AccountNumber");
            _navigationService.DeleteParameter("AccountNumberOrIBAN");
            NavigationServiceParameters.MoneyTransfer.Method = string.Empty;
        }

        /// <summary>
        /// An Emirates ID status of "Missing" starts a New identification. Any other value,
        /// including null (turned into an empty string), starts a Renewal. A passport is not
        /// accepted here, and the wizard finishes on the dashboard with no cancel destination.
        /// </summary>
        private async Task StartKYCFlow(CancellationToken cancellationToken)
        {
            var user = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            string emiratesIDStatus = user?.EmiratesIdStatus ?? string.Empty;
            NavigationServiceParameters.WizardFlow = WizardFlow.UpdateEmiratesId;
            NavigationServiceParameters.KYC.FinishDestinationKey = NavigationKeys.Dashboard;
            NavigationServiceParameters.KYC.CancelDestinationKey = null;
            if (emiratesIDStatus.EqualsCI("Missing"))
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.New;
            }
            else
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
            }
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.KYC.AllowPassport = false;
            NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.IdPhotoFront;
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.IdPhotoFront, NavigationLink.Root);
        }

        /// <summary>
        /// Same routing as the V2 helper, with two differences. Only SUBSCRIBED opens policy
        /// details, so EXPIRED and CANCELLED reach the unknown-status error. Only the PolicyDetails
        /// part of the response is kept, in OldPolicyDetails.
        /// </summary>
        private async Task NavigateToOldILOEModuleAsync(CancellationToken cancellationToken)
        {
            try
            {
                NavigationServiceParameters.ILOE.OldPolicyDetails = null;
                NavigationServiceParameters.ILOE.VideosList = null;

                var iloeSubscription = await _iloeService.GetILOESubscriptionDetailsAsync(cancellationToken);

                if (iloeSubscription == null)
                    throw new Exception("[BE] NULL ILOE subscription details");

                if (iloeSubscription.SubscriptionStatus.EqualsCI("SUBSCRIBED"))
                {
                    if (iloeSubscription.PolicyDetails != null)
                    {
                        NavigationServiceParameters.ILOE.OldPolicyDetails = iloeSubscription.PolicyDetails;
                        NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.ILOE.ILOEOldPolicyDetails;
                        await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.ILOE.ILOEOldPolicyDetails, NavigationLink.Root);
                    }
                    else
                    {
                        await _errorHandler.HandleErrorAsync("[BE] NULL ILOE subscription policy details", cancellationToken);
                        return;
                    }
                }
                else if (iloeSubscription.SubscriptionStatus.EqualsCI("UNSUBSCRIBED"))
                {
                    NavigationServiceParameters.ILOE.VideosList = iloeSubscription?.VideosList;
                    NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.ILOE.ILOEVideo;
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.ILOE.ILOEVideo, NavigationLink.Root);
                }
                else if (iloeSubscription.SubscriptionStatus.EqualsCI("INPROGRESS") ||
                        iloeSubscription.SubscriptionStatus.EqualsCI("RETRYING") ||
                        iloeSubscription.SubscriptionStatus.EqualsCI("PENDINGPAYMENT"))
                {
                    _navigationService.AddParameter(NavigationServiceParameters.Subscription, iloeSubscription);
                    NavigationServiceParameters.DeepLinkedNavigationKey = NavigationKeys.ILOE.ILOEPolicyStatus;
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.ILOE.ILOEPolicyStatus, NavigationLink.Root);
                }
                else
                {
                    await _errorHandler.HandleErrorAsync("[BE] Unknown ILOE subscription status", cancellationToken);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Same message-based handling as in the V2 helper: a profile update offer, an
                // information dialog, or a rethrow.
                if (ex.Message.EqualsCI("WorkerNotFound"))
                {
                    var dialogResult = await _dialogService?.ShowAsync(LocalizationHelpers.GetError("ILOEWorkderDetailsNotFoundError", true), LocalizationHelpers.GetString("CTA_Cancel"), LocalizationHelpers.GetString("UpdateMyProfile"), false, cancellationToken);
                    if (dialogResult == DialogResponse.Ok)
                    {
                        string ministryProfileUpdateUrlRemoteConfigKey = FirebaseRemoteConfiguration.GetKey("iloe_ministry_profile_url", false);
                        string ministryProfileUpdateUrl = await _remoteConfigurationService?.GetStringAsync(ministryProfileUpdateUrlRemoteConfigKey);
                        if (!string.IsNullOrWhiteSpace(ministryProfileUpdateUrl))
                        {
                            await _platformService?.OpenUrlAsync(ministryProfileUpdateUrl);
                        }
                    }
                }
                else if (ex.Message.EqualsCI("ExternalApiFailed"))
                {
                    await _dialogService?.ShowAsync(LocalizationHelpers.GetError("ILOEExternalApiFailedError", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
                }
                else
                {
                    throw ex;
                }
            }
        }

        /// <summary>
        /// Sub-paths are compared whole against the module. "QuavoZo/LifeInsurance" opens nominee
        /// policy details only when nominee details exist, and otherwise stays put. The onboarding
        /// video path sets the Insurance video type. Errors in these two branches propagate to
        /// HandleDeepLinkAsync.
        /// </summary>
        private async Task StartQuavoZoFlowAsync(string module, CancellationToken cancellationToken)
        {
            if (module.EqualsCI("/QuavoZo/LifeInsurance".TrimStart('/')))
            {
                NavigationServiceParameters.QuavoZo.ValuePropsResponse = await _quavoZoService.GetQuavoZoDetails(cancellationToken);

                if (NavigationServiceParameters.QuavoZo.ValuePropsResponse.Data.LifeInsurancePolicyDetails.NomineeDetails != null)
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.QuavoZo.NomineePolicyDetailsQuavoZo, NavigationLink.Root);
            }
            else if (module.EqualsCI("/QuavoZo/LifeInsuranceOnBoardingVideo".TrimStart('/')))
            {
                NavigationServiceParameters.QuavoZo.ValuePropsResponse = await _quavoZoService.GetQuavoZoDetails(cancellationToken);
                NavigationServiceParameters.QuavoZo.GenericVideoTypeQuavoZo = GenericVideoType.Insurance;
                await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.QuavoZo.GenericVideoScreenQuavoZo, NavigationLink.Root);
            }
            else
            {
                // Any other QuavoZo path fetches details inside a try, and any failure opens the
                // dashboard.
                try
                {
                    ValuePropsQuavoZo response = await _quavoZoService.GetQuavoZoDetails(cancellationToken);
                    NavigationServiceParameters.QuavoZo.ValuePropsResponse = response;
                    await StartQuavoZoFlow(response);
                }
                catch (Exception)
                {
                    await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.Dashboard, NavigationLink.Root);
                }
            }
        }

        /// <summary>
        /// A failed response with error text shows a dialog and stops. Otherwise a Data.IsActive of
        /// false opens the video helper, while true, null or a null Data opens onboarding. For
        /// example, Successful false with an empty Error still goes on to the IsActive check.
        /// </summary>
        private async Task StartQuavoZoFlow(ValuePropsQuavoZo payPlusDetails)
        {
            if (!payPlusDetails.Successful && !string.IsNullOrEmpty(payPlusDetails.Error))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetString("QuavoZo_Error_Dialog_Message"), LocalizationHelpers.GetString("CTA_OkGotIt"), CancellationToken.None);
                return;
            }

            if (payPlusDetails.Data?.IsActive == false)
                await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.QuavoZo.QuavoZoVideoHelper, NavigationLink.Root);
            else
                await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, NavigationKeys.QuavoZo.OnboardingQuavoZo, NavigationLink.Root);
        }

        #endregion
    }
}
