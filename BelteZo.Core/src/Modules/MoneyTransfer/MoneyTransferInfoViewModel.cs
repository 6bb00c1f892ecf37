/*
 * Drives the screen shown after a money transfer or beneficiary check. It reads the transfer's
 * method, status, beneficiary and server response from shared navigation parameters, shows a
 * success or in-progress title, and decides which screen comes next. StartAsync runs first: it
 * fills the bindable state, logs analytics and builds any delay message. For users in certain
 * wizard flows whose RMT profile status is Missing or Pending, it also submits the transfer
 * through one of three post methods, chosen by transfer method. ExecuteContinueCommandAsync, also
 * reached through the back command, then uses that state, a remote flag and experiment groups to
 * route onward, and clears the stored response.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Core.Services.Users;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Localization;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.InAppRating;
using BelteZo.Models.Consts;
using Xamarin.Essentials;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferInfoViewModel : ViewModelBase
    {
        private readonly IInAppRatingService _ratingService;
        private readonly IPlatformService _platformService;
        private readonly IUsersService _usersService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;


        private IReadOnlyList<Country> _moneyTransferCountries;
        /// <summary>
        /// Profile used for the RMT status check; filled lazily in
        /// SendMoneyForRmtStatusMissingOrPendingProfile and kept apart from the local profile that
        /// StartAsync reads.
        /// </summary>
        private UserProfile _userProfile;
        /// <summary>
        /// Emptied in StartAsync and set to "FAILED" by the bank and direct transfer posts;
        /// PostMoneyTransferAsync passes it to LogOtpSubmitEvent, where an empty value means a
        /// success event.
        /// </summary>
        private string _errorMessage;
        /// <summary>
        /// True only when the user's NoLoyalty experiment group code is B; it sends routing to the
        /// referral program instead of the loyalty status screen.
        /// </summary>
        private bool _isNoLoyaltyEnabled;
        private string _referralCode;
        /// <summary>
        /// OTP reason copied from navigation parameters in StartAsync; LogOtpSubmitEvent uses it to
        /// choose the analytics event key.
        /// </summary>
        private string _otpReason;
        /// <summary>
        /// Reset to zero on each start and used only as an attribute in OTP analytics.
        /// </summary>
        private int _otpRetryCount;
        private string _cashPickupProvider;
        private string _transferMethod;
        private string _transferStatus;
        private Country _country;
        /// <summary>
        /// Provider name shown for cash pickup and wallet transfers; stays unset for other methods.
        /// </summary>
        public string CashPickupProvider
        {
            get => _cashPickupProvider;
            private set => Set(ref _cashPickupProvider, value);
        }
        /// <summary>
        /// Bound command that opens the cash pickup provider's locations page.
        /// </summary>
        public IAsyncCommand NavigateToPickUpLocationsAsyncCommand { get; }

        /// <summary>
        /// Transfer method code such as CASHPICKUP, WALLET, BANKTRANSFER or DIRECTTRANSFER,
        /// compared without regard to case throughout.
        /// </summary>
        public string TransferMethod
        {
            get => _transferMethod;
            private set => Set(ref _transferMethod, value);
        }

        /// <summary>
        /// The setter also raises a Title change, because GetTitle picks the success text from this
        /// value.
        /// </summary>
        public string TransferStatus
        {
            get => _transferStatus;
            private set
            {
                Set(ref _transferStatus, value);
                RaisePropertyChanged(nameof(Title));
            }
        }

        public Country Country
        {
            get => _country;
            private set => Set(ref _country, value);
        }

        /// <summary>
        /// Auto-properties set in StartAsync without raising change notifications.
        /// </summary>
        public bool IsFirstMoneyTransfer { get; private set; }
        public MoneyTransferBeneficiary Beneficiary { get; private set; }


        /// <summary>
        /// Delay properties filled by UpdateMoneyTransferDelayInformation; only
        /// IsMoneyTransferDelayed raises a change notification, from that method's finally block.
        /// </summary>
        public bool IsMoneyTransferDelayed { get; private set; }
        public string DownTimeDelayMessageTitle { get; private set; }
        public string DownTimeDelayMessageSubTitle { get; private set; }

        /// <summary>
        /// Filled only for Western Union transfers with the congrats-details remote flag on;
        /// otherwise it stays null.
        /// </summary>
        public Dictionary<string, string> TransferDetails { get; private set; }


        /// <summary>
        /// Read from remote configuration in StartAsync and again in ExecuteContinueCommandAsync,
        /// with false passed as the fallback argument.
        /// </summary>
        public bool EnableTransferDetailsOnCongratsScreen { get; private set;}
        /// <summary>
        /// Group code from the Retention_GoldAndSpinWheel experiment, set only on Android and not
        /// after a beneficiary check; A sends Continue to the spin wheel and B to the gold ticket.
        /// </summary>
        public string SpinAndGoldRetentionExperimentGroup { get; private set; } 
        /// <summary>
        /// A beneficiary check gets the checking title. The four transfer info types get the
        /// success title only when TransferStatus equals SUCCESSFUL, ignoring case. Every other
        /// case, including those types with any other status, falls through to the on-the-way
        /// title.
        /// </summary>
        protected override string GetTitle()
        {

            switch (NavigationServiceParameters.MoneyTransfer.InfoType)
            {
                case MoneyTransferInfoTypes.BenificiaryCheck:
                    return LocalizationHelpers.GetString("CheckingYourBeneficiary");
                case MoneyTransferInfoTypes.IntlTransferConfirmation:
                case MoneyTransferInfoTypes.CashPickup:
                case MoneyTransferInfoTypes.Wallet:
                case MoneyTransferInfoTypes.Local:
                    if (TransferStatus.EqualsCI("SUCCESSFUL"))
                    {
                        return LocalizationHelpers.GetString("TransferSuccessful");
                    } 
                    break;
            }
            return LocalizationHelpers.GetString("TransferOnTheWay");
           
        }

        /// <summary>
        /// Key logged as ScreenName in this screen's analytics events.
        /// </summary>
        public override string NavigationKey => "MoneyTransferInfo";

        #region Constructor

        /// <summary>
        /// Only stores the services and builds the pick-up locations command; all loading happens
        /// in StartAsync.
        /// </summary>
        public MoneyTransferInfoViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IMoneyTransferService moneyTransferService, IInAppRatingService ratingService,  IPlatformService platformService, IUsersService usersService, IRemoteConfigurationService remoteConfigurationService) 
            : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _ratingService = ratingService;
            _platformService = platformService;
            _usersService = usersService;
            _remoteConfigurationService = remoteConfigurationService;
            NavigateToPickUpLocationsAsyncCommand = Command.Async(ExecuteNavigateToPickUpLocationsCommandAsync);
        }

       


        #endregion

        #region Methods
        /// <summary>
        /// Loads the screen state from navigation parameters, remote configuration and the cached
        /// profile. Every failure is logged by the catch and not rethrown, so a failure midway
        /// leaves the later properties at their earlier or default values.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                await base.StartAsync(cancellationToken);
                Dictionary<string, string> eventDictionary = new Dictionary<string, string>
                {
                    ["ScreenName"] = NavigationKey,
                    ["Screen Title"] = Title
                };
                EventTracker?.Log("v3_mt_screen_load", eventDictionary);
                // Resetting these keeps a previous visit's retry count and error text out of the
                // OTP analytics that the post methods log.
                _otpRetryCount = 0;
                _errorMessage = string.Empty;

                // Same beneficiary that LogMoneyTransferSuccessEvent reads, and the one the post
                // methods send money to.
                Beneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>(NavigationServiceParameters.MoneyTransfer.SelectedBeneficiary);
                var key = FirebaseRemoteConfiguration.GetKey("enable_transfer_details_on_congrats_screen", true);
                EnableTransferDetailsOnCongratsScreen = await _remoteConfigurationService.GetBooleanAsync(key, false);

                // Transfer details for the congrats screen are taken only for Western Union, with
                // the remote flag on, and when the method is not DIRECTTRANSFER.
                if (NavigationServiceParameters.MoneyTransfer.IsWesternUnion && EnableTransferDetailsOnCongratsScreen && !TransferMethod.EqualsCI("DIRECTTRANSFER"))
                {
                    TransferDetails = NavigationService.GetParameter<Dictionary<string, string>>(NavigationServiceParameters.MoneyTransfer.FinalSummaryTransferDetails);
                }

                TransferMethod = NavigationServiceParameters.MoneyTransfer.Method;
                // Status drives the title through the TransferStatus setter.
                TransferStatus = NavigationService.GetParameter("Status");
                _otpReason = NavigationServiceParameters.OTPReason;
                // Cash pickup and wallet share the provider name; an empty or whitespace provider
                // on the selected country is replaced with a localized placeholder.
                if (TransferMethod.EqualsCI("CASHPICKUP") || TransferMethod.EqualsCI("WALLET"))
                {
                    var selectedCountry = NavigationService.GetParameter<Country>(NavigationServiceParameters.SelectedCountry);
                    CashPickupProvider = selectedCountry.CashPickUpProvider;
                    if (string.IsNullOrWhiteSpace(CashPickupProvider))
                    {
                        CashPickupProvider = BelteZo.Localization.LocalizationHelpers.GetString("CashPickup_ProviderNamePlaceholder");
                    }
                }            
                // Success analytics are logged here for bank, cash pickup and wallet methods only;
                // DIRECTTRANSFER logs no success event at this point.
                if (TransferMethod.EqualsCI("BANKTRANSFER") || TransferMethod.EqualsCI("CASHPICKUP") || TransferMethod.EqualsCI("WALLET"))
                {
                    LogMoneyTransferSuccessEvent();
                }

                CanContinue = true;
                // Reads the response already stored in navigation parameters, so the delay message
                // reflects the response held at this point, not one posted later in this method.
                UpdateMoneyTransferDelayInformation();

                // A null cached profile skips the experiments, IsFirstMoneyTransfer and the RMT
                // submission below.
                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                if (userProfile is not null)
                {
                    // The MoneyTransfer experiment group supplies both the retention experiment
                    // and the NoLoyalty experiment read below.
                    var moneyTransferGroup = userProfile?.ExperimentGroups?.First(group => group.FeatureName.EqualsCI("MoneyTransfer"));
                    #region In-App Rating Check
                    // The retention group is needed only on Android and not after a beneficiary
                    // check, which matches where ExecuteContinueCommandAsync consults it.
                    if (Globals.DevicePlatform == DevicePlatform.Android && NavigationServiceParameters.MoneyTransfer.InfoType != MoneyTransferInfoTypes.BenificiaryCheck)
                    {
                        SpinAndGoldRetentionExperimentGroup = moneyTransferGroup?.Experiments?.First(experiment => experiment.Name.EqualsCI("Retention_GoldAndSpinWheel"))?.GroupCode; 
                        // Raised by hand because the auto-property setter raises nothing.
                        RaisePropertyChanged(nameof(SpinAndGoldRetentionExperimentGroup));                    
                    }
                    #endregion In-App Rating Check
                    var experimentNoLoyalty = moneyTransferGroup?.Experiments?.First(experiment => experiment.Name.EqualsCI("NoLoyalty"));

                    // A missing NoLoyalty experiment counts as not enabled.
                    _isNoLoyaltyEnabled = experimentNoLoyalty is not null && experimentNoLoyalty.GroupCode.EqualsCI("B");
                    IsFirstMoneyTransfer = NavigationService.GetParameter<bool>("IsFirstTransfer");
                    // In these two wizard flows this screen submits the transfer itself, once the
                    // called method confirms the RMT profile status.
                    if (NavigationServiceParameters.WizardFlow == WizardFlow.UpdateEmiratesIdDuringMTWithRmtStatusMissing || NavigationServiceParameters.WizardFlow == WizardFlow.RMTProfileStatusPendingLessThan3Days)
                    {
                        await SendMoneyForRmtStatusMissingOrPendingProfile(cancellationToken);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged; the screen stays open with whatever state was set before
                // the failure.
                await EventTracker?.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Back runs the Continue routing under a task manager cancellation token instead of
        /// returning to the previous page.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync() => TaskManager.ExecuteWithCancellationToken(ExecuteContinueCommandAsync);

        /// <summary>
        /// Only cash pickup has a provider URL to open; for wallet or any other method the command
        /// does nothing.
        /// </summary>
        private async Task ExecuteNavigateToPickUpLocationsCommandAsync()
        {
            if (TransferMethod.EqualsCI("CASHPICKUP"))
            {
                var url = CountryHelper.GetCashPickupProviderUrl(NavigationService.GetParameter<Corridor>(NavigationServiceParameters.SelectedCountry));
                await _platformService.OpenUrlAsync(url);
            }
        }

        /// <summary>
        /// Routes the user onward from the result screen, and the first matching rule wins. For
        /// example, on Android with gold incentive eligibility false and retention group B, the
        /// user goes to the gold ticket screen before the rating service is even queried.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            string errorMessage = string.Empty;
            try
            {
                IncrementBusyCounter();
                // Transfer details and the rating flow are cleared before routing, so the next
                // screen does not start with stale values.
                NavigationService.DeleteParameter(NavigationServiceParameters.MoneyTransfer.FinalSummaryTransferDetails);
                NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.Unknown;            
                // A beneficiary check returns to the beneficiaries tab, then clears the money
                // transfer navigation parameters.
                if (NavigationServiceParameters.MoneyTransfer.InfoType == MoneyTransferInfoTypes.BenificiaryCheck)
                {
                    NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
                    await NavigateToAsync(NavigationKeys.MoneyTransferMain, NavigationLink.Root);
                    NavigationHelpersCore.ClearMoneyTransferNavigationParameters(NavigationService);
                }
                else
                {
                    // The flag is read again instead of reusing the value from StartAsync, so a
                    // configuration change made in between takes effect.
                    var key = FirebaseRemoteConfiguration.GetKey("enable_transfer_details_on_congrats_screen", true); 
                    EnableTransferDetailsOnCongratsScreen = await _remoteConfigurationService.GetBooleanAsync(key, false);

                    // Cash pickup with the flag on passes the stored response on as the pin info
                    // parameter. This must happen before the finally block sets
                    // MoneyTransferResponse to null.
                    if(EnableTransferDetailsOnCongratsScreen && NavigationServiceParameters.MoneyTransfer.InfoType == MoneyTransferInfoTypes.CashPickup)
                    {
                    NavigationService.AddParameter(NavigationServiceParameters.MoneyTransfer.CashPickupPinInfo, NavigationServiceParameters.MoneyTransfer.MoneyTransferResponse);
                    await NavigateToAsync(NavigationKeys.MoneyTransferCashPickupInfo, NavigationLink.Root);
                        return;
                    } 
                    
                    #region Gold Andriod Retention Experiment
                    // Android-only incentives come before rating and loyalty routing: gold
                    // eligibility first, then retention group A to the spin wheel or B to the gold
                    // ticket. Any other group falls through.
                    if (Globals.DevicePlatform == DevicePlatform.Android)
                    {
                        if (MoneyTransferHelpers.GetGoldIncentiveEligibility())
                        {
                            await NavigateToAsync(NavigationKeys.MoneyTransfer.MoneyTransferAcquisitionGoldTicket, NavigationLink.Root);
                            return;
                        }
                        var spinAndGoldExperimentGroups = SpinAndGoldRetentionExperimentGroup;
                        if (spinAndGoldExperimentGroups.EqualsCI("A") ||
                            spinAndGoldExperimentGroups.EqualsCI("B"))
                        {
                            string navigationKey = spinAndGoldExperimentGroups.EqualsCI("A") ?
                                NavigationKeys.MoneyTransfer.MoneyTransferSpinWheel : NavigationKeys.MoneyTransfer.MoneyTransferGoldTicket;
                            await NavigateToAsync(navigationKey, NavigationLink.Root);
                            return;
                        }
                    }
                    #endregion Gold Andriod Retention Experiment
                    #region In-App Rating Check
                    // Rating data is fetched only when no earlier rule has navigated; a null
                    // result counts as not allowed to show the rating.
                    var showRating = await _ratingService.GetShowRatingAsync(cancellationToken);                    
                    // Order matters here. The wizard flows go to history first, then the Pakistan
                    // destination, then the rating prompt, then a PK beneficiary, and finally
                    // referral or loyalty status depending on _isNoLoyaltyEnabled.
                    if (NavigationServiceParameters.WizardFlow == WizardFlow.UpdateEmiratesIdDuringMTWithRmtStatusMissing || NavigationServiceParameters.WizardFlow == WizardFlow.NavigateToMTStatusForMissingOrPendingRmtStatusProfiles)
                    {
                        NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
                        await NavigateToAsync(NavigationKeys.MoneyTransferMain, NavigationLink.Root);
                    }
                    else if (NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.Pakistan)
                    {
                        if (showRating?.CanShowInApp == true) // In App Rating
                        {
                            NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.MtPk;
                            await NavigateToAsync(NavigationKeys.InAppRating, NavigationLink.Root);
                        }
                        else
                        {
                            await NavigateToAsync(NavigationKeys.MoneyTransferReferralProgram, NavigationLink.Root);
                        }
                    }
                    else if (showRating?.CanShowInApp == true) // In App Rating
                    {
                        NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.MoneyTransfer;
                        await NavigateToAsync(NavigationKeys.InAppRating, NavigationLink.Root);
                    }
                    else if (Beneficiary.CountryCode2.Equals("PK"))
                    {
                        NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
                        await NavigateToAsync(NavigationKeys.MoneyTransferMain, NavigationLink.Root);
                    }
                    else
                    {
                        await NavigateToAsync(_isNoLoyaltyEnabled ? NavigationKeys.MoneyTransferReferralProgram : NavigationKeys.MoneyTransferLoyaltyStatus, NavigationLink.Root);
                    } 
                    #endregion In-App Rating Check
                }
            }
            catch (Exception ex)
            {
                // A failure still navigates, using the same fallback order without the rating
                // prompt, and the stored message marks the continue event as fail.
                errorMessage = ex.Message;
                await EventTracker.ErrorAsync(ex);
                if (NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.Pakistan)
                {
                    await NavigateToAsync(NavigationKeys.MoneyTransferReferralProgram, NavigationLink.Root);
                }
                else if (Beneficiary.CountryCode2.Equals("PK"))
                {
                    NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
                    await NavigateToAsync(NavigationKeys.MoneyTransferMain, NavigationLink.Root);
                }
                else
                {
                    await NavigateToAsync(_isNoLoyaltyEnabled ? NavigationKeys.MoneyTransferReferralProgram : NavigationKeys.MoneyTransferLoyaltyStatus, NavigationLink.Root);
                }
            }
            finally
            {
                DecrementBusyCounter();
                // Cleared after every continue attempt, so a later visit to this screen does not
                // reuse this response or its delay information.
                NavigationServiceParameters.MoneyTransfer.MoneyTransferResponse = null;
                string status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
                Dictionary<string, string> eventDictionary = new Dictionary<string, string>
                {
                    ["ScreenName"] = NavigationKey,
                    ["Screen Title"] = Title,
                    ["Error Message"] = errorMessage ?? string.Empty,
                    ["Status"] = status ?? string.Empty
                };
                // Logged whether routing succeeded or failed, with Status derived from whether an
                // exception message was captured.
                EventTracker?.Log("v3_mt_continue_button_submit", eventDictionary);
            }
        }

    
        /// <summary>
        /// Submits the transfer only when the profile's RMT status is Missing or Pending, ignoring
        /// case. Cash pickup and wallet share PostMoneyTransferAsync, bank and direct transfer each
        /// have their own post, and any other method sends nothing. Exceptions, including those
        /// PostMoneyTransferAsync throws on purpose, are logged here and not rethrown.
        /// </summary>
        private async Task SendMoneyForRmtStatusMissingOrPendingProfile(CancellationToken cancellationToken)
        {
            try
            {
                // The profile is fetched once and kept in _userProfile for later calls.
                if (_userProfile == null)
                {
                    _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                }
                var rmtStatus = _userProfile.RmtProfileStatus;

                if (rmtStatus.EqualsCI("Missing") || rmtStatus.EqualsCI("Pending"))
                {
                    EventTracker?.Log("transfer_make_transfer_alternate");
                    if (TransferMethod.EqualsCI("CASHPICKUP") || TransferMethod.EqualsCI("WALLET"))
                    {
                        await PostMoneyTransferAsync(cancellationToken);
                    }
                    else if (TransferMethod.EqualsCI("BANKTRANSFER"))
                    {
                        await PostBankTransferAsync(cancellationToken);
                    }
                    else if (TransferMethod.EqualsCI("DIRECTTRANSFER"))
                    {
                        await PostDirectTransferAsync(cancellationToken);
                    }
                }
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
        }
        /// <summary>
        /// Posts a cash pickup or wallet transfer built from the stored send amount and the
        /// beneficiary, adding the referral code only on a first transfer. A missing amount, or a
        /// null or FAILED response, logs a failed OTP event and throws, which the caller logs. On
        /// success the response is stored, and InfoType becomes CashPickup or, for every other
        /// method, Wallet.
        /// </summary>
        private async Task PostMoneyTransferAsync(CancellationToken cancellationToken)
        {
            var sendAmount = NavigationService.GetParameter<TransactionAmount>(NavigationServiceParameters.MoneyTransfer.SendAmount);
            if (sendAmount == null)
            {
                LogOtpSubmitEvent("[FE]No SendAmount Found");
                throw new NullReferenceException("[FE]No SendAmount Found");
            }
            var moneyTransferPostRequest = new MoneyTransferPostRequest
            {
                BeneficiaryId = Beneficiary?.Id,
                SendAmount = sendAmount,
            };
            if (NavigationService.GetParameter<bool>("IsFirstTransfer"))
            {
                moneyTransferPostRequest.ReferralCode = NavigationService.GetParameter(NavigationServiceParameters.MoneyTransfer.ReferralCode);
            }
            var sendMoneyResponse = await _moneyTransferService.SendMoneyAsync(moneyTransferPostRequest, cancellationToken);
            if (sendMoneyResponse == null || sendMoneyResponse.Status.EqualsCI("FAILED"))
            {
                LogOtpSubmitEvent("[BE]NullPostSendMoneyResponse");
                throw new NullReferenceException("[FE]NullPostSendMoneyResponse");
            }
            // ExecuteContinueCommandAsync later passes this response on as the cash pickup pin
            // info.
            NavigationServiceParameters.MoneyTransfer.MoneyTransferResponse = sendMoneyResponse;
            if (TransferMethod.EqualsCI("CASHPICKUP"))
            {
                NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.CashPickup;
            }
            else
            {
                NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.Wallet;
            }

            // _errorMessage was emptied in StartAsync, so this logs a success event unless another
            // post has set it since.
            LogOtpSubmitEvent(_errorMessage);
        }

        /// <summary>
        /// Builds OTP analytics and logs them only when _otpReason maps to an event key. For
        /// example, reason MoneyTransfer with method BANKTRANSFER gets no key, so nothing is
        /// logged; with method WALLET the cash pickup key is used and the selected country name is
        /// added.
        /// </summary>
        private void LogOtpSubmitEvent(string errorMessage)
        {
            var eventKey = string.Empty;
            var eventAttributes = new Dictionary<string, string>
            {
                { "otp_reason", _otpReason },
                { "Retry Count", _otpRetryCount.ToString() },
                { "Status", string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail" },
                { "Error Message", errorMessage ?? string.Empty }
            };
            // Reason comparisons here are exact and case-sensitive, unlike the EqualsCI checks
            // elsewhere.
            if (_otpReason == "DirectTransferBeneficiary")
            {
                eventKey = "c3toc3_otp_next";
            }
            else if (_otpReason == "MoneyTransfer" || _otpReason == "MoneyTransferWallet")
            {
                var method = NavigationServiceParameters.MoneyTransfer.Method;

                if (method.EqualsCI("CASHPICKUP") || method.EqualsCI("WALLET"))
                {
                    eventKey = "transfer_cashpickup_otp_submit";
                    var selectedCountry = NavigationService.GetParameter<Country>(NavigationServiceParameters.SelectedCountry);
                    eventAttributes["Country Selected"] = selectedCountry?.Name ?? string.Empty;
                }
            }
            if (!string.IsNullOrWhiteSpace(eventKey))
            {
                EventTracker?.Log(eventKey, eventAttributes);
            }
        }

        /// <summary>
        /// Posts a bank transfer; a missing send amount or beneficiary returns quietly, with
        /// nothing posted or logged. The request starts with _referralCode, which is replaced by
        /// the stored referral code parameter on a first transfer.
        /// </summary>
        private async Task PostBankTransferAsync(CancellationToken cancellationToken)
        {
            try
            {
                var sendAmount = NavigationService.GetParameter<TransactionAmount>(NavigationServiceParameters.MoneyTransfer.SendAmount);

                if (sendAmount == null)
                {
                    return;
                }

                if (Beneficiary == null)
                {
                    return;
                }

                MoneyTransferPostRequest request = new MoneyTransferPostRequest
                {
                    BeneficiaryId = Beneficiary?.Id,
                    SendAmount = sendAmount,
                    ReferralCode = _referralCode
                };
                if (IsFirstMoneyTransfer)
                {
                    request.ReferralCode = NavigationService.GetParameter(NavigationServiceParameters.MoneyTransfer.ReferralCode);
                }

                BelteZo.Models.MoneyTransfer.MoneyTransfer response = await _moneyTransferService.SendMoneyAsync(request, cancellationToken);

                // Writes the backing field, so neither TransferStatus nor Title raises a change
                // notification; a null response leaves the status null.
                _transferStatus = response?.Status;

                // A FAILED status goes to the error handler and records FAILED in _errorMessage;
                // any other status refreshes the loyalty details.
                if (_transferStatus.EqualsCI("FAILED"))
                {
                    _errorMessage = "FAILED";
                    await ErrorHandler.HandleErrorAsync("FAILED", cancellationToken);
                }
                else
                {
                    await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(true, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged here, so the catch in
                // SendMoneyForRmtStatusMissingOrPendingProfile does not receive them.
                await EventTracker.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Posts an AED direct transfer of the Amount parameter with the DIRECTTRANSFER type, and
        /// returns without posting when there is no beneficiary. Unlike the bank post it has no
        /// catch, so exceptions reach the caller's catch.
        /// </summary>
        private async Task PostDirectTransferAsync(CancellationToken cancellationToken)
        {
            // Cleared first, so an earlier status does not remain if the method returns early or
            // the post throws.
            _transferStatus = string.Empty;

            var amount = NavigationService.GetParameter<decimal>("Amount");

            if (Beneficiary == null)
            {
                return;
            }
            MoneyTransferPostRequest request = new MoneyTransferPostRequest()
            {
                BeneficiaryId = Beneficiary?.Id,
                SendAmount = new TransactionAmount { Amount = amount, Currency = "AED" },
            };
            var result = await _moneyTransferService.SendMoneyAsync(request, cancellationToken, "DIRECTTRANSFER");
            _transferStatus = result.Status;
            if (_transferStatus.EqualsCI("FAILED"))
            {
                _errorMessage = "FAILED";
                await ErrorHandler.HandleErrorAsync("FAILED", cancellationToken);
            }
        }

        /// <summary>
        /// Logs the transfer success event using navigation parameters only. The rate whose
        /// transfer type matches the beneficiary's method supplies the entered amount, and fee and
        /// total come from their own parameters. Missing text values become empty strings, and
        /// decimals are written with ToString, which follows the current culture.
        /// </summary>
        private void LogMoneyTransferSuccessEvent()
        {
            MoneyTransferBeneficiary beneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>(NavigationServiceParameters.MoneyTransfer.SelectedBeneficiary);

            MoneyTransferRates rates = NavigationService.GetParameter<MoneyTransferRates>("MoneyTransferSelectRate");

            MoneyTransferRate rate = rates?.FxRates?.First(rate => rate.TransferType.EqualsCI(beneficiary?.TransferMethod));

            string referralCode = NavigationService.GetParameter(NavigationServiceParameters.MoneyTransfer.ReferralCode);

            decimal totalAmount = NavigationService.GetParameter<decimal>(NavigationServiceParameters.MoneyTransfer.TotalDebitAmount);
            decimal feeAmount = NavigationService.GetParameter<decimal>(NavigationServiceParameters.MoneyTransfer.FeeAmount);
            var eventAttributes = new Dictionary<string, string>
            {
                { "Country Selected", beneficiary?.CountryCode2 ?? string.Empty },
                { "Transfer Type", TransferMethod ?? string.Empty },
                { "Bank Name", beneficiary?.BankDetails?.BankName ?? string.Empty },
                { "Branch Name", beneficiary?.BankDetails?.BankBranchName ?? string.Empty },
                { "Amount Entered", rate?.Amount.ToString() ?? string.Empty },
                { "Fee", feeAmount.ToString() },
                { "Total Amount", totalAmount.ToString() },
                { "Purpose", beneficiary?.MoneyTransferPurpose ?? string.Empty },
                { "Referral Code", referralCode ?? string.Empty },
                { "Status", "success" },
                {"MarketingPlatformName", Globals.MarketingPlatformName}
            };
            EventTracker?.Log("transfer_make_transfer_app_success", eventAttributes);
        }


        /// <summary>
        /// Routes after a transfer using only the Pakistan and rating rules: Pakistan shows the
        /// rating or the referral program, and other destinations show the rating if allowed,
        /// otherwise referral or loyalty status based on _isNoLoyaltyEnabled. Failures fall back to
        /// the same routes without the rating.
        /// </summary>
        private async Task ExecuteNavigateToTransferStatusCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.Unknown;
                var showRating = await _ratingService.GetShowRatingAsync(cancellationToken);

                if (NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.Pakistan)
                {
                    if (showRating?.CanShowInApp == true) // In App Rating
                    {
                        NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.MtPk;
                        await NavigateToAsync(NavigationKeys.InAppRating, NavigationLink.Root);

                    }
                    else
                    {
                        await NavigateToAsync(NavigationKeys.MoneyTransferReferralProgram, NavigationLink.Root);
                    }
                }
                else if (showRating?.CanShowInApp == true) // In App Rating
                {
                    NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.MoneyTransfer;
                    await NavigateToAsync(NavigationKeys.InAppRating, NavigationLink.Root);
                }
                else
                {
                    await NavigateToAsync(_isNoLoyaltyEnabled ? NavigationKeys.MoneyTransferReferralProgram : NavigationKeys.MoneyTransferLoyaltyStatus, NavigationLink.Root);
                }
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
                if (NavigationServiceParameters.MoneyTransfer.Destination == MoneyTransferDestination.Pakistan)
                {
                    await NavigateToAsync(NavigationKeys.MoneyTransferReferralProgram, NavigationLink.Root);
                }
                else
                {
                    await NavigateToAsync(_isNoLoyaltyEnabled ? NavigationKeys.MoneyTransferReferralProgram : NavigationKeys.MoneyTransferLoyaltyStatus, NavigationLink.Root);
                }
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Fills the delay bottom-sheet texts from the stored transfer response. A transfer counts
        /// as delayed only when a response exists, its delay type is not None, and its remaining
        /// hours have a value above zero; a null hour value fails the pattern match.
        /// </summary>
        private void UpdateMoneyTransferDelayInformation()
        {
            try
            {
                BelteZo.Models.MoneyTransfer.MoneyTransfer moneyTransfer = NavigationServiceParameters.MoneyTransfer.MoneyTransferResponse;

                IsMoneyTransferDelayed = moneyTransfer is not null && (moneyTransfer.DelayType != MoneyTransferDelayType.None)
                                                         && moneyTransfer.DelayTimeRemainingInHours is double delayTimeRemainingHours && delayTimeRemainingHours > 0;
                
                if (!IsMoneyTransferDelayed)
                {
                    return;
                }

                // Only these three delay types set a title; any other type leaves the previous
                // title unchanged.
                if (moneyTransfer.DelayType == MoneyTransferDelayType.BankHoliday)
                {
                    DownTimeDelayMessageTitle = string.Format(BelteZo.Localization.LocalizationHelpers.GetString("MT_DownTime_BottomSheet_Title_BankHolidays"), Core.Helpers.StringsHelpers.GetCountryNameFromCountryCode(moneyTransfer.DelayCountryCode));
                }
                else if (moneyTransfer.DelayType == MoneyTransferDelayType.ImpsDowntime)
                {
                    DownTimeDelayMessageTitle = string.Format(BelteZo.Localization.LocalizationHelpers.GetString("MT_DownTime_BottomSheet_Title_ImpsDowntime"), Core.Helpers.StringsHelpers.GetCountryNameFromCountryCode(moneyTransfer.DelayCountryCode));
                }
                else if (moneyTransfer.DelayType == MoneyTransferDelayType.ScheduledDowntime)
                {
                    DownTimeDelayMessageTitle = BelteZo.Localization.LocalizationHelpers.GetString("MT_DownTime_BottomSheet_Title_ScheduledDowntime");
                }

                var downTimeDuration = 0;
                var downTimeDurationType = string.Empty;
                // Under 24 hours shows rounded-up hours, otherwise rounded-up days. For example,
                // 5.2 gives 6 hours, 0.5 gives 1 hour, exactly 24 goes to days as 1 day, and 30
                // gives 30 / 24 = 1.25, so 2 days.
                if (moneyTransfer.DelayTimeRemainingInHours < 24)
                {
                    downTimeDuration = (int)Math.Ceiling(moneyTransfer.DelayTimeRemainingInHours.Value);
                    downTimeDurationType = BelteZo.Localization.LocalizationHelpers.GetString(downTimeDuration == 1 ? "Hour_LowerCasing" : "Hours_LowerCasing");
                }
                else
                {
                    downTimeDuration = (int)Math.Ceiling(moneyTransfer.DelayTimeRemainingInHours.Value / 24);
                    downTimeDurationType = BelteZo.Localization.LocalizationHelpers.GetString(downTimeDuration == 1 ? "Day_LowerCasing" : "Days_LowerCasing");
                }
                // The format string receives the count first and the localized unit word second.
                DownTimeDelayMessageSubTitle = string.Format(BelteZo.Localization.LocalizationHelpers.GetString("MT_DownTime_BottomSheet_SubTitle"), downTimeDuration, downTimeDurationType);
            }
            catch (Exception exception)
            {
                // The error is logged without awaiting, because this method is synchronous; the
                // finally block still runs.
                TaskUtilities.FireAndForgetSafeAsync(EventTracker.ErrorAsync(exception));
            }
            finally
            {
                // Raised in every case, including the early return and errors, so the view
                // re-reads the delay flag.
                RaisePropertyChanged(nameof(IsMoneyTransferDelayed));
            }
        }
        #endregion
    }
}
