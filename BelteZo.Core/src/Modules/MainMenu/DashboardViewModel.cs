/*
 * Drives the dashboard screen. Start-up reads the cached user profile, then sets a row of feature
 * flags from three sources: the profile's "MoneyTransfer" experiment group, remote configuration
 * booleans and the device platform. It then loads quick actions, subscription state, card renewal
 * info, BNPL eligibility, carousel cards and transfer history through the injected services. Most
 * loaders catch and log their own failures and raise property changes in a finally block, so the
 * view refreshes even when a call fails. Analytics keys are gathered in _dashboardOpenEventParams
 * by several helpers and sent once as "v2_dashboard_open" at the end of StartAsync, so any helper
 * adding keys must run before that. Some results are also written to NavigationServiceParameters,
 * NavigationService parameters or Globals for use by other screens.
 */
using BelteZo.Api.Api.EWA;
using BelteZo.Api.Api.SalaryAdvance;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Dashboard.Cards.Carousel;
using BelteZo.Core.Services.BNPL;
using BelteZo.Core.Services.Carousel;
using BelteZo.Core.Services.CardRenewal;
using BelteZo.Core.Services.Lookup;
using BelteZo.Core.Services.MiddleNav;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Subscriptions;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.BNPL;
using BelteZo.Models.CardRenewal;
using BelteZo.Models.Consts;
using BelteZo.Models.Dashboard;
using BelteZo.Models.MoneyTransfer;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static BelteZo.Base.Services.Helpers.EnumerableHelpers;
using static BelteZo.Base.Services.Helpers.StringsHelpers;
using static BelteZo.Models.Api.Experiment;
using static BelteZo.Models.Api.ExperimentGroup;

namespace BelteZo.Core.Modules.MainMenu
{
    using Xamarin.Essentials;

    /// <summary>
    /// Represents the dashboard view model.
    /// </summary>
    public class DashboardViewModel : ViewModelBase
    {
        /// <summary>
        /// Injected once through the constructor and never reassigned.
        /// </summary>
        private readonly IBNPLService _bnplService;
        private readonly IQuickActionsService _quickActionsService;
        private readonly ILookupService _lookupService;
        private readonly ISalaryAdvanceService _salaryAdvanceService;
        private readonly IEWAService _ewaService;
        private readonly IUsersService _usersService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly ISubscriptionsService _subscriptionsService;
        private readonly ICarouselService _carouselService;
        private readonly IConnectivityService _connectivityService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IExpiringCardRenewalService _expiringCardRenewalService;

        /// <summary>
        /// Some backing fields below are written directly by loaders so that each loader raises
        /// exactly one change notification in its own finally block.
        /// </summary>
        private UserProfile _userProfile;
        private List<CarouselCardViewModel> _carouselCards;
        private DashboardSections _dashboardSections;
        private bool _isUserEligibleForILOE;
        private CardRenewalInfo _cardRenewalInfo;

        public readonly IAsyncCommand ReferralProgramAsyncCommand;
        public readonly IAsyncCommand<List<CarouselCardViewModel>> UpdateCarouselCardsAsyncCommand;

        /// <summary>
        /// The setter does not raise a change notification; GetUserProfileAsync raises the
        /// properties that depend on the profile instead.
        /// </summary>
        public UserProfile UserProfile
        {
            get
            {
                return _userProfile;
            }
            private set
            {
                _userProfile = value;
            }
        }

        public IAsyncCommand OnProfileAsyncCommand { get; }

        /// <summary>
        /// False while no profile has been loaded.
        /// </summary>
        public bool UserHasMoneyTransferTransactions => UserProfile?.HasMoneyTransferTransactions ?? false;

        /// <summary>
        /// Auto-properties like this one do not notify on set, so their loaders raise the change by
        /// name once the value is final.
        /// </summary>
        public bool CanShowSecurityAlertsCard { get; private set; }

        public List<CarouselCardViewModel> CarouselCards
        {
            get
            {
                return _carouselCards;
            }
            private set
            {
                _carouselCards = value;
            }
        }

        /// <summary>
        /// The setter notifies through Set, but LoadDashboardQuickActionsAsync writes the field
        /// directly and notifies once itself.
        /// </summary>
        public DashboardSections DashboardSections
        {
            get
            {
                return _dashboardSections;
            }
            private set
            {
                Set(ref _dashboardSections, value);
            }
        }

        public bool IsUserEligibleForBnpl { get; private set; }

        public bool IsLoadingBNPLEligibility { get; private set; }

        public bool IsTransferFeeEnabled { get; private set; }

        public bool IsNoLoyaltyEnabled { get; private set; }
        public bool IsUserEligibleForProgressBanner { get; private set; }
        public bool IsKYCProgressBarEnabled { get; private set; }
        public bool IsRepeatTransfersEnabled { get; private set; }
        public bool IsPakistanFeeEnabled { get; private set; }
        public bool IsFreeTransferExpiryEnabled { get; private set; }
        public bool IsEligibleCountryForSendMoneyCard { get; private set; }
        public bool IsUserHasMoneyTransferHistory { get; private set; }
        public bool IsGoldIncentiveEnabled { get; private set; }

        public bool IsUserEligibleForILOE
        {
            get
            {
                return _isUserEligibleForILOE;
            }
            private set
            {
                Set(ref _isUserEligibleForILOE, value);
            }
        }

        public CardRenewalInfo CardRenewalInfo
        {
            get
            {
                return _cardRenewalInfo;
            }
            private set
            {
                Set(ref _cardRenewalInfo, value);
            }
        }

        public override string NavigationKey { get; } = "Dashboard";

        public Models.Api.ReferralProgram ReferralProgram => UserProfile?.ReferralProgram;
        public bool EnableNolTopup { get; private set; }
        public string UserNationality { get; private set; }

        /// <summary>
        /// Keys are added with Dictionary.Add, which throws on a key already present, so each key
        /// may be added only once per instance before the open event is logged.
        /// </summary>
        private Dictionary<string, string> _dashboardOpenEventParams = new Dictionary<string, string>();

        public DashboardViewModel(
                ITaskManagerFactory taskManagerFactory,
                INavigationService navigationService,
                IUsersService usersService,
                IQuickActionsService quickActionsService,
                ISalaryAdvanceService salaryAdvanceService,
                IEWAService ewaService,
                IBNPLService bnplService,
                ILookupService lookupService,
                IMoneyTransferService moneyTransferService,
                IExpiringCardRenewalService expiringCardRenewalService,
                IRemoteConfigurationService remoteConfigurationService,
                ISubscriptionsService subscriptionsService,
                ICarouselService carouselService,
                IConnectivityService connectivityService)
                : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _salaryAdvanceService = salaryAdvanceService;
            _ewaService = ewaService;
            _quickActionsService = quickActionsService;
            _bnplService = bnplService;
            _lookupService = lookupService;
            _remoteConfigurationService = remoteConfigurationService;
            _carouselService = carouselService;
            _subscriptionsService = subscriptionsService;
            _connectivityService = connectivityService;
            _moneyTransferService = moneyTransferService;
            _expiringCardRenewalService = expiringCardRenewalService;

            // Commands wrap private handlers; the carousel command takes the card list supplied by
            // the view.
            ReferralProgramAsyncCommand = Command.Async(ExecuteReferralProgramCommandAsync);
            OnProfileAsyncCommand = Command.Async(ExecuteOnProfileAsyncCommandAsync);
            UpdateCarouselCardsAsyncCommand = Command<List<CarouselCardViewModel>>.Async(ExecuteUpdateCarouselCardsAsync);
        }

        /// <summary>
        /// The order of steps matters: the profile must be loaded first because nearly every flag
        /// below reads it, and the open event must be logged last so it carries every key added
        /// along the way.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            await GetUserProfileAsync(cancellationToken);
            // The experiment group is looked up once and reused for every experiment check below;
            // the null-conditional chain makes each experiment flag false when there is no profile
            // or no group.
            var eligibleGroup = UserProfile?.ExperimentGroups?.First(group => StringsHelpers.EqualsCI(group.FeatureName, "MoneyTransfer"));
            // Only Android reads the free-transfer-expiry experiment; other platforms clear both
            // the free-transfer and gold-incentive globals.
            if(Globals.DevicePlatform==Xamarin.Essentials.DevicePlatform.Android)
            {
                var experiment = eligibleGroup?.Experiments?.First(experiment => StringsHelpers.EqualsCI(experiment.Name, "FreeTransferExpiry"));
                // Enabled only for group code A or B, compared case-insensitively; any other code,
                // or no experiment, leaves it false.
                Globals.MoneyTransfer.IsFreeTransferExpiryEnabled = experiment != null && (StringsHelpers.EqualsCI(experiment.GroupCode, "A") || StringsHelpers.EqualsCI(experiment.GroupCode, "B"));
                Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup = experiment?.GroupCode;
                Globals.MoneyTransfer.FreeTransferExpiryDate = this._userProfile?.FreeTransferExpiryDate;
            }
            else
            {
                Globals.MoneyTransfer.IsFreeTransferExpiryEnabled = false;
                Globals.MoneyTransfer.FreeTransferExpiryExperimentGroup = null;
                Globals.MoneyTransfer.FreeTransferExpiryDate = null;
                Globals.MoneyTransfer.IsGoldIncentiveEnabled = false;
                Globals.MoneyTransfer.GoldIncentiveExperimentGroup = null;
                Globals.MoneyTransfer.GoldIncentiveExpiryDate = null;
            }
            
            // The view's own flags are read from MoneyTransferHelpers after the Globals values
            // above are assigned.
            IsFreeTransferExpiryEnabled = await BelteZo.Core.Helpers.MoneyTransfer.MoneyTransferHelpers.GetFreeTransferExpiryEligibility(cancellationToken);
            IsGoldIncentiveEnabled = BelteZo.Core.Helpers.MoneyTransfer.MoneyTransferHelpers.GetGoldIncentiveEligibility();
            if(IsFreeTransferExpiryEnabled)
                NavigationServiceParameters.LoginVideoUrl = UserProfile.LoginVideoUrl;
            // Both flags are plain auto-properties, so the view learns of them only through these
            // explicit notifications.
            RaisePropertyChanged("IsFreeTransferExpiryEnabled");
            RaisePropertyChanged("IsGoldIncentiveEnabled");
            var experimentEligible = eligibleGroup?.Experiments?.First(experiment => StringsHelpers.EqualsCI(experiment.Name, "KYC_ProgressBar"));
            // Turned on only for the group code "Variant".
            IsKYCProgressBarEnabled = experimentEligible != null && StringsHelpers.EqualsCI(experimentEligible.GroupCode, "Variant");
            // The early history fetch runs only for users whose profile reports no transfer
            // transactions; the later fetch needs the opposite, so at most one of the two calls
            // runs per start.
            if (IsKYCProgressBarEnabled && UserHasMoneyTransferTransactions.Equals(false) && NavigationServiceParameters.IsProgressBarExperimentLogin)
            {
                await GetMoneyTransferHistory(cancellationToken);
            }
            await LoadDashboardQuickActionsAsync(cancellationToken);
            await LoadSecurityAlertsSubscriptionAsync(cancellationToken);
            var isExpiringCardRenewalEnabled = await _remoteConfigurationService.GetBooleanAsync(FirebaseRemoteConfiguration.GetKey("enable_expiring_cards_renewal", true), false);
            if (isExpiringCardRenewalEnabled)
                await GetExpiringCardRenewalDashboardInfoAsync(cancellationToken: cancellationToken);
            // Always set to true here, so the event parameter records "True", the result of
            // bool.ToString.
            IsUserEligibleForILOE = true;
            _dashboardOpenEventParams ??= new Dictionary<string, string>();
            _dashboardOpenEventParams.Add("is_unemployment_ins_card_visible", IsUserEligibleForILOE.ToString());
            
            IsTransferFeeEnabled = await _remoteConfigurationService.GetBooleanAsync(FirebaseRemoteConfiguration.GetKey("enable_transfer_fee", true), false);
            // For handle infinity loading while network loss
            if (UserProfile != null)
            {
                // Six three-letter nationality codes are matched case-insensitively; when there is
                // no profile the flag keeps its previous value, which starts as false.
                IsEligibleCountryForSendMoneyCard = StringsHelpers.EqualsCI(UserProfile.Nationality, "IND") ||
                                                    StringsHelpers.EqualsCI(UserProfile.Nationality, "PAK") ||
                                                    StringsHelpers.EqualsCI(UserProfile.Nationality, "NPL") ||
                                                    StringsHelpers.EqualsCI(UserProfile.Nationality, "PHL") ||
                                                    StringsHelpers.EqualsCI(UserProfile.Nationality, "LKA") ||
                                                    StringsHelpers.EqualsCI(UserProfile.Nationality, "BGD");
            }

            experimentEligible = eligibleGroup?.Experiments?.First(experiment => StringsHelpers.EqualsCI(experiment.Name, "NoLoyalty"));
            // NoLoyalty is on only for group code B.
            IsNoLoyaltyEnabled = experimentEligible != null && StringsHelpers.EqualsCI(experimentEligible.GroupCode, "B");
            if (Globals.DevicePlatform == Xamarin.Essentials.DevicePlatform.Android)
            {
                
                // RepeatTransfer is on only for group code A and only on Android; other platforms
                // force it off.
                experimentEligible = eligibleGroup?.Experiments?.First(experiment => StringsHelpers.EqualsCI(experiment.Name, "RepeatTransfer"));
                IsRepeatTransfersEnabled = experimentEligible != null && StringsHelpers.EqualsCI(experimentEligible.GroupCode, "A");
                
            }
            else
            {
                IsRepeatTransfersEnabled = false;
            }
            experimentEligible = eligibleGroup?.Experiments?.First(experiment => StringsHelpers.EqualsCI(experiment.Name, "PakistanFee"));
            // PakistanFee is on for group code B or C.
            IsPakistanFeeEnabled = experimentEligible != null && (StringsHelpers.EqualsCI(experimentEligible.GroupCode, "B") || StringsHelpers.EqualsCI(experimentEligible.GroupCode, "C"));
            UserNationality = UserProfile?.Nationality;
            

            // Adds the bnpl keys to the open-event parameters, so it must run before the event is
            // logged.
            await GetBNPLEligibilityAsync(cancellationToken);

            // The popup event is logged once and the flag is cleared, so later starts do not log
            // it again.
            if (NavigationServiceParameters.Dashboard_ShowPopup)
            {
                EventTracker?.Log("v2_dashboard_popup", null);
                NavigationServiceParameters.Dashboard_ShowPopup = false;
            }

            string env = Environments.Current;
            // Production reads the bare key, while any other environment appends its name; for an
            // environment named DEV the key is "enable_nol_topup_DEV".
            string remoteConfigParamString = env == "PROD" ? "enable_nol_topup" : $"enable_nol_topup_{env}";
            EnableNolTopup = await _remoteConfigurationService.GetBooleanAsync(remoteConfigParamString, false);
            // The property starts as false, so a change is raised only when the flag turns on.
            if (EnableNolTopup)
                RaisePropertyChanged(nameof(EnableNolTopup));
            RaisePropertyChanged("UserNationality");
            RaisePropertyChanged(nameof(IsUserEligibleForProgressBanner));
            // Carousel cards are loaded only when a connection is reported; a load failure is
            // logged, and the view is notified only when at least one card came back.
            if (await _connectivityService?.HasInternetConnectionAsync(cancellationToken))
            {
                try
                {
                    CarouselCards = await GetCachedCarouselCards();
                }
                catch (Exception ex)
                {
                    await EventTracker.ErrorAsync(ex);
                }
                finally
                {
                    if (CarouselCards != null && CarouselCards.Any())
                    {
                        RaisePropertyChanged("CarouselCards");
                    }
                }
            }
            // Fetches history for users whose profile reports transfer transactions; this runs
            // after the progress banner notification above has already been raised.
            if (UserHasMoneyTransferTransactions)
            {
                await GetMoneyTransferHistory(cancellationToken);
            }
            // Appended last, just before the one open-event log that carries every key gathered
            // during start-up.
            _dashboardOpenEventParams?.Add("MarketingPlatformName", Globals.MarketingPlatformName);
            EventTracker?.Log("v2_dashboard_open", _dashboardOpenEventParams);
        }
        /// <summary>
        /// Treats a null response, or one whose ToString is empty, as no renewal info. A successful
        /// call also copies the result into the card-renewal navigation parameter. A failure clears
        /// the field and logs the error without touching that parameter. The single notification in
        /// finally covers every path.
        /// </summary>
        private async Task GetExpiringCardRenewalDashboardInfoAsync(CancellationToken cancellationToken)
        {
            try
            {
                var expiringCardRenewalResponse = await _expiringCardRenewalService.GetCardRenewalDashBoardInfoAsync(cancellationToken);

                if (expiringCardRenewalResponse == null || string.IsNullOrEmpty(expiringCardRenewalResponse.ToString()))
                {
                    _cardRenewalInfo = null;
                }
                else
                {
                    _cardRenewalInfo = expiringCardRenewalResponse;
                }
                NavigationServiceParameters.CardRenewal.cardRenewalInfo = _cardRenewalInfo;
            }
            catch (Exception ex)
            {
                _cardRenewalInfo = null;
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                RaisePropertyChanged(nameof(CardRenewalInfo));
            }
        }

        /// <summary>
        /// Re-raises the carousel list so the view redraws it. It then reloads the security alert
        /// subscriptions, but returns a completed task while IsBusy is true.
        /// </summary>
        protected override Task ExecuteReloadAsync(CancellationToken cancellationToken)
        {
            if (CarouselCards != null && CarouselCards.Any())
            {
                RaisePropertyChanged("CarouselCards");
            }
            return IsBusy ? Task.CompletedTask : LoadSecurityAlertsSubscriptionAsync(cancellationToken);
        }

        /// <summary>
        /// Reads only the first page of 10 transfers. For the C3ToC3 destination the request is
        /// narrowed to "DIRECTTRANSFER". A transfer counts when its status equals "SUCCESSFUL" or
        /// "PENDING" exactly, and the search stops at the first match. For example, statuses FAILED
        /// then PENDING set the history flag to true and the banner flag to false. A page with no
        /// such transfer makes the user eligible for the progress banner.
        /// </summary>
        private async Task GetMoneyTransferHistory(CancellationToken cancellationToken)
        {
            try
            {
                // Reset before the call, so a failed request leaves the history flag false; the
                // banner flag keeps its previous value in that case.
                IsUserHasMoneyTransferHistory = false;
                var isPendingOrSuccessfulExists = false;
                var request = new MoneyTransferGetHistoryRequest { PageNumber = 1, PageSize = 10 };
                if(NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.C3ToC3)
                {
                    request.TransferMethod = "DIRECTTRANSFER";
                }
                var transfers = await _moneyTransferService.GetHistoryAsync(false, request, cancellationToken);
                if (transfers.Any())
                {
                    foreach(var transfer in transfers)
                    {
                        if(transfer.Status.Equals("SUCCESSFUL") || transfer.Status.Equals("PENDING"))
                        {
                            IsUserHasMoneyTransferHistory = true;
                            isPendingOrSuccessfulExists = true;
                            IsUserEligibleForProgressBanner = false;
                            break;
                        }
                    }
                }
                IsUserEligibleForProgressBanner = !isPendingOrSuccessfulExists;
            }
            catch (Exception ex) 
            {
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // Only the history flag is raised here; StartAsync raises the banner flag itself.
                RaisePropertyChanged("IsUserHasMoneyTransferHistory");
            }
        }

        /// <summary>
        /// Records the profile's quick-action visibility for analytics; with no profile the
        /// recorded value is null. The stale "QuickAction" navigation parameter is deleted first,
        /// so a hidden or failed load leaves none behind. Sections are requested without a forced
        /// refresh and published as the "QuickAction" parameter.
        /// </summary>
        private async Task LoadDashboardQuickActionsAsync(CancellationToken cancellationToken)
        {
            _dashboardOpenEventParams ??= new Dictionary<string, string>();
            _dashboardOpenEventParams.Add("is_middlenav_visible", UserProfile?.ShowQuickActions.ToString());
            NavigationService.DeleteParameter("QuickAction");
            if (UserProfile == null || !UserProfile.ShowQuickActions)
                return;
            try
            {
                this._dashboardSections = await _quickActionsService.GetDashboardSectionsAsync(cancellationToken: cancellationToken, forceRefresh: false);
                this.NavigationService.AddParameter("QuickAction", this.DashboardSections?.QuickActionResponse);
            }
            catch (Exception ex)
            {
                this._dashboardSections = null;
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                RaisePropertyChanged(nameof(DashboardSections));
            }
        }
        /// <summary>
        /// Going back from the dashboard does nothing.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// The cached profile is fetched only while none is held, so repeated starts reuse the
        /// first one but still re-raise the properties derived from it.
        /// </summary>
        private async Task GetUserProfileAsync(CancellationToken cancellationToken)
        {
            if (UserProfile == null)
                UserProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            RaisePropertyChanged(nameof(ReferralProgram));
            RaisePropertyChanged(nameof(UserHasMoneyTransferTransactions));
        }

        /// <summary>
        /// Logs the referral event, then navigates by key.
        /// </summary>
        private async Task ExecuteReferralProgramCommandAsync()
        {
            EventTracker?.Log("dashboard_referral_offergetaed100", null);
            await NavigateToAsync("ReferralProgramInvite", NavigationLink.Simple);
        }

        private async Task ExecuteOnProfileAsyncCommandAsync()
        {
            EventTracker?.Log("nav_profile", null);
            await NavigateToAsync("Profile", NavigationLink.Simple);
        }

        /// <summary>
        /// The security alerts card is shown only when the subscription with code "T" is active
        /// neither itself nor through its parent. For example, IsActive false and IsActiveInParent
        /// true hides the card and reports "True". Codes "T", "S" and "BE" are matched
        /// case-insensitively and other codes are ignored. A repeated known code makes Add throw,
        /// which lands in the catch and hides the card.
        /// </summary>
        private async Task LoadSecurityAlertsSubscriptionAsync(CancellationToken cancellationToken)
        {
            try
            {
                CanShowSecurityAlertsCard = false;

                var subscriptionsData = new Dictionary<string, string>();

                var userSubscriptions = await _subscriptionsService.GetUserSubscriptionsAsync(cancellationToken);
                if (userSubscriptions.Any())
                {
                    foreach (Subscription subscription in userSubscriptions)
                    {
                        if (subscription.Code.EqualsCI("T"))
                        {
                            CanShowSecurityAlertsCard = !subscription.IsActive && !subscription.IsActiveInParent;
                            subscriptionsData.Add("SecurityAlertsSubscription", (subscription.IsActive || subscription.IsActiveInParent).ToString());
                        }
                        else if (subscription.Code.EqualsCI("S"))
                        {
                            subscriptionsData.Add("SalaryAlertsSubscription", (subscription.IsActive || subscription.IsActiveInParent).ToString());
                        }
                        else if (subscription.Code.EqualsCI("BE"))
                        {
                            subscriptionsData.Add("BalanceEnquirySubscription", (subscription.IsActive || subscription.IsActiveInParent).ToString());
                        }
                    }
                }

                // The event tracker's user profile is updated only when at least one known
                // subscription code was found.
                if (subscriptionsData.Any())
                {
                    await EventTracker.UpdateUserProfileAsync(subscriptionsData);
                }
            }
            catch (Exception ex)
            {
                CanShowSecurityAlertsCard = false;
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                RaisePropertyChanged(nameof(CanShowSecurityAlertsCard));
            }
        }

        /// <summary>
        /// Runs the checks in order and stops at the first one that returns a reason: the profile
        /// flag, the remote flag, the active order, the products and the salary advance status.
        /// Early returns still pass through finally, so the reason is always recorded. For example,
        /// a profile that is not eligible gives "err_user_profile" and a banner value of "False".
        /// </summary>
        private async Task GetBNPLEligibilityAsync(CancellationToken cancellationToken)
        {
            string ineligibleReason = string.Empty;
            IsUserEligibleForBnpl = false;
            var isBNPLEnabled = false;
            try
            {
                IsLoadingBNPLEligibility = true;
                IsUserEligibleForBnpl = UserProfile?.IsEligibleForBnpl ?? false;
                if (!IsUserEligibleForBnpl)
                {
                    ineligibleReason = "err_user_profile";
                    return;
                }

                var remoteConfigBnplKey = FirebaseRemoteConfiguration.GetKey("enable_bnpl", true);
                isBNPLEnabled = await _remoteConfigurationService.GetBooleanAsync(remoteConfigBnplKey, false);
                if (!isBNPLEnabled)
                {
                    ineligibleReason = "err_remote_configuration_disabled";
                    return;
                }

                ineligibleReason = await TryAssertActiveMarketOrderAsync(cancellationToken);
                if (!string.IsNullOrWhiteSpace(ineligibleReason))
                    return;

                ineligibleReason = await TryAssertMarketProductsAsync(cancellationToken);
                if (!string.IsNullOrWhiteSpace(ineligibleReason))
                    return;

                ineligibleReason = await TryAssertSalaryAdvanceStatusAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                IsUserEligibleForBnpl = false;
                await LogIfApiExceptionAsync(ex);
            }
            finally
            {
                IsLoadingBNPLEligibility = false;
                // This assignment decides the final value whatever was assigned before: the user
                // is eligible exactly when no reason was recorded and the remote flag was read as
                // true.
                IsUserEligibleForBnpl = string.IsNullOrWhiteSpace(ineligibleReason) && isBNPLEnabled;
                RaisePropertyChanged(nameof(IsUserEligibleForBnpl));

                _dashboardOpenEventParams ??= new Dictionary<string, string>();
                _dashboardOpenEventParams.Add("bnpl_ineligible_reason", ineligibleReason);
                _dashboardOpenEventParams.Add("is_bnpl_banner_visible", IsUserEligibleForBnpl.ToString());
            }
        }

        /// <summary>
        /// An error whose message is "NoActiveOrderFound", compared case-insensitively, means there
        /// is no order and is not a reason. Any other failure gives "err_load_active_order". An
        /// existing active order does not itself block eligibility. The order, or null, is always
        /// published to the market navigation parameters.
        /// </summary>
        private async Task<string> TryAssertActiveMarketOrderAsync(CancellationToken cancellationToken)
        {
            BNPLOrder activeOrder = null;
            string ineligibleReason = string.Empty;
            try
            {
                activeOrder = await _bnplService.GetActiveOrderAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                activeOrder = null;
                if (!StringsHelpers.EqualsCI(ex.Message, "NoActiveOrderFound"))
                {
                    ineligibleReason = "err_load_active_order";
                    await LogIfApiExceptionAsync(ex);
                }
            }
            finally 
            {
                NavigationServiceParameters.Market.MarketOrder = activeOrder;
            }
            return ineligibleReason;
        }

        /// <summary>
        /// The loaded products, or null after a failure, are published to the market navigation
        /// parameters; an empty list gives "err_no_products".
        /// </summary>
        private async Task<string> TryAssertMarketProductsAsync(CancellationToken cancellationToken)
        {
            string ineligibleReason = string.Empty;
            IReadOnlyList<BNPLProduct> products = null;
            try
            {
                products = await _lookupService.GetBnplProductsAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                products = null;
                await LogIfApiExceptionAsync(ex);
            }
            finally
            {
                NavigationServiceParameters.Market.MarketProducts = products;
            }
            if (!products.Any())
            {
                ineligibleReason = "err_no_products";
            }
            return ineligibleReason;
        }

        /// <summary>
        /// An active salary advance gives "err_sa_status_active"; a failed status check gives
        /// "err_sa_status_unknown" rather than passing.
        /// </summary>
        private async Task<string> TryAssertSalaryAdvanceStatusAsync(CancellationToken cancellationToken)
        {
            string ineligibleReason = string.Empty;
            try
            {
                var isEWAActive = await _ewaService.IsEWAActiveAsync(UserProfile.CitizenId, cancellationToken);
                if (isEWAActive)
                {
                    ineligibleReason = "err_sa_status_active";
                }
            }
            catch (Exception ex)
            {
                ineligibleReason = "err_sa_status_unknown";
                await LogIfApiExceptionAsync(ex);
            }
            return ineligibleReason;
        }

        /// <summary>
        /// ApiException failures are not sent to the error tracker; every other exception type is.
        /// </summary>
        private async Task LogIfApiExceptionAsync(Exception ex)
        {
            if (ex is not ApiException)
            {
                await EventTracker.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Maps the carousel service's cards to view models. A null result from the service yields
        /// an empty list, so callers never get null. It runs without cancellation, independent of
        /// the start token.
        /// </summary>
        private async Task<List<CarouselCardViewModel>> GetCachedCarouselCards()
        {
            var cachedCarousels = new List<CarouselCardViewModel>();
            var cachedCarouselCards = await _carouselService.GetCarouselCardsAsync(CancellationToken.None);
            if (cachedCarouselCards != null)
            {
                foreach (var cachedCard in cachedCarouselCards)
                {
                    cachedCarousels.Add(new CarouselCardViewModel(cachedCard.Id, cachedCard.MediaUrl, cachedCard.ActionUrl, cachedCard.CampaignId));
                }
            }
            return cachedCarousels;
        }

        /// <summary>
        /// Does nothing when offline. Cards already held by the carousel service take priority over
        /// the argument. Only when that store is empty are the incoming cards used and saved as
        /// models, so the next call finds them. For example, with an empty store and three cards
        /// passed, the three become the list and are saved, and a later call returns those three
        /// whatever it is passed. A null argument sets the list to null and saves an empty model
        /// list.
        /// </summary>
        public async Task ExecuteUpdateCarouselCardsAsync(List<CarouselCardViewModel> cards)
        {
            if (!await _connectivityService?.HasInternetConnectionAsync(CancellationToken.None))
            {
                return;
            }
            var cachedCarouselCards = await GetCachedCarouselCards();
            if (cachedCarouselCards != null && cachedCarouselCards.Any())
            {
                CarouselCards = cachedCarouselCards;
            }
            else
            {
                CarouselCards = cards;
                var cardModels = new List<CarouselCardModel>();
                if (cards != null)
                {
                    foreach (var card in cards)
                    {
                        cardModels.Add(new CarouselCardModel
                        {
                            Id = card.Id,
                            MediaUrl = card.MediaUrl,
                            ActionUrl = card.ActionUrl,
                            CampaignId = card.CampaignId
                        });
                    }
                }
                await _carouselService?.SetCarouselCardModels(cardModels, CancellationToken.None);
            }
            RaisePropertyChanged("CarouselCards");
        }
    }
}
