/*
 * Runs the amount-entry screen of a money transfer, from loading the corridor and rate to choosing
 * where the user goes after pressing send. StartAsync reads the selected beneficiary and country
 * from NavigationService, resolves the matching transfer method, loads the card balance, and then
 * fetches a live quote or computes the receive amount. The send command fetches rates again,
 * validates the amount and card, stores parameters for later screens, and then branches on the
 * user's RMT profile status and remote flags. Every attempt is logged in a finally block, which
 * reads the shared _sendMoneyErrorReason before clearing it.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using BelteZo.Models.MoneyTransfer;
using MoneyTransferParameters = BelteZo.Models.NavigationServiceParameters.MoneyTransfer;
using KYCParameters = BelteZo.Models.NavigationServiceParameters.KYC;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;


namespace BelteZo.Core.Modules.MoneyTransfer
{
    /// <summary>
    /// The view binds to the commands and properties below. The command bodies share _sendAmount,
    /// Country and _transferType, which StartAsync fills before any command can give a meaningful
    /// result.
    /// </summary>
    public class MoneyTransferRateSendMoneyViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;

        private readonly IUsersService _usersService;

        private readonly IDialogService _dialogService;

        private readonly IRemoteConfigurationService _remoteConfigurationService;

        /// <summary>
        /// Cached user profile. It is loaded lazily from the users service by several methods, each
        /// of which first checks it for null.
        /// </summary>
        private UserProfile? _userProfile;



        /// <summary>
        /// Failure code for the current send attempt. The send pipeline sets it on each failing
        /// path, both loggers read it in the finally block, and it is then cleared. It is null or
        /// whitespace only on success.
        /// </summary>
        private string? _sendMoneyErrorReason;

        /// <summary>
        /// Transfer method type of the selected beneficiary. It is used to pick the matching method
        /// from Country.MoneyTransferMethods, where the comparison ignores case.
        /// </summary>
        private string? _transferType;

        private Corridor? _country;

        /// <summary>
        /// Rate of the resolved transfer method. Zero means no rate is known, so the receive amount
        /// is not computed.
        /// </summary>
        private decimal _cachedRate;

        private CardBalanceDetails? _cardBalance;

        private bool _isSendingMoney;

        private decimal _receiveAmount;

        /// <summary>
        /// Starting send amount. It equals the minimum that EnsureUserCanSendMoneyAsync accepts, so
        /// the default amount passes that check.
        /// </summary>
        private decimal _sendAmount = 25;

        /// <summary>
        /// Latest live quote. It stays null when live rates are disabled or the last request
        /// failed, and the send command treats null as downtime when live rates are enabled.
        /// </summary>
        public BelteZo.Models.MoneyTransfer.MoneyTransferLiveRates MoneyTransferLiveRates { get; private set; }

        public Corridor Country
        {
            get => _country;
            private set => Set(ref _country, value);
        }

        public decimal CachedRate
        {
            get => _cachedRate;
            private set => Set(ref _cachedRate, value);
        }

        public CardBalanceDetails? CardBalance
        {
            get => _cardBalance;
            private set => Set(ref _cardBalance, value);
        }

        public bool IsSendingMoney
        {
            get => _isSendingMoney;
            private set => Set(ref _isSendingMoney, value);
        }

        public decimal OriginalAmount { get; set; }

        public decimal ReceiveAmount
        {
            get => _receiveAmount;
            private set => Set(ref _receiveAmount, value);
        }

        /// <summary>
        /// Filled from the remote flag in StartAsync. The property change is raised by hand there
        /// because this auto-property has no notifying setter.
        /// </summary>
        public bool DisableReceiveAmountFieldEdit { get; set; }

        public MoneyTransferCorridorMethod? TransferMethod { get; set; }

        public IAsyncCommand ChangeCountryAsyncCommand { get; }

        public IAsyncCommand SendNowAsyncCommand { get; }

        public IAsyncCommand<decimal> UpdateSendAmountAsyncCommand { get; }

        public IAsyncCommand<string> LogSendAmountAsyncCommand { get; }

        public IAsyncCommand<string> LogReceiveAmountAsyncCommand { get; }

        public IAsyncCommand<decimal> UpdateReceiveAmountAsyncCommand { get; }

        public IAsyncCommand GetLiveRatesAsyncCommand { get; }

        /// <summary>
        /// True only when the resolved method is Western Union and the remote live-rate flag is on.
        /// ExecuteGetLiveRatesCommandAsync does nothing unless this is set.
        /// </summary>
        public bool EnableLiveRateOnEnterAmountScreen { get; private set; }


        public override string NavigationKey => "MoneyTransferRateSendMoney";

        public IAsyncCommand<string> NavigateToVideoHelpPageAsyncCommand { get; }

        /// <summary>
        /// Stores the services and wires each bindable command to its private handler. No data is
        /// loaded here; StartAsync does that.
        /// </summary>
        public MoneyTransferRateSendMoneyViewModel(ITaskManagerFactory taskManagerFactory, IMoneyTransferService moneyTransferService, IUsersService usersService, INavigationService navigationService, IDialogService dialogService, IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _usersService = usersService;
            _dialogService = dialogService;
            _remoteConfigurationService = remoteConfigurationService;
            // Binds to the parameterless handler, which forwards to the overload that takes a
            // CancellationToken through the task manager.
            SendNowAsyncCommand = Command.Async(ExecuteSendNowCommandAsync);
            UpdateSendAmountAsyncCommand = Command<decimal>.Async(ExecuteUpdateSendAmountCommandAsync);
            LogSendAmountAsyncCommand = Command<string>.Async(ExecuteLogSendAmountCommandAsync);
            LogReceiveAmountAsyncCommand = Command<string>.Async(ExecuteLogReceiveAmountCommandAsync);
            GetLiveRatesAsyncCommand = Command.Async(ExecuteGetLiveRatesCommandAsync);
            UpdateReceiveAmountAsyncCommand = Command<decimal>.Async(ExecuteUpdateReceiveAmountCommandAsync);
            NavigateToVideoHelpPageAsyncCommand = Command<string>.Async(ExecuteNavigateToVideoHelpPageCommandAsync);
        }

        /// <summary>
        /// Resets the per-visit state through the backing fields, so no property-change
        /// notifications are raised. The send amount goes back to the default of 25.
        /// </summary>
        public override void Cleanup()
        {
            _country = null;
            _cardBalance = null;
            _sendAmount = 25;
            _isSendingMoney = false;
            OriginalAmount = 0;
            base.Cleanup();
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("MoneyTransfer");

        /// <summary>
        /// Startup order matters. The profile and country must be known before the transfer method
        /// can be resolved, and the method's rate and Western Union flag decide whether a live
        /// quote or a locally computed receive amount is shown.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            Dictionary<string, string> generalEventDataDictionary = new Dictionary<string, string>()
            {
                {"ScreenName", NavigationKey},
                {"Screen Title", Title}
            };
            EventTracker?.Log("v3_mt_screen_load", generalEventDataDictionary);
            // Each visit restarts from the default amount, so a value typed on an earlier visit
            // does not carry over.
            _sendAmount = 25;

            if (_userProfile == null)
            {
                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            }

            // Earlier balance, quote and sending state are cleared before reloading, so stale
            // values from a previous visit are not shown or used.
            _cardBalance = null;
            OriginalAmount = 0;
            IsSendingMoney = false;
            MoneyTransferLiveRates = null;

            var selectedBeneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");
            _transferType = selectedBeneficiary?.TransferMethod;
            // Fills Country from the navigation parameter or from the corridor list. Country can
            // still be null if that lookup fails.
            await InitCountryAsync(cancellationToken);

            // First throws when Country has methods but none matches _transferType. transferMethod
            // is null here only when Country or its method list is null.
            MoneyTransferCorridorMethod? transferMethod = Country?.MoneyTransferMethods?.First(x => x.MoneyTransferMethodType.EqualsCI(_transferType));

            TransferMethod = transferMethod;
            RaisePropertyChanged(nameof(TransferMethod));
            // Stored in shared navigation parameters so that later screens of the flow can branch
            // on Western Union.
            MoneyTransferParameters.IsWesternUnion = transferMethod?.IsWesternUnion ?? false;

            // Without a transfer method there is no rate to work with, so the screen reports a
            // generic error and stops before loading the balance or rates.
            if (transferMethod is null)
            {
                await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, null, true);
                return;
            }

            // Only the property-change notification is raised here because the backing field is
            // set directly.
            _cachedRate = transferMethod?.Rate ?? decimal.Zero;
            RaisePropertyChanged(nameof(CachedRate));

            var disableReceiveAmountFieldEditKey = FirebaseRemoteConfiguration.GetKey("disable_receive_amount_field_edit", true);
            DisableReceiveAmountFieldEdit = await _remoteConfigurationService?.GetBooleanAsync(disableReceiveAmountFieldEditKey, false);
            RaisePropertyChanged(nameof(DisableReceiveAmountFieldEdit));

            // Loads the balance that the send validation needs. A failure leaves CardBalance null
            // rather than stopping startup.
            await GetCardBalanceAsync(cancellationToken);


            var liveRateKey = FirebaseRemoteConfiguration.GetKey("enable_live_rate_on_enter_amount_screen", true);
            var enableLiveRate = await _remoteConfigurationService.GetBooleanAsync(liveRateKey, false);
            // The live quote needs both conditions. For example, a non-Western Union method with
            // the flag on still uses the cached rate path.
            EnableLiveRateOnEnterAmountScreen = (transferMethod?.IsWesternUnion ?? false) && enableLiveRate;
            if (EnableLiveRateOnEnterAmountScreen)
            {

                await ExecuteGetLiveRatesCommandAsync();
            }
            else
            {
                // Computes the initial receive amount from the default send amount of 25 using the
                // method's stored rate.
                await ExecuteUpdateReceiveAmountCommandAsync(_sendAmount);
            }
        }

        /// <summary>
        /// Sets the main screen's top tab to Beneficiaries before navigating, so the user returns
        /// to that tab.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            MoneyTransferParameters.International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
            return NavigateToAsync("MoneyTransferMain", NavigationLink.Simple);
        }

        /// <summary>
        /// The command binds to this parameterless form. The real work is in the overload that
        /// takes a token, which the task manager runs.
        /// </summary>
        private async Task ExecuteSendNowCommandAsync()
        {
            await TaskManager.ExecuteWithCancellationToken(ExecuteSendNowCommandAsync);
        }

        /// <summary>
        /// Stores the new send amount and, when a rate is known, recomputes the receive amount. For
        /// example, a rate of 22.5 and a send amount of 40 give a receive amount of 900.
        /// </summary>
        private Task ExecuteUpdateReceiveAmountCommandAsync(decimal amount)
        {
            _sendAmount = amount;

            // Zero means no rate was resolved at startup. The receive amount then keeps its last
            // value.
            if (CachedRate != decimal.Zero)
            {
                // Looks the method up again from Country rather than using CachedRate, so the rate
                // multiplied here is the current Rate of the matching method.
                var transferMethod = Country.MoneyTransferMethods?.First(x => x.MoneyTransferMethodType.EqualsCI(_transferType));

                var rate = transferMethod?.Rate ?? decimal.Zero;
                ReceiveAmount = rate * _sendAmount;
                RaisePropertyChanged(nameof(ReceiveAmount));
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Event data kept across sends. The send command fills the screen and amount keys, and
        /// LogContinueButtonEvent adds the beneficiary and outcome keys before logging. Keys are
        /// overwritten on each attempt.
        /// </summary>
        private Dictionary<string, string> _continueButtonEventParams = new Dictionary<string, string>();

        /// <summary>
        /// Must run before _sendMoneyErrorReason is cleared, because the Status and Error Message
        /// values come from it. On success the Error Message entry holds null.
        /// </summary>
        private void LogContinueButtonEvent()
        {
            var selectedBeneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");
            var hasSendMoneyErrorReason = !string.IsNullOrWhiteSpace(_sendMoneyErrorReason);
            var selectedCountry = NavigationService.GetParameter<Country>("SelectedCountry");
            _continueButtonEventParams["Beneficiary Country"] = selectedCountry?.Name ?? string.Empty;
            _continueButtonEventParams["Bank Name"] = selectedBeneficiary?.BankDetails?.BankName ?? string.Empty;
            _continueButtonEventParams["Branch Name"] = selectedBeneficiary?.BankDetails?.BankBranchName ?? string.Empty;
            _continueButtonEventParams["Status"] = hasSendMoneyErrorReason ? "fail" : "success";
            _continueButtonEventParams["Error Message"] = _sendMoneyErrorReason;
            EventTracker?.Log("v3_mt_continue_button_submit", _continueButtonEventParams);
        }

        /// <summary>
        /// Send pipeline. It guards against re-entry, logs the tap, refreshes the live quote,
        /// validates the amount and card, stores navigation parameters, and then routes on the RMT
        /// profile status. The finally block always logs the outcome and releases the busy state.
        /// </summary>
        private async Task ExecuteSendNowCommandAsync(CancellationToken cancellationToken)
        {
            // Blocks a second tap while a send is running, or while any other busy work such as
            // rate loading is in progress.
            if (IsSendingMoney || IsBusy)
            {
                return;
            }

            try
            {
                // Raises the busy counter and the sending flag together. The finally block lowers
                // both on every exit, including the early returns.
                IncrementBusyCounter();
                IsSendingMoney = true;


                Dictionary<string, string> generalEventDataDictionary = new Dictionary<string, string>()
                {
                    { "Country Selected", Country?.Name ?? string.Empty },
                    { "Amount Entered", _sendAmount.ToString() },
                    { "Transfer Type", _transferType ?? string.Empty },
                    { "RMT Profile Status", _userProfile?.RmtProfileStatus ?? string.Empty },
                    {"MarketingPlatformName", Globals.MarketingPlatformName}

                };
                EventTracker?.Log("v2_transfer_send_now_main", generalEventDataDictionary);

                // These keys are filled only here. LogContinueButtonEvent adds the remaining keys
                // when the attempt ends.
                _continueButtonEventParams["ScreenName"] = NavigationKey;
                _continueButtonEventParams["Screen Title"] = GetTitle();
                _continueButtonEventParams["Country Selected"] = Country?.Name ?? string.Empty;
                _continueButtonEventParams["Amount Entered"] = _sendAmount.ToString();
                _continueButtonEventParams["Transfer Type"] = _transferType ?? string.Empty;
                _continueButtonEventParams["RMT Profile Status"] = _userProfile?.RmtProfileStatus ?? string.Empty;

                // Refreshes the quote for the current amount. This does nothing unless live rates
                // are enabled, and on failure it shows the downtime dialog itself.
                await ExecuteGetLiveRatesCommandAsync();
                // A missing quote while live rates are enabled counts as downtime. The attempt
                // ends, and this reason is logged as a failure.
                if (EnableLiveRateOnEnterAmountScreen && MoneyTransferLiveRates is null)
                {
                    _sendMoneyErrorReason = "MT_Enter_Amount_DownTime_Error";
                    return;
                }


                // Validation shows its own dialogs and sets the failure reason, so a false result
                // simply ends the attempt.
                if (!await EnsureUserCanSendMoneyAsync(cancellationToken))
                {
                    return;
                }

                // Stored for the summary and later screens. NewestRates can be null if
                // GetRatesAsync failed, and the flow still continues.
                NavigationService.AddParameter("SelectedCountry", Country);
                NavigationService.AddParameter("NewestRates", await GetRatesAsync(cancellationToken));

                MoneyTransferParameters.Method = _transferType;
                // The rate string is passed on only for Western Union, taken from the live quote.
                // Other methods pass an empty string.
                MoneyTransferParameters.Rate = TransferMethod?.IsWesternUnion == true ? MoneyTransferLiveRates?.Rate : string.Empty;


                // When this flag is on, users whose RMT profile is not yet Created can still
                // continue under the rules below.
                var enableSendMoneyWithoutProfileKey = FirebaseRemoteConfiguration.GetKey("enable_send_money_without_profile", true);
                bool enableSendMoneyWithoutProfile = await _remoteConfigurationService.GetBooleanAsync(enableSendMoneyWithoutProfileKey, false);


                // With no recorded submission time this falls back to now, so the difference is
                // about zero and a Pending profile takes the under-three-days branch.
                var sentDateTime = _userProfile?.RmtProfileSentDateTime ?? DateTime.Now;
                var diff = DateTime.Now - sentDateTime;
                // Submitted 2.5 days ago gives 2.5 and the short-pending branch; 3.0 or more shows
                // the dialog and returns to the dashboard.
                var daysSinceRmtSubmitted = diff.TotalDays;

                var rmtStatus = _userProfile?.RmtProfileStatus;

                // Created and Expired profiles continue directly. Western Union with compliance
                // changes enabled goes through terms and conditions first, and otherwise the
                // stories or the summary screen follow.
                if (rmtStatus.EqualsCI("Created") || rmtStatus.EqualsCI("Expired"))
                {
                    if ((TransferMethod?.IsWesternUnion ?? false) && BelteZo.Base.Services.Helpers.Globals.MoneyTransfer.WUComplianceChangesEnabled)
                    {
                        NavigationServiceParameters.WizardFlow = "MoneyTransfer";
                        await NavigateToAsync("TermsAndConditions", NavigationLink.Simple);
                    }
                    else if (!await MoneyTransferHelpers.LoadMTStoriesIfEligible("MoneyTransfer_Summary"))
                    {
                        // Reached only when the stories helper returns false, so the user goes
                        // straight to the summary instead.
                        await MoneyTransferHelpers.NavigateToMoneyTransferSummaryScreenAsync(cancellationToken);
                    }
                }
                else if (enableSendMoneyWithoutProfile)
                {


                    // Pending profiles are allowed through only while the submission is under
                    // three days old.
                    if (rmtStatus.EqualsCI("Pending"))
                    {
                        if (daysSinceRmtSubmitted >= 3)
                        {
                            await _dialogService.ShowRmtDialogAsync(rmtStatus, nameof(MoneyTransfer));
                            await NavigateToAsync("Dashboard", NavigationLink.Simple);
                        }
                        else
                        {
                            // The wizard flow marks the short-pending case. It is replaced with
                            // "MoneyTransfer" below when the terms-and-conditions route is taken.
                            NavigationServiceParameters.WizardFlow = "RMTProfileStatusPendingLessThan3Days";
                            if ((TransferMethod?.IsWesternUnion ?? false) && BelteZo.Base.Services.Helpers.Globals.MoneyTransfer.WUComplianceChangesEnabled)
                            {
                                NavigationServiceParameters.WizardFlow = "MoneyTransfer";
                                await NavigateToAsync("TermsAndConditions", NavigationLink.Simple);
                            }
                            else if (!await MoneyTransferHelpers.LoadMTStoriesIfEligible("MoneyTransfer_Summary"))
                            {
                                await MoneyTransferHelpers.NavigateToMoneyTransferSummaryScreenAsync(cancellationToken);
                            }
                        }

                    }
                    else
                    {
                        // For statuses other than Pending, only the global compliance flag is
                        // checked here, without the Western Union test used in the other branches.
                        if (BelteZo.Base.Services.Helpers.Globals.MoneyTransfer.WUComplianceChangesEnabled)
                        {
                            NavigationServiceParameters.WizardFlow = "MoneyTransfer";
                            await NavigateToAsync("TermsAndConditions", NavigationLink.Simple);
                        }
                        else if (!await MoneyTransferHelpers.LoadMTStoriesIfEligible("MoneyTransfer_Summary"))
                        {
                            await MoneyTransferHelpers.NavigateToMoneyTransferSummaryScreenAsync(cancellationToken);
                        }
                    }

                }
                else if (rmtStatus.EqualsCI("Pending"))
                {
                    // With the override flag off, a Pending profile cannot send. The status dialog
                    // is shown and the user returns to the dashboard.
                    await _dialogService.ShowRmtDialogAsync(rmtStatus, nameof(MoneyTransfer));
                    await NavigateToAsync("Dashboard", NavigationLink.Simple);
                }
                else
                {
                    // Any remaining status, such as a missing profile, asks the user through the
                    // RMT dialog to start the Emirates ID update.
                    NavigationServiceParameters.WizardFlow = "RMTProfileStatusMissing";
                    await ShouldNavigateToEmiratesIdFlow();
                }
            }
            catch (Exception ex)
            {
                // The exception message becomes the failure reason, so both loggers in the finally
                // block record the attempt as a failure.
                _sendMoneyErrorReason = ex.Message;
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {

                // Both loggers read _sendMoneyErrorReason, so they must run before it is cleared
                // on the next line.
                await LogSendMoneyAsync(cancellationToken);
                LogContinueButtonEvent();
                _sendMoneyErrorReason = null;
                IsSendingMoney = false;
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Logs the outcome of a send attempt with beneficiary and profile details. Any exception
        /// is reported to the event tracker and swallowed, so the send command's finally block is
        /// not interrupted.
        /// </summary>
        private async Task LogSendMoneyAsync(CancellationToken cancellationToken)
        {
            try
            {
                var selectedBeneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");

                // The profile may not be loaded yet if startup stopped early, so it is fetched
                // before its status is read.
                if (_userProfile == null)
                {
                    _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                }

                var rmtStatus = _userProfile.RmtProfileStatus;


                var hasSendMoneyErrorReason = !string.IsNullOrWhiteSpace(_sendMoneyErrorReason);
                var selectedCountry = NavigationService.GetParameter<Country>("SelectedCountry");
                Dictionary<string, string> eventDataDictionary = new Dictionary<string, string>()
                {
                    { "Beneficiary Country", selectedCountry?.Name ?? string.Empty },
                    { "Bank Name", selectedBeneficiary?.BankDetails?.BankName ?? string.Empty },
                    { "Branch Name", selectedBeneficiary?.BankDetails?.BankBranchName ?? string.Empty },
                    { "Transfer Type", selectedBeneficiary?.TransferMethod ?? string.Empty },
                    { "Amount Entered", _sendAmount.ToString() },
                    { "Status", hasSendMoneyErrorReason ? "fail" : "success" },
                    { "RMT Profile Status", rmtStatus }
                };

                // The error entry is added only on failure, so successful events carry no Error
                // Message key.
                if (hasSendMoneyErrorReason)
                {
                    eventDataDictionary.Add("Error Message", _sendMoneyErrorReason);
                }

                EventTracker?.Log("transfer_enter_amount", eventDataDictionary);
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure sets the reason and returns false.
        /// The order is minimum amount, balance present, card blocked, card not active, balance
        /// below the amount, and then the helper's max-limit check. Exceptions are mapped to
        /// localized messages in the catch block.
        /// </summary>
        private async Task<bool> EnsureUserCanSendMoneyAsync(CancellationToken cancellationToken)
        {
            try
            {
                // For example, 24.99 fails here, while the default of 25 passes.
                if (_sendAmount < 25)
                {
                    _sendMoneyErrorReason = "AmountIsBelowMinimum";
                    return false;
                }

                // Null here means the balance load failed at startup, so the card state cannot be
                // checked.
                if (CardBalance is null)
                {
                    _sendMoneyErrorReason = "CardBalanceUnavailable";
                    await ErrorHandler.HandleErrorAsync(_sendMoneyErrorReason, cancellationToken, null, true);
                    return false;
                }

                var userCardStatus = CardBalance.CardStatus;

                // A blocked card gets a dialog offering to unblock it. Choosing the confirm option
                // opens the block-card screen, and the send still ends.
                if (userCardStatus.EqualsCI("Blocked"))
                {
                    _sendMoneyErrorReason = "UnblockYourCard";
                    var result = await _dialogService.ShowAsync(null, LocalizationHelpers.GetError(_sendMoneyErrorReason), LocalizationHelpers.GetString("CTA_Cancel"), LocalizationHelpers.GetString("CTA_UnblockCard"), false, cancellationToken);

                    if (result == DialogResponse.Ok)
                        await NavigateToAsync("BlockCard", NavigationLink.Simple);

                    return false;
                }
                else if (!userCardStatus.EqualsCI("Active"))
                {
                    // Any status other than Active or Blocked is reported as an unavailable
                    // balance.
                    _sendMoneyErrorReason = "CardBalanceUnavailable";
                    await ErrorHandler.HandleErrorAsync(_sendMoneyErrorReason, cancellationToken, null, true);
                    return false;
                }

                // Compares only the entered amount with the balance. Fees are not included here,
                // though the helper may reject the amount later.
                if (CardBalance.BalanceAmount < _sendAmount)
                {
                    _sendMoneyErrorReason = "InsufficientBalance";
                    await ErrorHandler.HandleErrorAsync(_sendMoneyErrorReason, cancellationToken, null, true);
                    return false;
                }

                var canTransferFunds = false;
                // Only Western Union passes the live quote to the limit check. Other methods pass
                // null.
                if (TransferMethod?.IsWesternUnion == true)
                {
                    canTransferFunds = await MoneyTransferHelpers.AssertTransferAmountIsUnderMaxLimitAsync(_sendAmount, Country, cancellationToken, MoneyTransferLiveRates);
                }
                else
                {
                    canTransferFunds = await MoneyTransferHelpers.AssertTransferAmountIsUnderMaxLimitAsync(_sendAmount, Country, cancellationToken, null);
                }

                if (!canTransferFunds)
                    return false;

                return true;
            }
            catch (Exception ex)
            {
                // Turns the exception message into an error key. Text after "####" is treated as a
                // backend message and shown as is, while known codes are mapped to localized keys.
                // For example, "X####Limit reached" shows "Limit reached".
                string errorMessage = ex.Message;
                string backEndError = string.Empty;
                var messageParts = errorMessage?.Split("####");
                if (messageParts != null && messageParts.Count() > 1)
                {
                    backEndError = messageParts[1];
                }
                else if (errorMessage.EqualsCI("InvalidUserCardCombination") || errorMessage.Equals("InvalidCard") || errorMessage.Equals("InvalidCardNumber") || errorMessage.Equals("InvalidCardSerialNumber"))
                {
                    // The card-related codes all share the one invalid-card message.
                    errorMessage = "InvalidCardNumber";
                }
                else if (errorMessage.EqualsCI("ExceedMaxAmountLimit") && Country != null)
                {
                    // Only these three country codes have their own max-limit messages. Other
                    // countries keep the generic ExceedMaxAmountLimit key.
                    if (Country.Code2.Equals("NP"))
                    {
                        errorMessage = "MT_ExceedMaxAmountLimit_NPL";
                    }
                    else if (Country.Code2.Equals("PK"))
                    {
                        errorMessage = "MT_ExceedMaxAmountLimit_PKR";
                    }
                    else if (Country.Code2.Equals("PH"))
                    {
                        errorMessage = "MT_ExceedMaxAmountLimit_PHP";
                    }
                }
                else if (errorMessage.EqualsCI("DailySpendLimitExceeded"))
                {
                    errorMessage = "DailySpendLimitExceeded";
                }
                else if (errorMessage.EqualsCI("InsufficientBalance"))
                {
                    // The backend's insufficient-balance error is shown with the fee-inclusive
                    // wording, unlike the local balance check above.
                    errorMessage = "InsufficientBalanceWithFee";
                }
                else if (errorMessage.EqualsCI("EidExpired"))
                {
                    if (_userProfile == null)
                    {
                        _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    }



                    // The reason is recorded before the dialog so the attempt is logged as a
                    // backend failure.
                    _sendMoneyErrorReason = $"BE:{errorMessage}";
                    // Confirming the expired-ID dialog starts the Emirates ID renewal. Dismissing
                    // it falls through to the generic error dialog below.
                    var result = await _dialogService.ShowRmtDialogAsync("Expired", nameof(MoneyTransfer));
                    if (result == DialogResponse.Ok)
                    {
                        await this.StartUpdateIdentificationFlow("Expired");
                        return false;
                    }
                }

                // The localized message for the mapped key. A backend message, when present,
                // replaces it.
                var errResponse = LocalizationHelpers.GetErrorResource(errorMessage)?.Message;
                if (!string.IsNullOrEmpty(backEndError))
                {
                    errResponse = backEndError;
                }

                // The presence of a live quote stands in for the Western Union flag in the
                // monitoring event.
                var isWU = MoneyTransferLiveRates != null ? true : false;
                Dictionary<string, string> eventParamsData = new Dictionary<string, string>()
                {
                    {"Error Message", errResponse },
                    {"is_western_union", isWU.ToString() }
                };
                // Overwrites any earlier reason with the message shown to the user, prefixed with
                // "BE:".
                _sendMoneyErrorReason = $"BE:{errResponse}";
                BelteZo.Base.Monitoring.MonitoringHelpers.LogEvent("mt_validate_transfer_errors", eventParamsData);
                await _dialogService?.ShowAsync(errResponse, LocalizationHelpers.GetString("CTA_TryAgain"), cancellationToken);
                return false;
            }
        }

        /// <summary>
        /// Returns true only for a Created RMT profile. For other statuses it records the status as
        /// the failure reason and shows the matching dialog, and a Missing profile can start the ID
        /// update flow.
        /// </summary>
        private async Task<bool> AssertUserHasRmtProfileAsync(CancellationToken cancellationToken)
        {
            try
            {
                if (_userProfile == null)
                {
                    _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                }
                var rmtStatus = _userProfile.RmtProfileStatus;

                if (rmtStatus.EqualsCI("Created"))
                {
                    return true;
                }

                // Any status other than Created, including null, is recorded as the failure
                // reason.
                _sendMoneyErrorReason = rmtStatus;

                if (rmtStatus.EqualsCI("Pending"))
                {
                    await _dialogService.ShowRmtDialogAsync(rmtStatus, nameof(MoneyTransfer));
                }
                else if (rmtStatus.EqualsCI("Missing"))
                {
                    var emiratesIdStatus = _userProfile?.EmiratesIdStatus ?? string.Empty;
                    // An Emirates ID still being validated is shown as a pending profile instead
                    // of prompting a new upload.
                    if (emiratesIdStatus.EqualsCI("Validating"))
                    {
                        rmtStatus = "Pending";
                        await _dialogService.ShowRmtDialogAsync(rmtStatus, nameof(MoneyTransfer));
                    }
                    else if (await _dialogService.ShowRmtDialogAsync(rmtStatus, nameof(MoneyTransfer)) == DialogResponse.Ok)
                    {
                        await StartUpdateIdentificationFlow(emiratesIdStatus);
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                return false;
            }
        }

        /// <summary>
        /// Shows the RMT dialog for the current status. If the user confirms, it starts the
        /// Emirates ID update with the current ID status.
        /// </summary>
        private async Task ShouldNavigateToEmiratesIdFlow()
        {
            var rmtStatus = _userProfile.RmtProfileStatus;
            var emiratesIdStatus = _userProfile?.EmiratesIdStatus ?? string.Empty;
            if (await _dialogService.ShowRmtDialogAsync(rmtStatus, nameof(MoneyTransfer)) == DialogResponse.Ok)
            {
                await StartUpdateIdentificationFlow(emiratesIdStatus);
            }
        }

        /// <summary>
        /// Sets the KYC navigation parameters and then opens the ID photo screen. The parameters
        /// must be in place before navigation so the KYC flow can read them.
        /// </summary>
        private async Task StartUpdateIdentificationFlow(string emiratesIdStatus)
        {
            NavigationServiceParameters.WizardFlow = "UpdateEmiratesId";
            // When KYC finishes, the user comes back to this screen. No separate cancel
            // destination is set.
            KYCParameters.FinishDestinationKey = NavigationKey;
            KYCParameters.CancelDestinationKey = null;
            // A missing ID starts a new capture. Any other status, such as Expired, is treated as
            // a renewal.
            if (emiratesIdStatus.EqualsCI("Missing"))
            {
                KYCParameters.IdentificationUpdateMode = IdentificationUpdateMode.New;
            }
            else
            {
                KYCParameters.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
            }
            KYCParameters.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
            KYCParameters.AllowPassport = false;
            // Only the Emirates ID is accepted, because passports are turned off above.
            await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
        }

        /// <summary>
        /// Fetches the FX rates for the current amount and currency. It returns null after showing
        /// an error when the currency is missing or the request throws, and the busy counter is
        /// balanced in finally.
        /// </summary>
        private async Task<BelteZo.Models.MoneyTransfer.MoneyTransferRates> GetRatesAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                if (string.IsNullOrWhiteSpace(Country?.Currency))
                {
                    await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, null, true);
                    return null;
                }

                var selectedBeneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");
                var rateRequest = new MoneyTransferGetFxRatesRequest()
                {
                    ToCurrency = Country.Currency,
                    Amount = _sendAmount,
                    TransferMethod = selectedBeneficiary.TransferMethod
                };

                // The amount sent is the current _sendAmount, so the quote matches what the user
                // entered.
                return await _moneyTransferService.GetFxRatesAsync(rateRequest, cancellationToken);
            }
            catch (Exception ex)
            {
                // Drops any stored rate selection so later screens do not use a stale choice after
                // a failed request.
                NavigationService.DeleteParameter("MoneyTransferSelectRate");
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);


                return null;
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Uses the country passed in navigation when present. Otherwise it loads the corridors and
        /// picks the one matching the user's nationality, falling back to India. Errors are logged
        /// only.
        /// </summary>
        private async Task InitCountryAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                Country = NavigationService.GetParameter<Corridor>("SelectedCountry");
                if (Country is null)
                {
                    if (_userProfile == null)
                    {
                        _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    }
                    var countries = await _moneyTransferService.GetMoneyTransferCorridorsAsync(cancellationToken);

                    // An empty corridor list leaves Country null, and StartAsync then reports the
                    // generic error.
                    if (countries.Any())
                    {
                        foreach (var c in countries)
                        {
                            if (!(Country is null))
                            {
                                if (c.Code3.EqualsCI(Country.Code3) || c.Code2.EqualsCI(Country.Code2))
                                {
                                    Country = c;
                                    break;
                                }
                            }

                            // Nationality can match by either code. For example, "PAK" matches a
                            // corridor whose Code3 is "PAK", and "PK" matches by Code2.
                            if (Country is null && (c.Code3.EqualsCI(_userProfile?.Nationality) || c.Code2.EqualsCI(_userProfile?.Nationality)))
                            {
                                Country = c;
                                break;
                            }
                        }

                        if (Country is null)
                        {
                            // When no corridor matches the nationality, the India corridor is
                            // used. First throws if the list has no such corridor, and the catch
                            // below logs it.
                            Country = countries.First(c => c.Code2.EqualsCI("IN") || c.Code3.EqualsCI("IND"));
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // A failure here is logged only. Country may stay null, and StartAsync then
                // ends with the generic error.
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Only stores the amount. The receive amount is recomputed by
        /// ExecuteUpdateReceiveAmountCommandAsync, not here.
        /// </summary>
        private Task ExecuteUpdateSendAmountCommandAsync(decimal sendAmount)
        {
            _sendAmount = sendAmount;

            return Task.CompletedTask;
        }

        /// <summary>
        /// Loads the card details without a forced refresh, judging by the false argument. On
        /// failure CardBalance is set to null, which the send validation reports as
        /// CardBalanceUnavailable.
        /// </summary>
        private async Task GetCardBalanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                CardBalance = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);
            }
            catch (Exception ex)
            {
                CardBalance = null;
                await EventTracker?.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// Logs the raw send amount text as typed. A null value is logged as an empty string.
        /// </summary>
        private Task ExecuteLogSendAmountCommandAsync(string amount)
        {
            Dictionary<string, string> eventDataDictionary = new Dictionary<string, string>()
            {
                {"Amount", amount ?? string.Empty }
            };

            EventTracker?.Log("v2_transfer_send_AED", eventDataDictionary);

            return Task.CompletedTask;
        }

        private Task ExecuteLogReceiveAmountCommandAsync(string amount)
        {
            // The receive-side event needs the beneficiary country, so nothing is logged until
            // Country is set.
            if (Country != null)
            {
                Dictionary<string, string> eventDataDictionary = new Dictionary<string, string>()
                {
                    { "Beneficiary Country", Country?.Name ?? string.Empty },
                    { "Amount", amount ?? string.Empty }
                };

                EventTracker?.Log("v2_transfer_send_foreign", eventDataDictionary);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Requests a live quote for the current amount when live rates are enabled. It runs at
        /// startup and again on each send, so the quote always matches the latest _sendAmount.
        /// </summary>
        private async Task ExecuteGetLiveRatesCommandAsync()
        {
            try
            {
                // The counter is raised before the early return, and the finally block lowers it
                // on every path.
                IncrementBusyCounter();
                if (!EnableLiveRateOnEnterAmountScreen)
                {
                    return;
                }

                if (string.IsNullOrWhiteSpace(Country?.Currency))
                {
                    await ErrorHandler.HandleErrorAsync("Generic", CancellationToken.None, null, true);

                }

                var selectedBeneficiary = NavigationService.GetParameter<MoneyTransferBeneficiary>("SelectedBeneficiary");
                // The live request sends the amount as a string, together with the two-letter
                // country code.
                var rateRequest = new MoneyTransferGetFxRatesLiveRequest()
                {
                    TargetCurrency = Country.Currency,
                    Amount = _sendAmount.ToString(),
                    TransferMethod = selectedBeneficiary.TransferMethod,
                    CountryCode = Country.Code2
                };

                // Uses CancellationToken.None, so this request is not tied to the screen's
                // cancellation token.
                MoneyTransferLiveRates = await _moneyTransferService.GetFxRatesLiveAsync(rateRequest, CancellationToken.None);
                RaisePropertyChanged(nameof(MoneyTransferLiveRates));
            }
            catch (Exception)
            {
                // On any failure the selected rate parameter is dropped and a downtime dialog is
                // shown. MoneyTransferLiveRates is cleared, so no earlier quote is used.
                MoneyTransferLiveRates = null;
                RaisePropertyChanged(nameof(MoneyTransferLiveRates));
                Dictionary<string, string> eventData = new Dictionary<string, string>()
                {
                    ["transfer_method"] = TransferMethod?.Title
                };
                // The failure event records the method title so outages can be traced per transfer
                // method.
                EventTracker?.Log("mt_live_rates_failed", eventData);
                NavigationService.DeleteParameter("MoneyTransferSelectRate");
                await _dialogService.ShowAsync(null, LocalizationHelpers.GetError("MT_Enter_Amount_DownTime_Error"), LocalizationHelpers.GetString("CTA_Ok"), CancellationToken.None);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
        #region helpful functions

        /// <summary>
        /// Passes this screen's navigation key with the identifier, so the shared helper can tell
        /// which screen opened the help video.
        /// </summary>
        private async Task ExecuteNavigateToVideoHelpPageCommandAsync(string identifier)
        {
            await MoneyTransferHelpers.ExecuteNavigateToVideoHelpPageCommandAsync(identifier, NavigationKey);
        }

        #endregion

    }
}
