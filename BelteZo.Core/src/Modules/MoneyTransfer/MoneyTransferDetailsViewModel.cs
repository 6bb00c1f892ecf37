/*
 * Loads one money transfer, chosen by the "TransactionId" navigation parameter, and turns it into
 * label-value dictionaries and a status step list for the details screen. StartAsync fetches the
 * transfer once. It then fills the status steps and message, the beneficiary rows and the transfer
 * rows, in that order; the transfer rows may need a second service call for cash pickup. The cash
 * pickup details kept from that load are what the copy-PIN and WhatsApp share commands read later.
 * Going back sets a shared tab parameter so the main money transfer screen reopens on its history
 * tab.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    /// <summary>
    /// Its dictionaries are keyed by localized labels, so each row's caption is the key and the
    /// row's text is the value.
    /// </summary>
    public class MoneyTransferDetailsViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IPlatformService _platformService;
        public IAsyncCommand ReferralProgramAsyncCommand;
        public IAsyncCommand CopyCashPickupPinAsyncCommand;
        /// <summary>
        /// The builder methods below assign these fields directly and raise change notification
        /// once at the end, so bindings only see finished dictionaries.
        /// </summary>
        private Dictionary<string, string> _beneficiaryDetails;
        private Dictionary<string, string> _transferDetails;
        /// <summary>
        /// This stays null unless the loaded transfer is a cash pickup, and both cash pickup
        /// commands read it.
        /// </summary>
        private CashPickupTransferDetails _cashPickupTransferDetails;

        protected override string GetTitle() => LocalizationHelpers.GetString("TransferStatus");

        public IAsyncCommand StartWhatsAppSendListAsyncCommand { get; set; }
        
        /// <summary>
        /// The constructor starts it as an empty dictionary, and each load replaces it; it is null
        /// when the service returns no transfer.
        /// </summary>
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

        public CashPickupTransferDetails CashPickupTransferDetails
        {
            get => _cashPickupTransferDetails;
            private set => Set(ref _cashPickupTransferDetails, value);
        }

        /// <summary>
        /// This is a plain auto-property with no notification of its own, so StartAsync raises its
        /// change explicitly in the finally block.
        /// </summary>
        public IReadOnlyList<MoneyTransferStatusStep> MoneyTransferStatusSteps { get; set; }

        public string MoneyTransferStatusMessage { get; set; }

        public override string NavigationKey => "MoneyTransferDetails";

        /// <summary>
        /// The commands are created here so the view can bind to them before StartAsync has loaded
        /// anything.
        /// </summary>
        public MoneyTransferDetailsViewModel(ITaskManagerFactory taskManagerFactory,
                                             INavigationService navigationService,
                                             IMoneyTransferService moneyTransferService,
                                             IPlatformService platformService) : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _platformService = platformService;
            BeneficiaryDetails = new Dictionary<string, string>();
            TransferDetails = new Dictionary<string, string>();
            ReferralProgramAsyncCommand = Command.Async(ExecuteReferralProgramCommandAsync);
            CopyCashPickupPinAsyncCommand = Command.Async(ExecuteCopyCashPickupPinCommandAsync);
            StartWhatsAppSendListAsyncCommand = Command.Async(ExecuteStartWhatsAppSendListCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            try
            {
                IncrementBusyCounter();

                // Screen-load analytics carry both the navigation key and the localized title.
                var tracking = new Dictionary<string, string>
                {
                    { "ScreenName", NavigationKey },
                    { "Screen Title", Title }
                };
                EventTracker?.Log("v3_mt_screen_load", tracking);

                var transactionId = NavigationService.GetParameter("TransactionId");

                var transferDetails = await _moneyTransferService.GetDetailsAsync(transactionId, cancellationToken);

                // The method comparison ignores case, and only cash pickup transfers keep their
                // pickup details for the PIN and share commands.
                if (transferDetails.TransferMethod.EqualsCI("CASHPICKUP"))
                {
                    CashPickupTransferDetails = transferDetails?.CashPickupTransferDetails;
                }

                // Status is set first and beneficiary rows are built synchronously; transfer rows
                // come last because they may await a lookup.
                UpdateMoneyTransferStatus(transferDetails);
                GetBeneficiaryDetails(transferDetails);
                await GetTransferDetailsAsync(transferDetails, cancellationToken);
            }
            catch (Exception e)
            {
                // Any failure in loading or mapping goes to the shared error handler instead of
                // propagating out of the start.
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                // This runs on both success and failure, so the busy state is released and the
                // step list is pushed to the view even if loading stopped partway.
                DecrementBusyCounter();
                RaisePropertyChanged(nameof(MoneyTransferStatusSteps));
            }
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // This is used to display correct top tab when going back.
            BelteZo.Models.NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
            // This navigates to the main screen by key, where the tab parameter set above is read.
            return NavigateToAsync("MoneyTransferMain", NavigationLink.Simple);
        }

        /// <summary>
        /// Both dictionaries are dropped through their fields, bypassing change notification,
        /// before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            _transferDetails = null;
            _beneficiaryDetails = null;
            base.Cleanup();
        }

        /// <summary>
        /// The transfer rows are rebuilt from scratch; with a null transfer the property ends up
        /// null and the view is still notified.
        /// </summary>
        private async Task GetTransferDetailsAsync(MoneyTransferDetails transferDetails, CancellationToken cancellationToken)
        {
            _transferDetails = null;
            if (transferDetails != null)
            {
                _transferDetails = new Dictionary<string, string>();
                
                var transferMethod = transferDetails.TransferMethod;
                // The date shows a two-digit day, the full month name and a four-digit year.
                // Amounts use two decimals and the rate uses four, and a missing formatted value
                // becomes an empty string.
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Date"), $"{transferDetails.DateSent:dd MMMM yyyy}");
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_TransferAmount"),
                    transferDetails.SendAmount.GetFormattedAmountWithDecimalsAndCurrency(2) ?? "");
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_ReceiveAmount"),
                    transferDetails.ReceiveAmount.GetFormattedAmountWithDecimalsAndCurrency(2) ?? "");
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Fee"),
                    transferDetails.Fee.GetFormattedAmountWithDecimalsAndCurrency(2) ?? "");
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Rate"), transferDetails.ConversionRate.GetFormattedAmountWithDecimals(4) ?? "");
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Method"),
                    GetTransferMethodDetail(transferMethod) ?? "");

                if (transferDetails.TransferMethod.EqualsCI("CASHPICKUP"))
                {
                    // For cash pickup, the service row comes from the pickup provider of the
                    // country that the receive currency maps to; if no country is found, the value
                    // is null.
                    var cashPickupReceiver = await _moneyTransferService.GetCountryFromCurrencyAsync(transferDetails.ReceiveAmount?.Currency, cancellationToken);
                    _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Service"),
                        cashPickupReceiver?.CashPickUpProvider);
                }

                // The total is the send amount plus the fee, followed by a space and the send
                // currency; for example, a send amount of 100 and a fee of 5 give 105. A missing
                // amount or fee counts as 0, and a missing currency leaves only the trailing
                // space.
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Total"),
                    $"{(transferDetails.SendAmount?.Amount ?? 0) + (transferDetails.Fee?.Amount ?? 0)} {transferDetails.SendAmount?.Currency ?? string.Empty}");
            }

            RaisePropertyChanged(nameof(TransferDetails));
        }

        /// <summary>
        /// The name row comes first, then bank name and account for bank transfers only, then
        /// country and purpose, then mobile number and wallet provider for wallets only.
        /// </summary>
        private void GetBeneficiaryDetails(MoneyTransferDetails transferDetails)
        {
            _beneficiaryDetails = null;
            if (transferDetails != null)
            {
                _beneficiaryDetails = new Dictionary<string, string>();
                _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Name"), transferDetails.BeneficiaryFullName);

                if (transferDetails.TransferMethod.EqualsCI("BANKTRANSFER"))
                {
                    // Bank name, country and purpose are title-cased, and a missing account number
                    // shows as an empty string.
                    _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_BankName"), (transferDetails.BankDetails?.BankName).ToTitleCase());
                    _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Account"), transferDetails.BankDetails?.AccountNumber ?? string.Empty);
                }

                _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Country"), (transferDetails.BeneficiaryDetails?.CountryName).ToTitleCase());
                _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Purpose"), transferDetails.MoneyTransferPurpose.ToTitleCase());
                
                if (transferDetails.TransferMethod.EqualsCI("WALLET"))
                {
                    _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("MobileNumber"), (transferDetails.BeneficiaryDetails.PhoneNumber ?? string.Empty).ToTitleCase());
                    _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("WalletProvider"), transferDetails.BeneficiaryDetails.ProviderName ?? string.Empty);
                }
            }

            RaisePropertyChanged(nameof(BeneficiaryDetails));
        }

        /// <summary>
        /// A referral analytics event is logged before navigating.
        /// </summary>
        private async Task ExecuteReferralProgramCommandAsync()
        {
            EventTracker?.Log("transfer_status_detail_referral", null);

            // The referral invite is pushed on top of this screen.
            await NavigateToAsync("ReferralProgramInvite", NavigationLink.Simple);
        }

        /// <summary>
        /// The prepared PIN message is shared through WhatsApp only when it has text; platform
        /// errors go to the error handler with no cancellation token.
        /// </summary>
        private async Task ExecuteStartWhatsAppSendListCommandAsync()
        {
            try
            {
                if (!string.IsNullOrEmpty(CashPickupTransferDetails.SharePinMessageContent))
                {
                    await _platformService.StartWhatsAppSendList(CashPickupTransferDetails.SharePinMessageContent);
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, CancellationToken.None);
            }
        }

        /// <summary>
        /// The PIN is copied in the display format produced by the helper, and only when one is
        /// present; unlike the share command, this has no error handling of its own.
        /// </summary>
        private async Task ExecuteCopyCashPickupPinCommandAsync()
        {
            if (!string.IsNullOrEmpty(CashPickupTransferDetails.CashPickupPin))
            {
                await _platformService.CopyString(MoneyTransferHelpers.GetFormattedCashPickupPin(CashPickupTransferDetails.CashPickupPin));
            }
        }

        /// <summary>
        /// The step list is taken from the transfer, and when it has steps, the status message is
        /// built from the step flagged as current.
        /// </summary>
        private void UpdateMoneyTransferStatus(MoneyTransferDetails transferDetails)
        {
            MoneyTransferStatusSteps = transferDetails?.MoneyTransferStatusSteps;
            if (MoneyTransferStatusSteps.Any())
            {
                var currentStep = MoneyTransferStatusSteps?.First(x => x.IsCurrent);
                MoneyTransferStatusMessage = BelteZo.Core.Helpers.StringsHelpers.GetMoneyTransferStatusMessage(currentStep);
            }
        }

        /// <summary>
        /// The transfer method code is matched without regard to case to a localized method name;
        /// unknown codes give an empty string, which then shows as an empty method row.
        /// </summary>
        private string GetTransferMethodDetail(string transferMethod)
        {
            if (transferMethod.EqualsCI("BankTransfer"))
            {
                return LocalizationHelpers.GetString("BankTransfer");
            }
            else if (transferMethod.EqualsCI("CashPickup"))
            {
                return LocalizationHelpers.GetString("CashPickup");
            }
            else if (transferMethod.EqualsCI("Wallet"))
            {
                return LocalizationHelpers.GetString("MoneyTransfer_Wallet");
            }

            return string.Empty;
        }
    }
}
