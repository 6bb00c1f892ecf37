/*
 * Shows the final summary of a money transfer and submits it. StartAsync reads the transfer
 * method, the selected beneficiary, the prepared detail dictionaries and the newest rates from the
 * navigation parameters, and loads the user profile, so it must run before Continue, which reads
 * the profile without a null check. Continue checks the card status and balance, then routes by
 * method to the OTP screen, a bank transfer post or a direct transfer post. Each route first
 * checks the RMT profile and may divert into Emirates ID capture. Fee, total, beneficiary, status
 * and error fields are shared with the analytics events logged after every Continue attempt.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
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

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferSummaryViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IUsersService _usersService;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        
        /// <summary>
        /// Read from the "SelectedBeneficiary" parameter. While it is null, SetCanContinue keeps
        /// Continue disabled, and StartAsync failures and successful bank transfers reset it to
        /// null.
        /// </summary>
        private MoneyTransferBeneficiary _beneficiary;
        /// <summary>
        /// _rates keeps the whole rates set for its first-transfer and loyalty flags. Rate is the
        /// single entry whose fee and debit totals are used; while it is null both read as 0.
        /// </summary>
        private MoneyTransferRates _rates;
        private MoneyTransferRate Rate;
        private UserProfile _userProfile;
        /// <summary>
        /// Computed on every read rather than stored, so the values follow the current
        /// TransferMethod, Rate, _rates and navigation parameters at the moment they are shown or
        /// logged.
        /// </summary>
        private decimal FeeAmount =>  GetFeeAmount();
        private decimal TotalDebitAmount => GetTotalDebitAmount();
        /// <summary>
        /// Empty means the attempt is logged as "success". It holds the blocking card status,
        /// "InsufficientBalance", "FAILED" or an exception message.
        /// </summary>
        private string _errorMessage;
        /// <summary>
        /// Holds the status returned by the transfer service. For direct transfers, "PENDING"
        /// switches the analytics event to its alternate name.
        /// </summary>
        private string _transferStatus;
        private string _transferMethod;
        private Dictionary<string, string> _beneficiaryDetails;
        private Dictionary<string, string> _transferDetails;
        /// <summary>
        /// Upper-cased by the referral command, cleared on each start and after a bank transfer
        /// that did not fail.
        /// </summary>
        private string _referralCode;
        
        public override string NavigationKey => "MoneyTransferSummary";

        public string TransferMethod
        {
            get => _transferMethod;
            private set => Set(ref _transferMethod, value);
        }

        /// <summary>
        /// The setter does not raise change notification, so StartAsync raises it by hand in its
        /// finally block.
        /// </summary>
        public bool IsFirstMoneyTransfer { get; private set; }

        public Dictionary<string, string> BeneficiaryDetails
        {
            get => _beneficiaryDetails;
            private set => Set(ref _beneficiaryDetails, value);
        }
        
        public Dictionary<string, string> TransferDetails
        {
            get => _transferDetails;
            private set => Set(ref _transferDetails, value);
        }
        
        public IAsyncCommand<string> UpdateReferralCodeAsyncCommand { get; }
        public IAsyncCommand<string> NavigateToVideoHelpPageAsyncCommand { get; }

        public MoneyTransferSummaryViewModel(
            ITaskManagerFactory taskManagerFactory,
            IDialogService dialogService,
            IMoneyTransferService moneyTransferService,
            INavigationService navigationService,
            IUsersService usersService,
            IJsonSerializer jsonSerializer,
            IRemoteConfigurationService remoteConfigurationService
        ) : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _moneyTransferService = moneyTransferService;
            _usersService = usersService;
            _jsonSerializer = jsonSerializer;
            _remoteConfigurationService = remoteConfigurationService;
            UpdateReferralCodeAsyncCommand = Command<string>.Async(ExecuteUpdateReferralCodeCommandAsync);
            NavigateToVideoHelpPageAsyncCommand = Command<string>.Async(ExecuteNavigateToVideoHelpPageCommandAsync);
        }

        /// <summary>
        /// Both busy-counter overrides recompute CanContinue after the base change, so Continue is
        /// disabled for as long as any load or submit is running.
        /// </summary>
        protected override void IncrementBusyCounter()
        {
            base.IncrementBusyCounter();
            SetCanContinue();
        }
        
        protected override void DecrementBusyCounter()
        {
            base.DecrementBusyCounter();
            SetCanContinue();
        }

        /// <summary>
        /// A summary opened from the dashboard repeat-transfer cards goes back to the rate and
        /// amount screen instead of the previous page, since there is no earlier step in the flow
        /// to return to.
        /// </summary>
        protected override async Task ExecuteGoBackCommandAsync()
        {
            if (NavigationServiceParameters.NavigatedFrom == "DashboardCardsRepeatTransfers")
            {
                await NavigateToAsync("MoneyTransferRateSendMoney", NavigationLink.Simple);
            }
            else
            {
                await base.ExecuteGoBackCommandAsync();
            }
        }
        
        /// <summary>
        /// Runs on each visit. It holds the busy counter for the whole load, so Continue stays
        /// disabled until the beneficiary and details are in place.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                await base.StartAsync(cancellationToken);
                // Clears the error and referral code left from an earlier visit to the same view
                // model instance.
                _errorMessage = _referralCode = string.Empty;
                // Must be set before Title is read for the load event and before the detail
                // builders run, because both branch on the transfer method.
                TransferMethod = NavigationServiceParameters.MoneyTransfer.Method;
                
                var parameters = new Dictionary<string, string>
                {
                    { "ScreenName", NavigationKey },
                    { "Screen Title" , Title }
                };
                EventTracker?.Log("v3_mt_screen_load", parameters);
                
                // The profile is fetched from cache only once per view model instance and then
                // reused on later visits.
                if (_userProfile == null)
                {
                    _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                }
                GetBeneficiaryDetails();
                // Direct transfers have no FX rate, and their fee comes from the "Fee" parameter.
                // Every other method needs Rate before the fee and total are used.
                if (!TransferMethod.EqualsCI("DIRECTTRANSFER"))
                {
                    await SetRateAsync(TransferMethod);
                }

                // Runs after SetRateAsync because the direct-transfer details read FeeAmount and
                // TotalDebitAmount.
                GetTransferDetails();
                IsFirstMoneyTransfer = NavigationService.GetParameter<bool>("IsFirstTransfer");
            }
            catch (Exception e)
            {
                // Clearing the beneficiary makes SetCanContinue disable Continue when the finally
                // block decrements the busy counter, so a half-loaded summary cannot be submitted.
                _beneficiary = null;
                _rates = null;
                await ErrorHandler.HandleErrorAsync(e.Message, cancellationToken, showDialog: true);
            }
            finally
            {
                // Raised in finally so the bound view sees the flag whether the load succeeded or
                // failed.
                RaisePropertyChanged(nameof(IsFirstMoneyTransfer));
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Maps the transfer method to a localized title, ignoring case. Any other method, or a
        /// null one, gives a null title.
        /// </summary>
        protected override string GetTitle()
        {
            if (string.Equals(TransferMethod, "BANKTRANSFER", StringComparison.OrdinalIgnoreCase))
            {
                return LocalizationHelpers.GetString(nameof(Strings.BankTransfer));
            }

            if (string.Equals(TransferMethod, "CASHPICKUP", StringComparison.OrdinalIgnoreCase))
            {
                return LocalizationHelpers.GetString(nameof(Strings.CashPickup));
            }
            
            if (string.Equals(TransferMethod, "DIRECTTRANSFER", StringComparison.OrdinalIgnoreCase))
            {
                return LocalizationHelpers.GetString(nameof(Strings.MoneyTransfer_Type_C3_Title));
            }
            
            if (string.Equals(TransferMethod, "WALLET", StringComparison.OrdinalIgnoreCase))
            {
                return LocalizationHelpers.GetString(nameof(Strings.MoneyTransfer_Wallet));
            }

            return default;
        }
        
        /// <summary>
        /// Runs card-status and balance checks, then routes by method. Every outcome, including the
        /// early returns, ends in LogMakeTransferEvent through the finally block.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Blocks submission while busy or while no beneficiary is loaded, which also stops a
            // second tap during a running submit.
            if (!CanContinue)
            {
                return;
            }

            // Reset so the analytics logged for this attempt describe only this attempt.
            _errorMessage = string.Empty;
            _transferStatus = string.Empty;

            try
            {
                IncrementBusyCounter();
                
                var balanceDetails = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);

                if (balanceDetails == null)
                {
                    await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, showDialog: true);
                    return;
                }
                
                var cardStatus = balanceDetails.CardStatus;

                // A blocked or hard-blocked card stops the transfer. The dialog offers to unblock,
                // and only an Ok response opens the BlockCard screen.
                if (cardStatus.EqualsCI("Blocked") || 
                    cardStatus.EqualsCI("HardBlocked"))
                {
                    _errorMessage = cardStatus;
                    var buttonResponse = await _dialogService.ShowAsync(
                        null,
                        LocalizationHelpers.GetError(nameof(Errors.UnblockYourCard)),
                        LocalizationHelpers.GetString(nameof(Strings.CTA_Cancel)),
                        LocalizationHelpers.GetString(nameof(Strings.CTA_UnblockCard)),
                        false, ct: cancellationToken);
                    if (buttonResponse == DialogResponse.Ok)
                    {
                        await NavigateToAsync("BlockCard", NavigationLink.Simple);
                    }
                    return;
                }

                // A missing balance counts as 0. Example: a balance of 500 against a total debit
                // of 520 stops here with "InsufficientBalance".
                if ((balanceDetails?.BalanceAmount ?? 0) < TotalDebitAmount)
                {
                    _errorMessage = "InsufficientBalance";
                    await ErrorHandler.HandleErrorAsync("InsufficientBalance", cancellationToken, showDialog: true);
                    return;
                }

                // Only bank transfers with the remove-beneficiary-step option read this flag. When
                // it is true they go through OTP verification instead of posting directly.
                var isFirstTransferForBeneficiary = false;
                if (NavigationServiceParameters.MoneyTransfer.IsRemoveBeneficiaryStepEnabled &&
                    TransferMethod.EqualsCI("BANKTRANSFER"))
                {
                    isFirstTransferForBeneficiary =
                        NavigationService.GetParameter<bool>("IsFirstTransferForBeneficiary");
                }
                
                // Cash pickup, wallet and first-time bank beneficiaries need an OTP first. Other
                // bank transfers post at once, and direct transfers post through their own
                // request.
                if ((TransferMethod.EqualsCI("CASHPICKUP")
                   || TransferMethod.EqualsCI("WALLET"))
                   || isFirstTransferForBeneficiary)
                {
                    await NavigateToOtpCodeAsync(cancellationToken, isFirstTransferForBeneficiary);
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
            catch (Exception e)
            {
                // Any failure from the balance call, the routing or the posts lands here. The
                // message is kept for the analytics logged in finally.
                _errorMessage = e.Message;
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
                // A remote configuration flag, defaulting to false, decides whether a failed
                // Western Union bank transfer returns the user to the money transfer main screen.
                var remoteConfigurationKey =
                    FirebaseRemoteConfiguration.GetKey("enable_mt_navigate_error", true);
                var enableMTNavigationOnError = await _remoteConfigurationService?.GetBooleanAsync(remoteConfigurationKey, false);
                if (TransferMethod.EqualsCI("BANKTRANSFER"))
                {
                    // When the Western Union compliance changes are on, the generic error dialog
                    // is suppressed and a dedicated transfer failure message is shown instead.
                    var showDetailedError = NavigationServiceParameters.MoneyTransfer.IsWesternUnion && 
                                            Globals.MoneyTransfer.WUComplianceChangesEnabled;
                    await ErrorHandler.HandleErrorAsync(e.Message, cancellationToken, showDialog: !showDetailedError);

                    if (showDetailedError)
                    {
                        await _dialogService.ShowAsync(LocalizationHelpers.GetError(nameof(Errors.TransferMoneyApiFailureMessage)), Strings.CTA_Ok, cancellationToken);
                    }
                }
                else
                {
                    await ErrorHandler.HandleErrorAsync(e, cancellationToken);
                }
                
                // All three conditions must hold. For example, a failed cash pickup or non-Western
                // Union bank transfer stays on this screen.
                if (TransferMethod.EqualsCI("BANKTRANSFER") &&
                    enableMTNavigationOnError &&
                    NavigationServiceParameters.MoneyTransfer.IsWesternUnion)
                {
                    await NavigateToAsync("MoneyTransferMain", NavigationLink.Simple);
                }
            }
            finally
            {
                // Logged before the busy counter drops, so Fee, Total and the beneficiary fields
                // still reflect this attempt, apart from the values a successful bank transfer has
                // already cleared.
                LogMakeTransferEvent();
                DecrementBusyCounter();
            }
        }
        
        /// <summary>
        /// Direct transfers build their rows from the beneficiary itself. Every other method reuses
        /// the dictionary prepared by the earlier screen. Without a beneficiary the details stay
        /// null.
        /// </summary>
        private void GetBeneficiaryDetails()
        {
            _beneficiaryDetails = null;
            _beneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");
            if (_beneficiary != null)
            {
                _beneficiaryDetails = new Dictionary<string, string>();
                if (TransferMethod.EqualsCI("DIRECTTRANSFER"))
                {
                    GetC3toC3BeneficiaryDetails();
                }
                else
                {
                    // Replaces the empty dictionary created above with the one passed by the
                    // previous screen.
                    _beneficiaryDetails = NavigationService.GetParameter<Dictionary<string, string>>("SummaryBeneficiaryDetails");
                }
            }

            RaisePropertyChanged(nameof(BeneficiaryDetails));
        }
        
        /// <summary>
        /// Same split as the beneficiary details. Only direct transfers fill the new dictionary
        /// here, while other methods take "SummaryTransferDetails" as passed.
        /// </summary>
        private void GetTransferDetails()
        {
            _transferDetails = new Dictionary<string, string>();
            
            if (TransferMethod.EqualsCI("DIRECTTRANSFER"))
            {
                GetC3ToC3TransferDetails();
            }
            else
            {
                _transferDetails = NavigationService.GetParameter<Dictionary<string, string>>("SummaryTransferDetails");
            }
            
            RaisePropertyChanged(nameof(TransferDetails));
        }
        
        /// <summary>
        /// Keys are localized labels shown as row captions. For direct transfers, the beneficiary's
        /// BankDetails.AccountNumber is formatted as a UAE phone number for display.
        /// </summary>
        private void GetC3toC3BeneficiaryDetails()
        {
            _beneficiaryDetails ??= new Dictionary<string, string>();                        
            _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString(nameof(Strings.MoneyTransferSummary_Nickname)), _beneficiary.GetFullName());
            _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString(nameof(Strings.Transfer_Details_MobileNumber)), PhoneNumberHelpers.FormatUaePhoneNumberForDisplay(_beneficiary.BankDetails.AccountNumber));     
        }
        
        /// <summary>
        /// Amounts are rounded to two decimals and suffixed with AED. Example: Amount 100 and Fee
        /// 5.255 give "100 AED", "5.26 AED" and "105.26 AED" (decimal Math.Round breaks ties to
        /// even, so 5.245 would show as 5.24).
        /// </summary>
        private void GetC3ToC3TransferDetails()
        {
            var balanceAmount = NavigationService.GetParameter<decimal>("Amount"); 
            var transferAmount = $"{Math.Round(balanceAmount, 2)} AED";
            var feeAmount = $"{Math.Round(FeeAmount,2)} AED";
            var totalAmount = $"{Math.Round(TotalDebitAmount,2)} AED";
            
            _transferDetails.SetValueForKey(LocalizationHelpers.GetString(nameof(Strings.MoneyTransferSummary_TransferAmount)), transferAmount);
            _transferDetails.SetValueForKey(LocalizationHelpers.GetString(nameof(Strings.MoneyTransferSummary_Fee)), feeAmount);
            _transferDetails.SetValueForKey(LocalizationHelpers.GetString(nameof(Strings.MoneyTransferSummary_Total)), totalAmount);
            
        }
        
        /// <summary>
        /// Builds the post request from the "SendAmount" parameter and the shared rate, checks the
        /// RMT profile status, then sends. After a send that did not fail, it refreshes loyalty
        /// details and repeat transfers before showing the info screen.
        /// </summary>
        private async Task PostBankTransferAsync(CancellationToken cancellationToken)
        {
            NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.IntlTransferConfirmation;
            
            var sendAmount = NavigationService.GetParameter<TransactionAmount>("SendAmount");

            var transferRequest = new MoneyTransferPostRequest
            {
                BeneficiaryId = _beneficiary?.Id,
                SendAmount = sendAmount,
                ReferralCode = _referralCode
            };
            // Uses the rate stored in the shared money transfer parameters, not the local Rate
            // field.
            transferRequest.Rate = NavigationServiceParameters.MoneyTransfer.Rate;
            
            if (IsFirstMoneyTransfer)
            {
                transferRequest.ReferralCode = _referralCode;
            }
            
            // A missing RMT profile whose Emirates ID is not being validated stops here and offers
            // the Emirates ID flow, so no request is sent. If the ID is being validated, the
            // wizard flow is marked and sending goes ahead.
            var rmtProfileStatus = _userProfile.RmtProfileStatus;
            var emiratesIdStatus = _userProfile.EmiratesIdStatus;
            if (rmtProfileStatus.EqualsCI("Missing") && emiratesIdStatus != "Validating")
            {
                await ShouldNavigateToEmiratesIdFlow();
                return;
            }
            
            if (rmtProfileStatus.EqualsCI("Missing") && emiratesIdStatus == "Validating")
            {
                NavigationServiceParameters.WizardFlow = "NavigateToMTStatusForMissingOrPendingRmtStatusProfiles";
            }

            //RMT Profile is in Pending (Under Review) status, but it has been pending for less than 3 days.
            if (rmtProfileStatus.EqualsCI("Pending") && NavigationServiceParameters.WizardFlow == "RMTProfileStatusPendingLessThan3Days")
            {
                await NavigateToAsync("MoneyTransferInfo", NavigationLink.Simple);
                return;
            }
            
            // The response also feeds the final summary parameter and the shared response used by
            // the following screens.
            var moneyTransferResult = await _moneyTransferService.SendMoneyAsync(transferRequest, cancellationToken);
            _transferStatus = moneyTransferResult?.Status;
            NavigationService?.AddParameter("FinalSummaryTransferDetails", moneyTransferResult?.TransferSummary);
            NavigationServiceParameters.MoneyTransfer.MoneyTransferResponse = moneyTransferResult;
            
            if (_transferStatus.EqualsCI("FAILED"))
            {
                _errorMessage = "FAILED";
                await ErrorHandler.HandleErrorAsync("FAILED",
                    cancellationToken, showDialog: true);
            }
            else
            {
                // Clears transfer state after a send that did not fail. The null beneficiary keeps
                // Continue disabled when the user returns to this screen.
                _referralCode = string.Empty;
                Rate = null;
                _beneficiary = null;
                // Errors here are only logged, because the money has already been sent. A failure
                // in the loyalty or repeat-transfer refresh also skips the navigation to the info
                // screen.
                try
                {
                    await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(true, cancellationToken);
                    await MoneyTransferHelpers.UpdateRepeatTransfersAsync(cancellationToken);
                    await NavigateToAsync("MoneyTransferInfo", NavigationLink.Simple);
                }
                catch (Exception loyaltyException)
                {
                    await EventTracker.ErrorAsync(loyaltyException);
                }
            }
        }
        
        /// <summary>
        /// Stores the code upper-cased, with invariant culture, for the post request, the OTP
        /// screen and analytics. A null input leaves it null.
        /// </summary>
        private Task ExecuteUpdateReferralCodeCommandAsync(string referralCode)
        {
            _referralCode = referralCode?.ToUpperInvariant();
            return Task.CompletedTask;
        }
        
        /// <summary>
        /// Sets the OTP reason and info type for the method, passes the referral code and phone
        /// number on, then applies the same RMT profile gate as the posts before opening the OTP
        /// screen.
        /// </summary>
        private async Task NavigateToOtpCodeAsync(CancellationToken cancellationToken, bool isFirstTransferForBeneficiary = false)
        {
            if (TransferMethod.EqualsCI("CASHPICKUP"))
            {
                NavigationServiceParameters.OTPReason = "MoneyTransfer";
                NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.CashPickup;
            }
            else if (TransferMethod.EqualsCI("WALLET"))
            {
                NavigationServiceParameters.OTPReason = "MoneyTransferWallet";
                NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.Wallet;
            }
            else if (isFirstTransferForBeneficiary)
            {
                NavigationServiceParameters.OTPReason = "MoneyTransferBank";
                NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.IntlTransferConfirmation;
            }
            
            // Added before the RMT check, so these parameters are set even when the Emirates ID
            // flow is taken instead.
            NavigationService.AddParameter("ReferralCode", _referralCode);
            var phoneNumber = await _usersService.GetUserPhoneNumberAsync(cancellationToken);
            NavigationService.AddParameter("PhoneNumber", phoneNumber);
            
            var rmtProfileStatus = _userProfile.RmtProfileStatus;
            var emiratesIdStatus = _userProfile.EmiratesIdStatus;
            if (rmtProfileStatus.EqualsCI("Missing") && emiratesIdStatus != "Validating")
            {
                await ShouldNavigateToEmiratesIdFlow();
                return;
            }
            
            if (rmtProfileStatus.EqualsCI("Missing") && emiratesIdStatus == "Validating")
            {
                NavigationServiceParameters.WizardFlow = "NavigateToMTStatusForMissingOrPendingRmtStatusProfiles";
            }

            await NavigateToAsync("OtpCode", NavigationLink.Simple);
        }

        /// <summary>
        /// Logs two events. The first one's name and fields depend on the method, and the second is
        /// the continue-button event with the full field set.
        /// </summary>
        private void LogMakeTransferEvent()
        {
            string eventName;
            var parameters = new Dictionary<string, string>
            {
                { "MarketingPlatformName", Globals.MarketingPlatformName }
            };
            
            if (TransferMethod.EqualsCI("DIRECTTRANSFER"))
            {
                eventName = "c3toc3_make_transfer";

                if (_transferStatus.EqualsCI("PENDING"))
                {
                    eventName = "c3toc3_make_transfer_alternate";
                }
            }
            else
            {
                eventName = "v2_transfer_make_transfer";
                parameters ??= new Dictionary<string, string>();
                parameters["Country Selected"] = _beneficiary?.CountryCode2 ?? string.Empty;
                parameters["Transfer Type"] = TransferMethod ?? string.Empty;
                parameters["Bank Name"] = _beneficiary?.BankDetails?.BankName ?? string.Empty;
                parameters["Branch Name"] = _beneficiary?.BankDetails?.BankBranchName ?? string.Empty;
                parameters["Fee"] = FeeAmount.ToString();
                parameters["Total Amount"] = TotalDebitAmount.ToString();
                parameters["Purpose"] = _beneficiary?.MoneyTransferPurpose ?? string.Empty;
                parameters["Referral Code"] = _referralCode ?? string.Empty;
            }

            if (!string.IsNullOrWhiteSpace(eventName))
            {
                parameters ??= new Dictionary<string, string>();
                // Success or failure is judged only by whether _errorMessage is blank.
                parameters["Status"] = string.IsNullOrWhiteSpace(_errorMessage) ? "success" : "fail";
                parameters["Error Message"] = _errorMessage ?? string.Empty;
                EventTracker?.Log(eventName, parameters);
            }
            
            // Logged on every Continue attempt alongside the method-specific event, with the
            // transfer status included.
            var itemClickedParameters = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title" , Title },
                { "Country Selected", _beneficiary?.CountryCode2 ?? string.Empty },
                { "Transfer Type", TransferMethod ?? string.Empty },
                { "Bank Name", _beneficiary?.BankDetails?.BankName ?? string.Empty },
                { "Branch Name", _beneficiary?.BankDetails?.BankBranchName ?? string.Empty },
                { "Fee", FeeAmount.ToString() },
                { "Total Amount", TotalDebitAmount.ToString() },
                { "Purpose", _beneficiary?.MoneyTransferPurpose ?? string.Empty },
                { "Referral Code", _referralCode ?? string.Empty },
                { "Status", string.IsNullOrWhiteSpace(_errorMessage) ? "success" : "fail" },
                { "Error Message", _errorMessage ?? string.Empty },
                { "Transfer Status", _transferStatus }
            };
            EventTracker?.Log("v3_mt_continue_button_submit", itemClickedParameters);
        
        }
        
        /// <summary>
        /// Direct transfers use the "Fee" parameter as given. For other methods the fee is 0 on a
        /// zero-fee transfer, otherwise Rate's TotalFeeAmount, or 0 without a rate. Example: a 20
        /// fee on a first transfer shows 0.
        /// </summary>
        private decimal GetFeeAmount()
        {
            if (TransferMethod == "DIRECTTRANSFER")
            {
                return NavigationService.GetParameter<decimal>("Fee");
            }

            return GetIsZeroFeeTransfer() ? 0 : Rate?.TotalFeeAmount ?? 0;
        }

        /// <summary>
        /// Example: Rate has a total debit of 1020 and a fee of 20. A loyalty or first transfer
        /// then debits 1000, otherwise 1020. For a direct transfer with Amount 100 and Fee 5 the
        /// result is 105.
        /// </summary>
        private decimal GetTotalDebitAmount()
        {
            var totalDebitAmount = Rate?.TotalDebitAmount ?? 0;
            var totalFeeAmount = Rate?.TotalFeeAmount ?? 0;
            
            if (TransferMethod == "DIRECTTRANSFER")
            {
                var amount = NavigationService.GetParameter<decimal>("Amount");
                totalFeeAmount = FeeAmount;
                totalDebitAmount = amount + totalFeeAmount;
            }

            return GetIsZeroFeeTransfer() ? totalDebitAmount - totalFeeAmount : totalDebitAmount;
        }

        /// <summary>
        /// Direct transfers never waive the fee. For other methods the fee is waived when the rates
        /// mark the transfer as first or loyalty, and missing rates mean no waiver.
        /// </summary>
        private bool GetIsZeroFeeTransfer()
        {
            if (TransferMethod == "DIRECTTRANSFER")
            {
                return false;
            }
            
            return (_rates?.IsFirstTransfer ?? false) || (_rates?.IsLoyalty ?? false);
        }
        
        /// <summary>
        /// Continue is enabled only with a loaded beneficiary and no busy operation.
        /// </summary>
        private void SetCanContinue()
        {
            if (TransferMethod.EqualsCI("DIRECTTRANSFER"))
            {
                CanContinue = _beneficiary != null && !IsBusy;
                return;
            }

            CanContinue = _beneficiary != null && !IsBusy;
        }
        
        /// <summary>
        /// Loads "NewestRates". When exactly one non-null entry has the given transfer type,
        /// ignoring case, Rate is taken from the first entry of FxRates.
        /// </summary>
        private async Task SetRateAsync(string transferType)
        {
            _rates = NavigationService.GetParameter<MoneyTransferRates>("NewestRates");
            if (_rates?.FxRates?.Count(rate => rate != null && rate.TransferType.EqualsCI(transferType)) == 1)
            {
                Rate = _rates.FxRates[0];
            }
            else
            {
                // With no match or several matches, Rate becomes null, so fee and total read as 0.
                // The serialized rates are reported as an "InvalidRates" error.
                Rate = null;
                var parameters = new Dictionary<string, string>
                {
                    { "rates", _jsonSerializer.Serialize(_rates) },
                };
                await EventTracker?.ErrorAsync("InvalidRates", parameters);
            }
        }
        
        /// <summary>
        /// Posts an AED amount from the "Amount" parameter to the chosen beneficiary. It uses the
        /// same RMT gate as the bank post, but a user whose Emirates ID is being validated is not
        /// sent a transfer here.
        /// </summary>
        private async Task PostDirectTransferAsync(CancellationToken cancellationToken)
        {
            _transferStatus = string.Empty;
            var amount = NavigationService.GetParameter<decimal>("Amount");
            var c3ToC3Request = new MoneyTransferPostRequest
            {
                BeneficiaryId = _beneficiary.Id,
                SendAmount = new TransactionAmount { Amount = amount, Currency = "AED" }
            };

            var rmtProfileStatus = _userProfile.RmtProfileStatus;
            var emiratesIdStatus = _userProfile.EmiratesIdStatus;
            if (rmtProfileStatus.EqualsCI("Missing") && emiratesIdStatus != "Validating")
            {
                await ShouldNavigateToEmiratesIdFlow();
                return;
            }
            
            if (rmtProfileStatus.EqualsCI("Missing") && emiratesIdStatus == "Validating")
            {
                NavigationServiceParameters.WizardFlow = "NavigateToMTStatusForMissingOrPendingRmtStatusProfiles";
            }
            else
            {
                //RMT Profile is in Pending (Under Review) status, but it has been pending for less than 3 days.
                if (rmtProfileStatus.EqualsCI("Pending") && NavigationServiceParameters.WizardFlow == "RMTProfileStatusPendingLessThan3Days")
                {
                    await NavigateToAsync("MoneyTransferInfo", NavigationLink.Simple);
                    return;
                }
                
                // The extra "DIRECTTRANSFER" argument sends the request as a direct transfer.
                _transferStatus = (await _moneyTransferService.SendMoneyAsync(c3ToC3Request, cancellationToken, "DIRECTTRANSFER")).Status;

                if (_transferStatus.EqualsCI("FAILED"))
                {
                    _errorMessage = "FAILED";
                    await ErrorHandler.HandleErrorAsync("FAILED", cancellationToken, showDialog: true);
                }
                else
                {
                    // The returned status is passed on so the info screen can show it, with the
                    // Local info type.
                    NavigationService.AddParameter("Status", _transferStatus);
                    NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.Local;
                    await NavigateToAsync("MoneyTransferInfo", NavigationLink.Simple);
                }
            }
        }
        
        /// <summary>
        /// Shows the RMT status dialog and starts Emirates ID capture only when the user confirms.
        /// </summary>
        private async Task ShouldNavigateToEmiratesIdFlow()
        {
            var rmtProfileStatus = _userProfile.RmtProfileStatus;
            var emiratesIdStatus = _userProfile?.EmiratesIdStatus ?? string.Empty;
            
            var dialogResponse = await _dialogService.ShowRmtDialogAsync(rmtProfileStatus, "MoneyTransfer");
            
            if (dialogResponse == DialogResponse.Ok)
            {
                await StartUpdateIdentificationFlow(emiratesIdStatus);
            }
        }
            
        /// <summary>
        /// Sends KYC back to this summary when it finishes. A missing Emirates ID is captured as
        /// new, any other status as a renewal, and passports are turned off.
        /// </summary>
        private async Task StartUpdateIdentificationFlow(string emiratesIdStatus)
        {
            NavigationServiceParameters.WizardFlow = "UpdateEmiratesIdDuringMTWithRmtStatusMissing";
            
            NavigationServiceParameters.KYC.FinishDestinationKey = NavigationKey;
            NavigationServiceParameters.KYC.CancelDestinationKey = null;
            
            if (emiratesIdStatus.EqualsCI("Missing"))
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.New;
            }
            else
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
            }
            
            //So only EID as valid documenta is allowed
            NavigationServiceParameters.KYC.IdentificationDocumentType = Models.KYC.IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.KYC.AllowPassport = false;
            
            await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
        }
        
        /// <summary>
        /// Opens the video help page for the given identifier, with this screen's navigation key
        /// passed on.
        /// </summary>
        private async Task ExecuteNavigateToVideoHelpPageCommandAsync(string identifier)
        {
            await MoneyTransferHelpers.ExecuteNavigateToVideoHelpPageCommandAsync(identifier, NavigationKey);
        }
    }
}
