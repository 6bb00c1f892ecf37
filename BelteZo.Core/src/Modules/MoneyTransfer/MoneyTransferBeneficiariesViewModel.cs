/*
 * Drives the money-transfer beneficiaries screen: it loads the user's saved beneficiaries, the
 * experiment and remote-config switches that shape the screen, the loyalty and gold-incentive
 * data, and guided-walkthrough eligibility, then handles selecting, adding and deleting a
 * beneficiary and playing promotional videos. StartAsync runs the loading steps in a fixed order,
 * because later steps read state that earlier ones fill in. The cached user profile, the
 * beneficiary list and the corridor list are kept in fields and reused by the commands. Several
 * results are also written into shared NavigationServiceParameters and Globals, so screens opened
 * from here can read them. Video callbacks and commands log analytics events through EventTracker.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MultiLanguage;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    /// <summary>
    /// Each public command wraps a private handler and runs it through
    /// TaskManager.ExecuteWithCancellationToken, so the handler receives a cancellation token.
    /// Handlers that call the network raise and lower the busy counter in try/finally, so the
    /// counter stays balanced when they return early or fail.
    /// </summary>
    public class MoneyTransferBeneficiariesViewModel : ViewModelBase, IVideoEventTrackingManager
    {
        #region Fields

        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private readonly IPlatformService _platformService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly ISecureStorage _secureStorage;
        private readonly INavigationService _navigationService;
        /// <summary>
        /// Records which progress events have already been logged, so each milestone is sent at
        /// most once for the life of this view model. It is created lazily on the first milestone.
        /// </summary>
        private Dictionary<string, bool> _eventsDictionary;
        /// <summary>
        /// Set while the fullscreen video is open, so repeated taps are ignored until playback
        /// returns.
        /// </summary>
        private bool _isVideoPlaying;
        /// <summary>
        /// Corridor list fetched at most once per view model, either while resolving cash-pickup
        /// beneficiaries or when the video is played, and then reused.
        /// </summary>
        private IReadOnlyList<Corridor> _moneyTransferCountries;
        /// <summary>
        /// Filled from the user cache in StartAsync, or lazily on selection. Most flags and
        /// tracking parameters read it with null checks.
        /// </summary>
        private UserProfile _userProfile;
        private string _transferType;
        /// <summary>
        /// Only beneficiaries that pass the filter in GetBeneficiariesAsync end up here. This is
        /// the same list object that Beneficiaries returns, so removing from one removes from the
        /// other.
        /// </summary>
        private List<MoneyTransferBeneficiary> _beneficiaries;
        private MoneyTransferLoyaltyDetails _loyaltyDetails;

        #endregion

        #region Properties
        
        /// <summary>
        /// This and the other URL properties read the cached profile, so they return null until
        /// StartAsync has loaded it.
        /// </summary>
        public string MoneyTransferVideoUrl => _userProfile?.MoneyTransferVideoURL;

        public string MoneyTransferVideoThumbnailUrl => _userProfile?.MoneyTransferVideoThumbnailURL;
        
        public bool IsEligibleForGuidedWalkthrough { get; private set; }
        
        public bool CanHighlightBeneficiariesList { get; private set; }

        /// <summary>
        /// True only for users of nationality "IND" with more than one money-transfer transaction
        /// and at least one beneficiary. For example, 2 transactions and 1 beneficiary gives true,
        /// while 1 transaction gives false.
        /// </summary>
        public bool CanShowEhRatesAreBetterVideo { get; private set; }
        public string EhRatesAreBetterVideoUrl => _userProfile?.EhRatesAreBetterVideoURL;
        
        public string EhRatesAreBetterVideoThumbnailUrl => _userProfile?.EhRatesAreBetterThumbnailURL;

        #endregion

        #region Overrides

        public override string NavigationKey => "MoneyTransferBeneficiaries";

        public string TransferType
        {
            get => _transferType;
            // Set raises the change notification only through the base class's Set. Other
            // properties here are assigned directly and raise it explicitly.
            private set => Set(ref _transferType, value);
        }

        public List<MoneyTransferBeneficiary> Beneficiaries
        {
            get => _beneficiaries;
            private set => Set(ref _beneficiaries, value);
        }
        public List<MoneyTransferBeneficiaryOptionType> BeneficiaryOptions { get; private set; }

        public MoneyTransferLoyaltyDetails LoyaltyDetails
        {
            get => _loyaltyDetails;
            private set => Set(ref _loyaltyDetails, value);
        }

        /// <summary>
        /// True when the user is in group "B" of the "NoLoyalty" experiment under the
        /// "MoneyTransfer" feature. It is false when that group or experiment is not present.
        /// </summary>
        public bool IsNoLoyaltyEnabled { get; private set; }

        public bool IsFreeTransferEnabled { get; private set; }

        /// <summary>
        /// Copied from the "enable_remove_beneficiary_step" remote-config flag, with a default of
        /// false.
        /// </summary>
        public bool IsRemoveBeneficiaryStepEnabled { get; private set; }

        /// <summary>
        /// Stays null unless the user has transactions, is gold-incentive eligible and the ticket
        /// lookup returns a ticket.
        /// </summary>
        public string GoldIncentiveTicketNumber { get; private set; }

        public IAsyncCommand<MoneyTransferBeneficiary> SelectBeneficiaryAsyncCommand { get; }
        public IAsyncCommand<MoneyTransferBeneficiaryOptionType> AddBeneficiaryAsyncCommand { get; }
        public IAsyncCommand PlayVideoFullscreenAsyncCommand { get; }
        public IAsyncCommand<MoneyTransferBeneficiary> DeleteBeneficiaryAsyncCommand { get; }
        public IAsyncCommand NavigateToFreeTransferVideo { get; }

        public IAsyncCommand NavigateToGoldIncentiveTicketDetails { get; }

        #endregion

        public MoneyTransferBeneficiariesViewModel(ITaskManagerFactory taskManagerFactory,
                                                   INavigationService navigationService,
                                                   IMoneyTransferService moneyTransferService,
                                                   IUsersService usersService,
                                                   IDialogService dialogService,
                                                   IPlatformService platformService,
                                                   IRemoteConfigurationService remoteConfigurationService,
                                                   ISecureStorage secureStorage) : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _usersService = usersService;
            _dialogService = dialogService;
            _platformService = platformService;
            _remoteConfigurationService = remoteConfigurationService;
            _secureStorage = secureStorage;
            _navigationService = navigationService;
            SelectBeneficiaryAsyncCommand = Command<MoneyTransferBeneficiary>.Async(ExecuteSelectBeneficiaryCommandAsync);
            AddBeneficiaryAsyncCommand = Command<MoneyTransferBeneficiaryOptionType>.Async(ExecuteAddBeneficiaryCommandAsync);
            PlayVideoFullscreenAsyncCommand = Command.Async(ExecutePlayVideoFullscreenCommandAsync);
            DeleteBeneficiaryAsyncCommand = Command<MoneyTransferBeneficiary>.Async(ExecuteDeleteBeneficiaryCommandAsync);
            NavigateToFreeTransferVideo = Command.Async(ExecuteNavigateToFreeTransferVideoAsync);
            NavigateToGoldIncentiveTicketDetails = Command.Async(ExecuteNavigateToGoldIncentiveTicketDetailsAsync);
        }

        #region Video Player

        /// <summary>
        /// Logs one play event tagged with the user's nationality and corporate id. The length
        /// argument is not read.
        /// </summary>
        public void OnPlayVideo(int length = 0)
        {
            var eventParameters = new Dictionary<string, string>
            {
                { "Country", _userProfile?.Nationality },
                { "Corporate Id", _userProfile?.CorporateId }
            };

            EventTracker?.Log("transfer_video_play", eventParameters);
        }

        public void OnPauseVideo(int currentVideoPosition, int totalVideoDuration)
        {
            // Returns before building the dictionary, so nothing is formatted when there is no
            // tracker.
            if (EventTracker == null)
                return;

            var eventParameters = new Dictionary<string, string>
            {
                { "Country", _userProfile?.Nationality },
                { "Corporate Id", _userProfile?.CorporateId },
                { "Duration (sec)", currentVideoPosition.ToString() },
                { "Total Duration (sec)", totalVideoDuration.ToString() }
            };

            EventTracker.Log("transfer_video_pause", eventParameters);
        }

        public void OnVideoFinished()
        {
            var eventParameters = new Dictionary<string, string>
            {
                { "Country", _userProfile?.Nationality },
                { "Corporate Id", _userProfile?.CorporateId }
            };

            EventTracker?.Log("transfer_video_completed", eventParameters);
        }

        /// <summary>
        /// Maps the current playback position in seconds to one milestone bucket and logs it once.
        /// For example, 7 falls in [5,10) and logs "beneficiary_video_5s", and 75 logs
        /// "beneficiary_video_1min". Values below 1 are ignored. Because each bucket is logged
        /// once, seeking back and forth never logs a bucket twice.
        /// </summary>
        public void OnVideoProgress(int duration)
        {
            if(duration < 1)
                return;

            if (duration < 5)
            {
                TrackVideoPlayerEventIfNotTracked("beneficiary_video_1s");
                return;
            }
                
            if (duration < 10)
            {
                TrackVideoPlayerEventIfNotTracked("beneficiary_video_5s");
                return;
            }

            if (duration < 30)
            {
                TrackVideoPlayerEventIfNotTracked("beneficiary_video_10s");
                return;
            }

            if (duration < 45)
            {
                TrackVideoPlayerEventIfNotTracked("beneficiary_video_30s");
                return;
            }

            if (duration < 60)
            {    
                TrackVideoPlayerEventIfNotTracked("beneficiary_video_45s");
                return;
            }

            if (duration >= 60)
                TrackVideoPlayerEventIfNotTracked("beneficiary_video_1min");
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Runs the screen's load sequence. The profile must be loaded first because every later
        /// step depends on it. Beneficiaries are loaded before the walkthrough check and the
        /// rates-video flag, because both read _beneficiaries. Any exception stops the rest of the
        /// sequence and is reported to the tracker.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                await base.StartAsync(cancellationToken);

                var trackingMap = new Dictionary<string, string>
                {
                    { "ScreenName", NavigationKey },
                    { "Screen Title", LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title") },
                    { "Tab Title", LocalizationHelpers.GetString("MyBeneficiaries") }
                };
                EventTracker?.Log("v3_mt_screen_load", trackingMap);

                // The transfer method comes from shared navigation parameters that the previous
                // screen set.
                TransferType = NavigationServiceParameters.MoneyTransfer.Method;

                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                // With no cached profile, none of the flags, lists or loyalty data are loaded, and
                // they keep their defaults.
                if (_userProfile != null)
                {
                    await GetGoldIncentiveTicketInfoAsync(cancellationToken);

                    // The "MoneyTransfer" experiment group is looked up once and reused for both
                    // experiment checks below.
                    var experimentGroup = _userProfile.ExperimentGroups?.First(group =>
                        group.FeatureName.EqualsCI("MoneyTransfer"));
                    var noLoyaltyExperiment =
                        experimentGroup?.Experiments?.First(experiment =>
                            experiment.Name.EqualsCI("NoLoyalty"));
                    IsNoLoyaltyEnabled = (noLoyaltyExperiment?.GroupCode.EqualsCI("B")).GetValueOrDefault();

                    var gwWithoutBannerExperiment =
                        experimentGroup?.Experiments?.First(experiment =>
                            experiment.Name.EqualsCI("GW_WithoutBanner"));
                    // This goes into shared Globals rather than this view model, so the guided
                    // walkthrough elsewhere can read it. It is true only for group "A".
                    Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment =
                        (gwWithoutBannerExperiment?.GroupCode.EqualsCI("A")).GetValueOrDefault();
                    
                    var remoteConfigKey = FirebaseRemoteConfiguration.GetKey("enable_remove_beneficiary_step");
                    var freeTransferOrRemoveBeneficiaryEnabled =
                        await _remoteConfigurationService.GetBooleanAsync(remoteConfigKey, false);
                    // The same flag is written to the shared navigation parameters and to this
                    // view model's property. The property has no Set call, so a change
                    // notification is raised explicitly on the next line.
                    BelteZo.Models.NavigationServiceParameters.MoneyTransfer.IsRemoveBeneficiaryStepEnabled = IsRemoveBeneficiaryStepEnabled =
                        freeTransferOrRemoveBeneficiaryEnabled;
                    RaisePropertyChanged(nameof(IsRemoveBeneficiaryStepEnabled));

                    var isEligibleForFreeTransferExpiry =
                        await MoneyTransferHelpers.GetFreeTransferExpiryEligibility(cancellationToken);

                    IsFreeTransferEnabled = isEligibleForFreeTransferExpiry;

                    await GetBeneficiariesAsync(cancellationToken);

                    // The walkthrough check runs only on Android. On other platforms the
                    // walkthrough flags keep their default of false.
                    if (Globals.DevicePlatform == DevicePlatform.Android)
                        await GetGuidedWalkthroughEligibilityAndDetailsAsync(cancellationToken);

                    CanShowEhRatesAreBetterVideo =
                        _userProfile.Nationality.EqualsCI("IND") && _userProfile.MoneyTransferTransactionsCount > 1 &&
                        _beneficiaries.Any();

                    await GetLoyaltyDetailsAsync(cancellationToken);

                    // IsFreeTransferEnabled is assigned earlier but announced only here, after the
                    // beneficiaries and loyalty data have loaded.
                    RaisePropertyChanged(nameof(IsFreeTransferEnabled));
                }
            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Decides whether to show the guided walkthrough and whether to highlight the beneficiary
        /// list. All three flags start as false, so any early return leaves them off. When the
        /// service reports the user as eligible, the details are fetched directly. Otherwise the
        /// fallback rules below may still turn it on.
        /// </summary>
        private async Task GetGuidedWalkthroughEligibilityAndDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                BelteZo.Models.NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough =
                    CanHighlightBeneficiariesList = IsEligibleForGuidedWalkthrough = false;

                // When MT stories are enabled, the walkthrough is skipped entirely.
                if (_userProfile == null || BelteZo.Models.NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
                {
                    return;
                }

                var remoteConfigKey = FirebaseRemoteConfiguration.GetKey("enable_money_transfer_guided_walkthrough");
                var isEnabled = await _remoteConfigurationService.GetBooleanAsync(remoteConfigKey, false);
                // Only nationality codes "IND", "PAK", "BGD" and "NPL" qualify.
                var isEligibleCountry =
                    _userProfile.Nationality.EqualsCI("IND") || _userProfile.Nationality.EqualsCI("PAK") ||
                    _userProfile.Nationality.EqualsCI("BGD") || _userProfile.Nationality.EqualsCI("NPL");

                if (!isEnabled || !isEligibleCountry || _secureStorage == null) return;

                // block with existing experiment
                if (_userProfile.MoneyTransferTransactionsCount > 0 &&
                    MoneyTransferHelpers.GetGoldIncentiveEligibility()) return;

                // The service's answer is used as the starting eligibility. The block below only
                // runs when the service says no.
                var isGuidedWalkthroughEligibleUser =
                    await _moneyTransferService.GetGuidedWalkthroughEligibilityAsync(cancellationToken);
                IsEligibleForGuidedWalkthrough = isGuidedWalkthroughEligibleUser;
                if (!IsEligibleForGuidedWalkthrough)
                {
                    // A saved language other than "en", "hi-en" or "ur-en" keeps the user
                    // ineligible. When no language is saved, the check continues.
                    var savedCulture = await _secureStorage
                        .GetAsync<Language>("AppLanguage")
                        .ConfigureAwait(false);

                    // These checks read _beneficiaries, which StartAsync has already filled before
                    // this method runs.
                    if (savedCulture != null
                        && !savedCulture.Culture.EqualsCI("en")
                        && !savedCulture.Culture.EqualsCI("hi-en")
                         && !savedCulture.Culture.EqualsCI("ur-en"))
                    {
                        return;
                    }

                    // non GW eligible users
                    if (_userProfile.MoneyTransferTransactionsCount > 1 && _beneficiaries.Any())
                        return;

                    // new users
                    if (_userProfile.MoneyTransferTransactionsCount <= 1 && _beneficiaries.Any())
                    {
                        // For example, a user with 1 transaction and 2 beneficiaries gets both the
                        // highlight and the walkthrough. A user with 3 transactions and no
                        // beneficiaries gets the walkthrough without the highlight.
                        CanHighlightBeneficiariesList = true;
                    }

                    IsEligibleForGuidedWalkthrough = true;
                }

                // Reached either when the service says the user is eligible or when the fallback
                // rules make the user eligible.
                await GetGuidedWalkthroughDetailsAsync(cancellationToken);
            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
            finally
            {
                // This runs on every path, including the early returns, so the busy counter is
                // rebalanced and the view re-reads the eligibility flag.
                DecrementBusyCounter();
                RaisePropertyChanged(nameof(IsEligibleForGuidedWalkthrough));
            }
        }

        /// <summary>
        /// Stores the walkthrough media and the user's nationality in shared navigation parameters
        /// for the walkthrough screens. A failure is only reported, and the eligibility already set
        /// is left in place.
        /// </summary>
        private async Task GetGuidedWalkthroughDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughMultimedia =
                    await _moneyTransferService.GetMoneyTransferMultimediaAsync(cancellationToken, "2");
                BelteZo.Models.NavigationServiceParameters.MoneyTransfer.GuidedWalkthroughCountry =
                    _userProfile?.Nationality;
            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
        }

        /// <summary>
        /// Fetches loyalty details into the backing field and pushes the loyalty count to the
        /// tracker's user profile. The change notification for LoyaltyDetails is raised in finally,
        /// so the view refreshes even when the fetch fails.
        /// </summary>
        private async Task GetLoyaltyDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                _loyaltyDetails =
                    await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(false, cancellationToken);

                if (_loyaltyDetails != null)
                {
                    // LoyaltyDetails returns the field that was just assigned, so this reads the
                    // freshly fetched count.
                    await EventTracker?.UpdateUserProfileAsync("LoyaltyCounter", LoyaltyDetails.LoyaltyCount.ToString());
                }
            }
            catch (Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
                RaisePropertyChanged(nameof(LoyaltyDetails));
            }
        }

        /// <summary>
        /// Rebuilds the beneficiary list from the service. It skips null entries and
        /// "DIRECTTRANSFER" beneficiaries. For "CASHPICKUP" beneficiaries it fills in the country
        /// name and the cash-pickup provider from the corridor list. The list is replaced before
        /// the fetch, so a failure part way leaves only the entries added so far. The view is
        /// notified in finally either way.
        /// </summary>
        private async Task GetBeneficiariesAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                _beneficiaries = new List<MoneyTransferBeneficiary>();

                var beneficiariesResponse =
                    await _moneyTransferService.GetMoneyTransferBeneficiariesAsync(cancellationToken);

                if (beneficiariesResponse.Any())
                    foreach (var benef in beneficiariesResponse)
                    {
                        if (benef == null)
                            continue;

                        if (benef.TransferMethod.EqualsCI("DIRECTTRANSFER"))
                            continue;

                        var paymentType = benef.TransferMethod;

                        if (paymentType.EqualsCI("CASHPICKUP"))
                        {
                            // Corridors are fetched only when the first cash-pickup beneficiary is
                            // met, and the result is kept for the rest of the loop and for later
                            // calls.
                            _moneyTransferCountries ??=
                                await _moneyTransferService.GetMoneyTransferCorridorsAsync(cancellationToken);
                            // Corridors are matched on the two-letter country code.
                            var beneficiaryCountry = _moneyTransferCountries.First(c =>
                                c.Code2 == benef.CountryCode2);


                            if (beneficiaryCountry != null &&
                                beneficiaryCountry.MoneyTransferMethods.Any())
                            {
                                // The provider name comes from the corridor's first transfer
                                // method of type "CASHPICKUP". It becomes an empty string when no
                                // provider name is found.
                                benef.CashPickUpProvider =
                                    beneficiaryCountry.MoneyTransferMethods.First(x =>
                                            x.MoneyTransferMethodType
                                                .EqualsCI("CASHPICKUP"))
                                        ?.ProviderDetails?.ProviderName ?? string.Empty;
                            }

                            if (beneficiaryCountry != null)
                            {
                                benef.CountryName = beneficiaryCountry.Name;
                            }
                        }

                        _beneficiaries.Add(benef);
                    }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
                RaisePropertyChanged(nameof(Beneficiaries));
            }
        }

        /// <summary>
        /// Looks up the gold-incentive ticket number only for users with at least one transaction
        /// who pass the gold-incentive eligibility check. Otherwise GoldIncentiveTicketNumber stays
        /// unchanged, but it is still announced in finally.
        /// </summary>
        private async Task GetGoldIncentiveTicketInfoAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                if (_userProfile?.MoneyTransferTransactionsCount == 0)
                    return;

                if (!MoneyTransferHelpers.GetGoldIncentiveEligibility())
                    return;

                var goldIncentiveTicketDetail =
                    await _moneyTransferService.GetGoldIncentiveTicketInfoAsync(cancellationToken);

                GoldIncentiveTicketNumber = goldIncentiveTicketDetail?.TicketNumber;
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
                RaisePropertyChanged(nameof(GoldIncentiveTicketNumber));
            }
        }
        
        private async Task ExecutePlayVideoFullscreenCommandAsync() => 
            await TaskManager.ExecuteWithCancellationToken(ExecutePlayVideoFullscreenCommandAsync);

        /// <summary>
        /// Logs the user's corridor country name and opens the profile's video fullscreen. The flag
        /// blocks a second start while the platform call is still awaited.
        /// </summary>
        private async Task ExecutePlayVideoFullscreenCommandAsync(CancellationToken cancellationToken)
        {
            if (_isVideoPlaying)
                return;

            _isVideoPlaying = true;

            if (_moneyTransferCountries == null)
                _moneyTransferCountries = await _moneyTransferService.GetMoneyTransferCorridorsAsync(cancellationToken);

            // The profile's nationality is matched against each corridor's three-letter code to
            // find the country name for the event.
            var countryName = _moneyTransferCountries.First(c => (c.Code3 == _userProfile.Nationality))?.Name;

            EventTracker?.Log("transfer_video", new Dictionary<string, string> {{"Country", countryName}});

            await _platformService.PlayVideoFullScreenAsync(_userProfile?.MoneyTransferVideoURL);

            _isVideoPlaying = false;
        }

        private async Task ExecuteSelectBeneficiaryCommandAsync(MoneyTransferBeneficiary beneficiary) => 
            await TaskManager.ExecuteWithCancellationToken((ct) => ExecuteSelectBeneficiaryCommandAsync(beneficiary, ct));

        /// <summary>
        /// Records the selection, stores the beneficiary as a navigation parameter, then either
        /// opens the fraud warning or passes the selection on to the shared helper. This method has
        /// no catch, so errors reach the caller, but finally still lowers the busy counter.
        /// </summary>
        private async Task ExecuteSelectBeneficiaryCommandAsync(MoneyTransferBeneficiary beneficiary, CancellationToken cancellationToken)
        {
            if (beneficiary == null)
                return;

            try
            {
                IncrementBusyCounter();

                var eventProps = new Dictionary<string, string>
                {
                    {"ScreenName", NavigationKey},
                    {"Screen Title", LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title")},
                    {"Tab Title", LocalizationHelpers.GetString("MyBeneficiaries")},
                    {"Source", beneficiary?.Id},
                    {"Beneficiary Name", beneficiary?.GetFullName()},
                };
                EventTracker?.Log("v3_mt_list_item_selected", eventProps);

                // Old beneficiary parameters are cleared before the new one is added, so the next
                // screens do not mix data from an earlier selection.
                MoneyTransferHelpers.ClearOldMoneyTransferBeneficiaryDetails(NavigationService);

                NavigationService.AddParameter("SelectedBeneficiary", beneficiary);

                var remoteConfigKey = FirebaseRemoteConfiguration.GetKey("enable_mt_fraud_warning_message");
                var isFraudWarningMessageEnabled =
                    await _remoteConfigurationService.GetBooleanAsync(remoteConfigKey, false);
                // The profile and loyalty details are filled only if StartAsync did not already
                // load them, so the helper below gets them even when the screen's load failed.
                _userProfile ??= await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                _loyaltyDetails ??=
                    await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(false, cancellationToken);

                // With the fraud warning on, the warning screen opens as a modal
                // and the normal selection flow is not run here.
                if (isFraudWarningMessageEnabled)
                {
                    await NavigateToAsync("MoneyTransferFraudWarning",
                        NavigationLink.Modal);
                    return;
                }

                // The helper receives the full beneficiary list along with the chosen entry.
                await MoneyTransferHelpers.ExecuteSelectBeneficiaryCommandAsync(_userProfile, beneficiary,
                    _loyaltyDetails, _beneficiaries, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task ExecuteDeleteBeneficiaryCommandAsync(MoneyTransferBeneficiary beneficiary) => 
            await TaskManager.ExecuteWithCancellationToken((ct) => ExecuteDeleteBeneficiaryCommandAsync(beneficiary, ct));

        /// <summary>
        /// Asks for confirmation and, only on Ok, deletes the beneficiary on the server, updates
        /// the stored count, and then removes it from the list shown on screen. If the server
        /// delete fails, the list is left unchanged and the error goes to ErrorHandler.
        /// </summary>
        private async Task ExecuteDeleteBeneficiaryCommandAsync(MoneyTransferBeneficiary beneficiary, CancellationToken cancellationToken)
        {
            if (beneficiary == null)
                return;

            try
            {
                IncrementBusyCounter();
                var result =
                    await _dialogService.ShowAsync(string.Empty, LocalizationHelpers.GetString("Beneficiary_Delete_Confirm"),
                        LocalizationHelpers.GetString("CTA_No_Cancel"), LocalizationHelpers.GetString("CTA_Yes_Delete"), false, cancellationToken);
                if (result == DialogResponse.Ok)
                {
                    LogDeleteBeneficiary(beneficiary);
                    await _moneyTransferService.DeleteMoneyTransferBeneficiaryAsync(beneficiary.Id, cancellationToken);
                    // This runs before the local Remove, so the helper sees the list while it
                    // still contains the deleted beneficiary.
                    await MoneyTransferHelpers.UpdateMTInternationalBeneficiaryCountLocally(
                        cancellationToken,
                        Beneficiaries);
                    // Removing from Beneficiaries also changes _beneficiaries, because both refer
                    // to the same list. The explicit notification is needed because the list
                    // reference itself does not change.
                    Beneficiaries.Remove(beneficiary);
                    RaisePropertyChanged(nameof(Beneficiaries));
                    // Raises the shared flag that marks the beneficiary list for a forced refresh
                    // after a delete.
                    BelteZo.Base.Services.Helpers.Globals.IsMTBeneficiariesForceRefreshRequired = true;
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private void LogDeleteBeneficiary(MoneyTransferBeneficiary beneficiary)
        {
            var eventDataDic = new Dictionary<string, string>
            {
                {"Transfer Type", beneficiary?.TransferMethod ?? string.Empty}
            };

            EventTracker?.Log("transfer_delete_confirm", eventDataDic);
        }

        /// <summary>
        /// Passes the current beneficiaries to the next screens before running the add flow. The
        /// option type argument is not read.
        /// </summary>
        private async Task ExecuteAddBeneficiaryCommandAsync(MoneyTransferBeneficiaryOptionType optionType)
        {
            NavigationService.AddParameter("ExistingBeneficiaries", _beneficiaries);

            await TaskManager.ExecuteWithCancellationToken(ExecuteAddBeneficiaryCommandAsync);
        }

        /// <summary>
        /// Runs the add flow, or opens the fraud warning instead when that remote flag is on. The
        /// submit event is always logged in finally. Status is "fail" only when an exception left a
        /// non-blank message, so the fraud-warning path logs "success".
        /// </summary>
        private async Task ExecuteAddBeneficiaryCommandAsync(CancellationToken cancellationToken)
        {
            var errorMessage = string.Empty;

            try
            {
                IncrementBusyCounter();
                
                MoneyTransferHelpers.ClearOldMoneyTransferBeneficiaryDetails(NavigationService);

                var remoteConfigKey = FirebaseRemoteConfiguration.GetKey("enable_mt_fraud_warning_message");
                var isFraudWarningMessageEnabled =
                    await _remoteConfigurationService.GetBooleanAsync(remoteConfigKey, false);

                if (isFraudWarningMessageEnabled)
                {
                    await NavigateToAsync("MoneyTransferFraudWarning",
                        NavigationLink.Modal);
                    return;
                }
                
                await MoneyTransferHelpers.ExecuteAddBeneficiaryCommandAsync(_userProfile, _beneficiaries, cancellationToken);
            }
            catch (Exception e)
            {
                errorMessage = e.Message;
                // The exception message is kept so the finally block can report it. For example, a
                // message of "Timeout" produces Status "fail" with that message.
                await EventTracker.ErrorAsync(e);
            }
            finally
            {
                DecrementBusyCounter();
                var status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
                
                var eventProps = new Dictionary<string, string>
                {
                    {"ScreenName", NavigationKey},
                    {"Screen Title", LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title")},
                    {"Tab Title", LocalizationHelpers.GetString("MyBeneficiaries")},
                    {"Error Message", errorMessage ?? string.Empty},
                    { "Status", status ?? string.Empty}
                };
                EventTracker?.Log("v3_mt_continue_button_submit", eventProps);
            }
        }

        /// <summary>
        /// Logs eventName only when no record of it exists yet, then marks it as recorded. A name
        /// that is already in the dictionary is never logged again.
        /// </summary>
        private void TrackVideoPlayerEventIfNotTracked(string eventName)
        {
            if (_eventsDictionary == null || !_eventsDictionary.TryGetValue(eventName, out var trackedEvent) && !trackedEvent)
            {
                EventTracker?.Log(eventName);

                if (_eventsDictionary == null)
                    _eventsDictionary = new Dictionary<string, bool>();

                _eventsDictionary[eventName] = true;
            }
        }
        
        /// <summary>
        /// Logs a banner click for the free-transfer expiry banner, with the watch-video label as
        /// the source, before opening the video screen.
        /// </summary>
        private async Task ExecuteNavigateToFreeTransferVideoAsync()
        {
            var eventProps = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title") },
                { "Tab Title", LocalizationHelpers.GetString("MyBeneficiaries") },
                { "BannerName", "FreeTransferExpiry" },
                { "Source", Strings.FreeTransfer_WatchVideo + " CTA" },
            };
            EventTracker?.Log("v3_mt_banner_click", eventProps);
            
            // Navigates forward from the current key as a plain push, so the user
            // can come back to this list.
            await _navigationService.NavigateToAsync(NavigationServiceParameters.CurrentNavigationKey, "MoneyTransferFreeTransferVideo", NavigationLink.Simple);
        }
        
        /// <summary>
        /// Logs a banner click for the gold-incentive acquisition banner.
        /// </summary>
        private async Task ExecuteNavigateToGoldIncentiveTicketDetailsAsync()
        {
            var eventProps = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", LocalizationHelpers.GetString("MoneyTransfer_Type_International_Title") },
                { "Tab Title", LocalizationHelpers.GetString("MyBeneficiaries") },
                { "BannerName", "GoldIncentiveAcquisition" },
            };
            EventTracker?.Log("v3_mt_banner_click", eventProps);
            
            // The ticket screen opens as a modal over this list.
            await NavigateToAsync("MoneyTransferAcquisitionGoldTicket",
                NavigationLink.Modal);
        }

        #endregion
    }
}
