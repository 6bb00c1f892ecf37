/*
 * Shows a bill-payment summary screen and, on confirmation, submits the payment. On start, the
 * view model reads the selected biller, product and amount from navigation parameters. It asks the
 * bill-payments service for a summary and fills a label-to-value dictionary for the view. Pay Now
 * re-checks identity verification (for most billers) and card status and balance before posting
 * the payment, then navigates to the congratulations screen. The summary request built during
 * loading is reused to build the payment request, so loading must finish before Pay Now can
 * succeed; errors whose message matches a known code are shown as specific dialogs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.BillPayments
{
    /// <summary>
    /// View model behind the "BillSummary" navigation key; the summary request and response,
    /// profile and card balance fields are filled during loading or Pay Now and shared between the
    /// two flows.
    /// </summary>
    public class BillPaymentsSummaryViewModel : ViewModelBase
    {
        private readonly IBillPaymentsService _billPaymentService;
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Built in GetBillerDetailsAsync and read again in ExecutePayNowCommandAsync to copy the
        /// biller, product and amount into the payment request.
        /// </summary>
        private BillPaymentSummaryRequest _billPaymentSummaryRequest;
        /// <summary>
        /// Latest summary from the service; its TotalAmountInAED is the amount the balance check
        /// compares against.
        /// </summary>
        private BillPaymentSummaryResponse _billPaymentSummaryResponse;

        private BillPaymentProduct _selectedProduct;
        private UserProfile _userProfile;
        private CardBalanceDetails _cardBalanceDetails;

        /// <summary>
        /// Reset to true on every load and cleared only for one specific provider code when the
        /// selected product is enabled, so Pay Now skips the verification step just in that case.
        /// </summary>
        private bool _isKycCheckRequired;

        /// <summary>
        /// Keys are display labels and values are formatted text, so a later entry with the same
        /// label replaces an earlier one.
        /// </summary>
        private Dictionary<string, string> _summaryDetails;
        private Biller _biller;
        private bool _isPaymentInProgress;

        public override string NavigationKey { get; } = "BillSummary";

        public Dictionary<string, string> SummaryDetails
        {
            get => _summaryDetails;
            private set => Set(ref _summaryDetails, value);
        }

        public Biller Biller
        {
            get => _biller;
            private set => Set(ref _biller, value);
        }

        /// <summary>
        /// Set for the whole Pay Now run, including the checks, and cleared in its finally block
        /// whatever the outcome.
        /// </summary>
        public bool IsPaymentInProgress 
        { 
            get => _isPaymentInProgress;
            private set => Set(ref _isPaymentInProgress, value);
        }

        public IAsyncCommand PayNowAsyncCommand { get; }
        public IAsyncCommand PayLaterAsyncCommand { get; }

        public BillPaymentsSummaryViewModel(ITaskManagerFactory taskManagerFactory, 
                                            INavigationService navigationService,
                                            IUsersService usersService, 
                                            IDialogService dialogService,              
                                            IBillPaymentsService billPaymentsService)
                                            : base(taskManagerFactory, navigationService)
        {
            _billPaymentService = billPaymentsService;
            _dialogService = dialogService;
            _usersService = usersService;

            // Both commands wrap private methods; Pay Now goes through the task manager overload
            // that supplies a cancellation token.
            PayNowAsyncCommand = Command.Async(ExecutePayNowCommandAsync);
            PayLaterAsyncCommand = Command.Async(ExecutePayLaterCommandAsync);
        }

        /// <summary>
        /// Builds the title from the biller in navigation parameters: a null BillerType gives the
        /// localized local-bill text; otherwise, for example, BillerType "Water" gives "Water
        /// Bill".
        /// </summary>
        protected override string GetTitle()
        {
            Biller biller = NavigationService.GetParameter<Biller>("BillPaymentSelectedBiller");

            if (biller.BillerType == null)
            {
                return LocalizationHelpers.GetString("BillPayments_LocalBill");
            }

            return biller.BillerType + " Bill";
        }

        private async Task ExecutePayNowCommandAsync()
        {
            // Hands the token-taking overload to the task manager, which supplies the
            // CancellationToken it needs.
            await TaskManager.ExecuteWithCancellationToken(ExecutePayNowCommandAsync);
        }

        private async Task ExecutePayLaterCommandAsync()
        {
            EventTracker?.Log("bills_pay_later");

            // Selects the AllBills top tab in the shared parameters before going back to the main
            // bill-payments screen.
            NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.AllBills;
            await NavigateToAsync("BillPaymentsMain", NavigationLink.Simple);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            // The base start runs first, then the summary is loaded with the same token.
            await base.StartAsync(cancellationToken);
            await GetBillerDetailsAsync(cancellationToken);
        }

        /// <summary>
        /// Loads the summary for the selected biller and turns the response into display rows; it
        /// never throws. Failures become dialogs, a navigation or the generic handler, and every
        /// run ends with an analytics event and one change notification.
        /// </summary>
        private async Task GetBillerDetailsAsync(CancellationToken cancellationToken)
        {
            string errorMessage = string.Empty;
            try
            {
                // Matched by DecrementBusyCounter in the finally block, so the busy indicator
                // clears even when the service call fails.
                IncrementBusyCounter();

                _isKycCheckRequired = true;

                Biller = NavigationService.GetParameter<Biller>("BillPaymentSelectedBiller");
                _selectedProduct = NavigationService.GetParameter<BillPaymentProduct>("BillPaymentsPackages");

                // Both conditions must hold: the biller's provider code must match this exact code
                // and the selected product must be enabled. A missing biller or product keeps the
                // check required.
                if (Biller?.ProviderCode.EqualsCI("784000000000014") == true && _selectedProduct?.ProductEnabled == true)
                {
                    _isKycCheckRequired = false;
                }

                // Writes the backing field, so no notification fires for each row; the finally
                // block raises one change for SummaryDetails after all rows are in place or after
                // a failure.
                _summaryDetails = new Dictionary<string, string>();

                if (Biller is not null)
                {
                    _billPaymentSummaryRequest = new BillPaymentSummaryRequest { BillerId = Biller.BillerId };

                    // Billers with inquiry send either an explicit amount or a product id. Billers
                    // without inquiry send only the biller id and let the service find the amount.
                    if (!Biller.IsInquiryAvailable)
                    {
                        decimal amount = NavigationService.GetParameter<decimal>("BillAmountToPay");
                        // The amount parameter is removed once read, so a later visit to this
                        // screen does not pick up a stale amount.
                        NavigationService.DeleteParameter("BillAmountToPay");

                        // A positive amount, e.g. 150, is sent in the biller's provider currency.
                        // Zero or less falls back to the product id, and to 0 when no product was
                        // selected.
                        if (amount > 0)
                        {
                            _billPaymentSummaryRequest.ToBePaidAmount = new TransactionAmount
                            {
                                Amount = amount,
                                Currency = Biller?.ProviderCurrency
                            };
                        }
                        else
                        {
                            _billPaymentSummaryRequest.ProductId = _selectedProduct?.ProductId ?? 0;
                        }
                    }

                    _billPaymentSummaryResponse = await _billPaymentService.GetBillSummaryAsync(_billPaymentSummaryRequest, cancellationToken);

                    if (_billPaymentSummaryResponse is not null)
                    {
                        // Each amount row is added only when that amount exists and is above zero,
                        // so zero fees or charges are left off the summary.
                        if (_billPaymentSummaryResponse.BillAmountInForeignCurrency is not null && _billPaymentSummaryResponse.BillAmountInForeignCurrency.Amount > 0)
                        {
                            string formattedBill = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(_billPaymentSummaryResponse.BillAmountInForeignCurrency);
                            // The key is the localized label, or an empty string when the lookup
                            // returns null.
                            _summaryDetails[LocalizationHelpers.GetString("BillPayments_Details_Amount") ?? ""] = formattedBill;
                        }

                        if (_billPaymentSummaryResponse.ProviderCharge is not null && _billPaymentSummaryResponse.ProviderCharge.Amount > 0)
                        {
                            string formattedProviderCharge = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(_billPaymentSummaryResponse.ProviderCharge);
                            _summaryDetails[LocalizationHelpers.GetString("BillPayments_Details_ProviderCharge") ?? ""] = formattedProviderCharge;
                        }

                        if (_billPaymentSummaryResponse.BillAmountInAED is not null && _billPaymentSummaryResponse.BillAmountInAED.Amount > 0)
                        {
                            string payAmount = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(_billPaymentSummaryResponse.BillAmountInAED);
                            _summaryDetails[LocalizationHelpers.GetString("BillPayments_YouPay") ?? ""] = payAmount;
                        }

                        if (_billPaymentSummaryResponse.FeeAmountInAED is not null && _billPaymentSummaryResponse.FeeAmountInAED.Amount > 0)
                        {
                            string fees = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(_billPaymentSummaryResponse.FeeAmountInAED);
                            _summaryDetails[LocalizationHelpers.GetString("BillPayments_Details_Fee") ?? ""] = fees;
                        }

                        if (_billPaymentSummaryResponse.TotalAmountInAED is not null && _billPaymentSummaryResponse.TotalAmountInAED.Amount > 0)
                        {
                            string totalAmount = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(_billPaymentSummaryResponse.TotalAmountInAED);
                            _summaryDetails[LocalizationHelpers.GetString("BillPayments_Details_Total") ?? ""] = totalAmount;
                        }

                        if (!string.IsNullOrWhiteSpace(_billPaymentSummaryResponse.NickName))
                        {
                            // The nickname label gets ": " appended, unlike the fixed amount
                            // labels, which are used as returned.
                            _summaryDetails[$"{LocalizationHelpers.GetString("BillPayments_Nickname_Placeholder")}: "] = _billPaymentSummaryResponse.NickName;
                        }

                        if (_billPaymentSummaryResponse.Fields.Any())
                        {
                            foreach (var field in _billPaymentSummaryResponse.Fields)
                            {
                                // Extra fields from the response are shown only when both name and
                                // value are non-blank. The key is the name with a colon, e.g.
                                // "Account:".
                                if (!string.IsNullOrWhiteSpace(field?.Name))
                                {
                                    if (!string.IsNullOrWhiteSpace(field?.Value))
                                    {
                                        _summaryDetails[$"{field.Name}:"] = field.Value;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Keeping the message marks the analytics event as "fail"; each known code below
                // gets its own dialog.
                errorMessage = ex.Message;

                if (ex.Message.EqualsCI("MaximumAllowedAmountPerTransactionExceeded"))
                {
                    // This code offers a "try again" button, while the other known codes use "OK,
                    // got it".
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_MaximumAllowedAmountPerTransactionExceeded", true), LocalizationHelpers.GetString("CTA_TryAgain"), cancellationToken);
                }
                else if (ex.Message.EqualsCI("NoAmountDue"))
                {
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_NoAmountDue", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
                }
                else if (ex.Message.EqualsCI("PaymentInProgress"))
                {
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_PaymentInProgress", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
                }
                else if (ex.Message.EqualsCI("WaitFewMinsForNextTransaction"))
                {
                    // Only this code also navigates back to the main bill-payments screen after
                    // the dialog is closed.
                    await _dialogService.ShowAsync(Errors.BillPayments_WaitFewMinsForNextTransaction, Strings.CTA_OkGotIt, cancellationToken);
                    await NavigateToAsync("BillPaymentsMain", NavigationLink.Simple);
                }
                else
                {
                    // Any message not matched above goes to the shared error handler.
                    await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                }
            }
            finally
            {
                // Runs on success and failure alike; an empty message is logged as success.
                LogGetBillSummaryEvent(errorMessage);

                RaisePropertyChanged(nameof(SummaryDetails));
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Logs "bills_ref_no" with a Status of "success" or "fail" and the error text, using an
        /// empty string for null.
        /// </summary>
        private void LogGetBillSummaryEvent(string errorMessage)
        {
            string status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";

            Dictionary<string, string> eventData = new()
            {
                { "Status", status },
                { "Error Message", errorMessage ?? string.Empty }
            };

            EventTracker?.Log("bills_ref_no", eventData);
        }

        /// <summary>
        /// Pay Now flow: optional verification check, fresh balance and card-status check, then the
        /// payment post. Each failed check returns early after showing its own dialog and leaves
        /// the user on this screen.
        /// </summary>
        private async Task ExecutePayNowCommandAsync(CancellationToken cancellationToken)
        {
            string errorMessage = string.Empty;

            try
            {
                IsPaymentInProgress = true;

                if (_isKycCheckRequired)
                {
                    // The profile is loaded from cache only once per view model, then reused on
                    // later taps.
                    _userProfile ??= await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                    if (!await AssertUserHasRmtProfileAsync(cancellationToken))
                    {
                        // Logs a failure event with the verification error text before leaving the
                        // flow.
                        LogPostProcessPaymentEvent(LocalizationHelpers.GetError("BillPayments_KYC_CheckFailed", true));
                        return;
                    }
                }

                if (!await AssertUserHasEnoughBalanceAsync(cancellationToken))
                {
                    LogPostProcessPaymentEvent(LocalizationHelpers.GetError("BillPayments_InsufficientBalance", true));
                    return;
                }

                // Product id and amount are copied from the summary request, so they match exactly
                // what was quoted on screen.
                ProcessPaymentRequest request = new()
                {
                    BillerId = _billPaymentSummaryRequest.BillerId,
                    ProductId = _billPaymentSummaryRequest.ProductId,
                    Amount = _billPaymentSummaryRequest.ToBePaidAmount
                };

                BillProcessPaymentResponse response = await _billPaymentService.PostProcessPayment(request, cancellationToken);

                // A null response ends the flow with no navigation and no error shown.
                if(response is not null)
                {
                    // The response is passed as a navigation parameter, and the wizard flow is set
                    // to "BillPayments" before opening the congratulations screen.
                    NavigationService.AddParameter("BillProcessPaymentResponse", response);

                    NavigationServiceParameters.WizardFlow = "BillPayments";
                    await NavigateToAsync("Congratulations", NavigationLink.Simple);
                }
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                // Uses this class's payment-specific mapping, not the one used for loading errors.
                await HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                LogPostProcessPaymentEvent(errorMessage);
                IsPaymentInProgress = false;
            }
        }

        /// <summary>
        /// Returns the card balance, or null when the service throws. Callers treat null as
        /// "balance unavailable", and the error is only reported to the event tracker.
        /// </summary>
        private async Task<CardBalanceDetails> GetCardBalanceDetailsAsync(CancellationToken cancellationToken)
        {
            CardBalanceDetails cardBalanceDetails = null;

            try
            {
                IncrementBusyCounter();

                cardBalanceDetails = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);
            }
            catch (Exception ex)
            {
                cardBalanceDetails = null; 
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }

            return cardBalanceDetails;
        }

        /// <summary>
        /// Returns true only for a verified profile. For "Validating" or "Missing" ID status, it
        /// shows a dialog and returns false; any other status also returns false without a dialog.
        /// Exceptions go to the shared handler and also yield false.
        /// </summary>
        private async Task<bool> AssertUserHasRmtProfileAsync(CancellationToken cancellationToken)
        {
            try
            {
                _userProfile ??= await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                string emiratesIdStatus = _userProfile.EmiratesIdStatus;

                if (_userProfile.IsVerified)
                {
                    return true;
                }
                else if (emiratesIdStatus.EqualsCI("Validating"))
                {
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPaymentsEmiratesId_Validating", true),
                        LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
                }
                else if (emiratesIdStatus.EqualsCI("Missing"))
                {
                    // Only an Ok answer in the dialog starts the ID update flow; any other answer
                    // just returns false.
                    if (await _dialogService.ShowRmtDialogAsync("Missing", "BillPayments") == DialogResponse.Ok)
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
        /// Sets up the shared KYC wizard parameters for an Emirates ID update, with passport not
        /// allowed and the finish destination set to the main bill-payments screen. It then opens
        /// the front-photo step. A "Missing" status selects New mode; any other status selects
        /// Renewal.
        /// </summary>
        private async Task StartUpdateIdentificationFlow(string emiratesIdStatus)
        {
            NavigationServiceParameters.WizardFlow = "UpdateEmiratesId";
            NavigationServiceParameters.KYC.FinishDestinationKey = "BillPaymentsMain";

            if (emiratesIdStatus.EqualsCI("Missing"))
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.New;
            }
            else
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
            }

            NavigationServiceParameters.KYC.IdentificationDocumentType = Models.KYC.IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.KYC.AllowPassport = false;

            await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
        }

        private async Task<bool> AssertUserHasEnoughBalanceAsync(CancellationToken cancellationToken)
        {
            // The balance and card status are fetched again on every tap, so changes made since
            // the last tap are seen.
            _cardBalanceDetails = await GetCardBalanceDetailsAsync(cancellationToken);

            if (_cardBalanceDetails is null)
            {
                // A failed balance fetch is reported as "CardBalanceUnavailable" and blocks the
                // payment.
                await ErrorHandler.HandleErrorAsync("CardBalanceUnavailable", cancellationToken);
                return false;
            }

            string cardStatus = _cardBalanceDetails.CardStatus;

            // Both blocked states show an unblock prompt. Choosing unblock opens the block-card
            // screen, but the payment is still refused either way.
            if (cardStatus.EqualsCI("Blocked") || cardStatus.EqualsCI("HardBlocked"))
            {
                var response = await _dialogService.ShowAsync(null,
                                                              LocalizationHelpers.GetError("UnblockYourCard", true),
                                                              LocalizationHelpers.GetString("CTA_Cancel"),
                                                              LocalizationHelpers.GetString("CTA_UnblockCard"), false, cancellationToken);

                if (response == DialogResponse.Ok)
                {
                    await NavigateToAsync("BlockCard", NavigationLink.Simple);
                }

                return false;
            }

            // For example, balance 100 against a total of 120 fails. When the response has no
            // TotalAmountInAED, the threshold is -1, so any balance of -1 or more passes.
            if (_cardBalanceDetails.BalanceAmount < (_billPaymentSummaryResponse.TotalAmountInAED?.Amount ?? -1))
            {
                await ErrorHandler.HandleErrorAsync("InsufficientBalance", cancellationToken);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Logs "bills_pay_bill" with a success or fail status and the error text; an empty or
        /// blank message counts as success.
        /// </summary>
        private void LogPostProcessPaymentEvent(string errorMessage)
        {
            string status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";

            Dictionary<string, string> eventData = new()
            {
                { "Status", status },
                { "Error Message", errorMessage ?? string.Empty }
            };

            EventTracker?.Log("bills_pay_bill", eventData);
        }

        /// <summary>
        /// Maps known error-message codes from a failed payment to localized dialogs with an "OK,
        /// got it" button. Unknown messages go to the shared error handler, so a new server code
        /// needs a new branch here to get its own dialog.
        /// </summary>
        private async Task HandleErrorAsync(Exception ex, CancellationToken cancellationToken)
        {
            if (ex.Message.EqualsCI("MaximumAllowedAmountPerTransactionExceeded"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_MaximumAllowedAmountPerTransactionExceeded", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
            }
            else if (ex.Message.EqualsCI("UnblockYourCard"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("UnblockYourCard", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
            }
            else if (ex.Message.EqualsCI("ActivateYourCard"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("ActivateYourCard", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
            }
            else if (ex.Message.EqualsCI("InsufficientBalance"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_InsufficientBalance", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
            }
            else if (ex.Message.EqualsCI("InvalidFieldValue"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_InvalidFieldValue", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
            }
            else if (ex.Message.EqualsCI("PaymentFailed"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_PaymentFailed", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
            }
            else if (ex.Message.EqualsCI("InvalidAmount"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_InvalidInputAmount", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
            }
            else
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }
    }
}
