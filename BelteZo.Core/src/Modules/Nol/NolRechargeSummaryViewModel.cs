/*
 * Builds and drives the confirmation screen for topping up a Nol card through the bill-payment
 * service, then submits the payment. On start, the view model reads the chosen card and product
 * from navigation parameters, asks the service for a bill summary, and turns its amounts and extra
 * fields into a label-to-text dictionary for the view. Pay Now runs an optional KYC check and a
 * card balance check before posting the recharge, then routes to a status page or a tips page by
 * the result. The summary request and response, the cached user profile and the cached card
 * balance are shared fields, so the summary must load before Pay Now can build its request or
 * compare balances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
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
using BelteZo.Models.KYC;

namespace BelteZo.Core.Modules.NOL
{
    public class NolRechargeSummaryViewModel : ViewModelBase
    {
        private readonly IBillPaymentsService _billPaymentService;
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Decides whether Pay Now runs the RMT profile check. It is reset to true on every summary
        /// load and cleared only for one provider code when the selected product is enabled.
        /// </summary>
        private bool _isKycCheckRequired;
        /// <summary>
        /// Built during the summary load; Pay Now reuses its BillerId and ProductId for the payment
        /// request, so it stays null if that load returned before building it.
        /// </summary>
        private BillPaymentSummaryRequest _billPaymentSummaryRequest;
        /// <summary>
        /// Summary from the service; its TotalAmountInAED is the figure the balance check compares
        /// against.
        /// </summary>
        private BillPaymentSummaryResponse _billPaymentSummaryResponse;
        private BillPaymentProduct _selectedProduct;
        /// <summary>
        /// Filled from the users service cache the first time a KYC check needs it, then reused for
        /// later Pay Now taps on this instance.
        /// </summary>
        private UserProfile _userProfile;
        /// <summary>
        /// Fetched on the first balance check and kept, so later Pay Now attempts on the same
        /// screen compare against that first balance rather than a fresh one.
        /// </summary>
        private CardBalanceDetails _cardBalanceDetails;
        private Dictionary<string, string> _summaryDetails;
        private Biller _nolCardBeneficiary;
        private bool _isPaymentInProgress;

        /// <summary>
        /// Rows are written to the backing field directly during the load, so this setter's
        /// notification does not fire; the load's finally block raises it explicitly instead.
        /// </summary>
        public Dictionary<string, string> SummaryDetails
        {
            get => _summaryDetails;
            private set => Set(ref _summaryDetails, value);
        }

        public Biller NolCardBeneficiary
        {
            get => _nolCardBeneficiary;
            private set => Set(ref _nolCardBeneficiary, value);
        }

        /// <summary>
        /// True while a Pay Now attempt runs, and set back to false in that method's finally block
        /// whatever the outcome.
        /// </summary>
        public bool IsPaymentInProgress
        {
            get => _isPaymentInProgress;
            private set => Set(ref _isPaymentInProgress, value);
        }

        public IAsyncCommand PayNowAsyncCommand { get; }
        public IAsyncCommand PayLaterAsyncCommand { get; }
        public override string NavigationKey => "NolRechargeSummary";

        public NolRechargeSummaryViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService,
            IDialogService dialogService,
            IBillPaymentsService billPaymentsService)
            : base(taskManagerFactory, navigationService)
        {
            _billPaymentService = billPaymentsService;
            _dialogService = dialogService;
            _usersService = usersService;

            // Both commands wrap private handlers; the Pay Now handler hands its work to the task
            // manager so the payment steps receive a cancellation token.
            PayNowAsyncCommand = Command.Async(ExecutePayNowCommandAsync);
            PayLaterAsyncCommand = Command.Async(ExecutePayLaterCommandAsync);
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("Nol_Title");

        protected override async Task StartAsync(System.Threading.CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            EventTracker?.Log("nol_summary_screen_open");

            // Runs the summary load once per screen start; Pay Now depends on the fields it fills.
            await GetNolCardDetailsAsync(cancellationToken);
        }

        /// <summary>
        /// Logs the tap with a dictionary keyed by the name of Globals.MarketingPlatformName, then
        /// lets the task manager run the payment steps.
        /// </summary>
        private async Task ExecutePayNowCommandAsync()
        {
            var payments = new Dictionary<string, string>
            {
                { nameof(Globals.MarketingPlatformName), Globals.MarketingPlatformName }
            };

            EventTracker?.Log("nol_pay_bill", payments);

            await TaskManager.ExecuteWithCancellationToken(ExecutePayNowCommandAsync);
        }

        /// <summary>
        /// Sends the user back to the main recharge screen with the Nol tab preselected, without
        /// any payment call.
        /// </summary>
        private async Task ExecutePayLaterCommandAsync()
        {
            EventTracker?.Log("nol_pay_later");


            NavigationServiceParameters.Nol.SelectedTopTab = NolRechargeMainTabs.Nol;
            await NavigateToAsync("NolRechargeMain");
        }

        /// <summary>
        /// Reads the navigation parameters, requests the bill summary and builds SummaryDetails.
        /// Known error codes in an exception message get their own dialogs, and everything else
        /// goes to the shared error handler.
        /// </summary>
        private async Task GetNolCardDetailsAsync(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                // Reset before anything else so every load starts from requiring KYC, even if the
                // method returns early below.
                _isKycCheckRequired = true;

                NolCardBeneficiary = NavigationService.GetParameter<Biller>("NolPaymentSelectedCard");

                // Without a selected card nothing is loaded; the finally block still raises
                // SummaryDetails and drops the busy counter.
                if (NolCardBeneficiary is null)
                    return;

                // Read here and kept in a field because the same parameter is deleted further down
                // for billers without inquiry.
                _selectedProduct = NavigationService.GetParameter<BillPaymentProduct>("NolRechargeAmountSelection");

                // Only this exact provider code, with a product whose ProductEnabled is true,
                // skips the KYC check; a null product keeps the check required.
                if (NolCardBeneficiary.ProviderCode.EqualsCI("784000000000014") && _selectedProduct?.ProductEnabled == true)
                {
                     _isKycCheckRequired = false;
                }

                // A new dictionary on each load, so rows from an earlier load do not carry over.
                _summaryDetails = new Dictionary<string, string>();
                _billPaymentSummaryRequest = new BillPaymentSummaryRequest { BillerId = NolCardBeneficiary.BillerId };
                // For billers without inquiry the amount comes from the user's product choice;
                // billers with inquiry send only the BillerId and leave the amount to the service.
                if (!NolCardBeneficiary.IsInquiryAvailable)
                {
                    var productSelection = NavigationService.GetParameter<BillPaymentProduct>("NolRechargeAmountSelection");
                    // A missing product or amount gives 0, which leaves ToBePaidAmount unset.
                    var amountValue = productSelection?.ProductAmount?.Amount ?? 0;
                    // Removed so that a later visit does not reuse this selection.
                    NavigationService.DeleteParameter("NolRechargeAmountSelection");

                    _billPaymentSummaryRequest.ProductId = productSelection?.ProductId ?? 0;
                    // Example: a product amount of 50 sends ToBePaidAmount 50 in the provider
                    // currency along with that product's id; an amount of 0 sends only a product
                    // id.
                    if (amountValue > 0)
                    {
                        _billPaymentSummaryRequest.ToBePaidAmount = new TransactionAmount
                        {
                            Amount = amountValue,
                            Currency = NolCardBeneficiary?.ProviderCurrency // fill the amount with selected currency
                        };
                    }
                    else
                    {
                        // _selectedProduct was read before the parameter was deleted, so this
                        // falls back to the product id captured near the top of the method.
                        _billPaymentSummaryRequest.ProductId = _selectedProduct?.ProductId ?? 0;
                    }
                }

                    // Exceptions thrown here, including failure codes carried in the message, land
                    // in the catch block below.
                    _billPaymentSummaryResponse = await _billPaymentService.GetBillSummaryAsync(_billPaymentSummaryRequest, cancellationToken);

                // A null summary leaves the dictionary empty, so the view shows no rows.
                if (_billPaymentSummaryResponse is null)
                {
                    return;
                }

                // Bill AMount
                if (_billPaymentSummaryResponse.BillAmountInForeignCurrency is TransactionAmount billAmount)
                {
                    var amount = billAmount.Amount;
                    // Zero or negative amounts are left out, so a row appears only when there is
                    // something to charge.
                    if (billAmount.Amount > 0)
                    {
                        var billAmountStr = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(billAmount, 2);
                        // The key is the localized label, or an empty string when the label is
                        // missing; the value is formatted to two decimals with its currency.
                        _summaryDetails[LocalizationHelpers.GetString("BillPayments_Details_Amount") ?? ""] = billAmountStr;
                    }
                }

                // Provider Charge
                if (_billPaymentSummaryResponse.ProviderCharge is TransactionAmount providerCharge)
                {
                    var amount = providerCharge.Amount;
                    if (providerCharge.Amount > 0)
                    {
                        var amountStr = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(providerCharge, 2);
                        _summaryDetails[LocalizationHelpers.GetString("BillPayments_Details_ProviderCharge") ?? ""] = amountStr;
                    }
                }

                // Fee
                if (_billPaymentSummaryResponse.FeeAmountInAED is TransactionAmount fee)
                {
                    var amount = fee.Amount;
                    // Example: a fee of 0 adds no row, while 1.50 adds a fee row formatted to two
                    // decimals with its currency.
                    if (amount > 0)
                    {
                        var feeStr = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(fee, 2);
                        _summaryDetails[LocalizationHelpers.GetString("BillPayments_Details_Fee") ?? ""] = feeStr;
                    }
                }

                // Total Amount
                if (_billPaymentSummaryResponse.TotalAmountInAED is TransactionAmount totalAmount)
                {
                    var amount = totalAmount.Amount;
                    // The total row uses the AED amount, the same field the balance check compares
                    // against.
                    if (amount > 0)
                    {
                        var totalStr = CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(totalAmount, 2);
                        _summaryDetails[LocalizationHelpers.GetString("BillPayments_Details_Total") ?? ""] = totalStr;
                    }
                }

                // Extra fields from the service are added after the fixed amount rows.
                if (EnumerableHelpers.Any(_billPaymentSummaryResponse.Fields))
                {
                    foreach (var field in _billPaymentSummaryResponse.Fields)
                    {
                        // Entries with a null, empty or whitespace name or value are skipped.
                        if (string.IsNullOrWhiteSpace(field?.Name))
                            continue;
                        if (string.IsNullOrWhiteSpace(field?.Value))
                            continue;
                        // The key gets a trailing colon; a later field with the same name
                        // overwrites the earlier one.
                        _summaryDetails[$"{field.Name}:"] = field.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message;
                // The service's error code arrives as the exception message and is compared with
                // EqualsCI against known codes.
                if (ex.Message.EqualsCI("MaximumAllowedAmountPerTransactionExceeded"))
                {
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_MaximumAllowedAmountPerTransactionExceeded"), LocalizationHelpers.GetString("CTA_TryAgain"), cancellationToken);
                }
                else if (ex.Message.EqualsCI("NoAmountDue"))
                {
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_NoAmountDue"), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
                }
                else if (ex.Message.EqualsCI("PaymentInProgress"))
                {
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_PaymentInProgress"), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
                }
                else if (ex.Message.EqualsCI("WaitFewMinsForNextTransaction"))
                {
                    // Only this code leaves the screen, sending the user to the bill payments main
                    // page after the dialog.
                    await _dialogService.ShowAsync(Errors.BillPayments_WaitFewMinsForNextTransaction, Strings.CTA_OkGotIt, cancellationToken);
                    await NavigateToAsync("BillPaymentsMain");
                }
                else
                    await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Needed because rows were written to the backing field; this runs on every exit,
                // including the early returns.
                RaisePropertyChanged(nameof(SummaryDetails));
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Runs the checks in order: the KYC profile when required, then card status and balance,
        /// then the payment post. Each failed check returns before anything is posted.
        /// </summary>
        private async Task ExecutePayNowCommandAsync(System.Threading.CancellationToken cancellationToken)
        {
            // Stays empty unless an exception is caught, and the finally block logs the debit
            // status from it.
            var errorMessage = string.Empty;
            try
            {
                IncrementBusyCounter();
                IsPaymentInProgress = true;

                // Skipped when the summary load found the exempt provider code with an enabled
                // product.
                if (_isKycCheckRequired)
                {
                    // Check if we have the user profile cached from the dashboard
                    if (_userProfile is null)
                    {
                        _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    }
                    
                    // Check if we have an RMT profile for this user
                    if (!await AssertUserHasRmtProfileAsync(cancellationToken))
                    {
                        // Logs a failed debit status before returning; the finally block also runs
                        // after this return.
                        LogPostProcessPaymentEvent(LocalizationHelpers.GetError("BillPayments_KYC_CheckFailed"));
                        return;
                    }
                }

                // Check if user has available balance
                if (!await AssertUserHasEnoughBalanceAsync(cancellationToken))
                {
                    LogPostProcessPaymentEvent(LocalizationHelpers.GetError("BillPayments_InsufficientBalance"));
                    return;
                }

                // Post nol recharge request
                var requestData = new ProcessPaymentRequest
                {
                    BillerId = _billPaymentSummaryRequest.BillerId,
                    ProductId = _billPaymentSummaryRequest.ProductId
                };

                // The request carries only BillerId and ProductId from the summary request; the
                // ToBePaidAmount built during the load is not sent.
                var paymentResponse = await _billPaymentService.PostNolRechargePaymentAsync(requestData, cancellationToken);

                if (paymentResponse?.TransactionResult != null)
                {
                    // A Failure status, matched with EqualsCI, goes to the status page, and any
                    // other status goes to the video tips page. Both pages receive the response
                    // under the BillProcessPaymentResponse parameter name.
                    if (paymentResponse.TransactionResult.Status.EqualsCI("Failure"))
                    {
                        NavigationService.AddParameter(nameof(BillProcessPaymentResponse), paymentResponse);
                        await NavigateToAsync("NolRechargeStatus");
                    }
                    else
                    {
                        NavigationService.AddParameter(nameof(BillProcessPaymentResponse), paymentResponse);
                        await NavigateToAsync("NolVideoTips");
                    }
                }
                else
                {
                    // A missing response or transaction result shows a generic error and leaves
                    // for the dashboard.
                    await _dialogService.ShowErrorAsync(LocalizationHelpers.GetString("Generic"), cancellationToken);
                    await NavigateToAsync("Dashboard");
                }
            }
            catch (Exception ex)
            {
                // Kept so that the finally block logs the debit as failed.
                errorMessage = ex.Message;
                await HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Runs on every exit, so the busy counter and IsPaymentInProgress are restored
                // whether the attempt succeeded, returned early or threw.
                LogPostProcessPaymentEvent(errorMessage);
                DecrementBusyCounter();
                IsPaymentInProgress = false;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the users service fails, reporting the exception
        /// to the event tracker; the caller treats null as an unavailable balance.
        /// </summary>
        private async Task<CardBalanceDetails> GetCardBalanceDetailsAsync(System.Threading.CancellationToken cancellationToken)
        {
            CardBalanceDetails cardBalanceDetails = default;
            try
            {
                IncrementBusyCounter();
                cardBalanceDetails = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);
            }
            catch (Exception ex)
            {
                cardBalanceDetails = default;
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }

            return cardBalanceDetails;
        }

        /// <summary>
        /// Returns true for a verified profile. Otherwise it shows a dialog for a Validating or
        /// Missing Emirates ID status and returns false. Any other unverified status returns false
        /// without a dialog, and any exception goes to the error handler and also yields false.
        /// </summary>
        private async Task<bool> AssertUserHasRmtProfileAsync(System.Threading.CancellationToken cancellationToken)
        {
            try
            {
                if (_userProfile is null)
                {
                    _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                }

                // Read before the verified check, so a null profile throws here and falls into the
                // catch.
                var emiratesIdStatus = _userProfile.EmiratesIdStatus;

                // Check if user is verified
                if (_userProfile.IsVerified)
                {
                    return true;
                }

                if (emiratesIdStatus.EqualsCI("Validating"))
                {
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPaymentsEmiratesId_Validating"),
                        LocalizationHelpers.GetString("CTA_OkGotIt"),
                        cancellationToken);
                }
                else if (emiratesIdStatus.EqualsCI("Missing"))
                {
                    // Only an Ok answer starts the identification flow; otherwise the user stays
                    // on this screen.
                    var result = await _dialogService.ShowRmtDialogAsync("Missing", "BillPayments");

                    if (result == DialogResponse.Ok)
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
        /// Sets the KYC wizard parameters, including a return to the main recharge screen once the
        /// flow finishes, then opens the front ID photo step.
        /// </summary>
        private async Task StartUpdateIdentificationFlow(string emiratesIdStatus)
        {
            NavigationServiceParameters.WizardFlow = "UpdateEmiratesId";
            // Set destination page after KYC is completed
            NavigationServiceParameters.KYC.FinishDestinationKey = "NolRechargeMain";

            // In this class the method is called only with "Missing", so the mode set here is
            // always New.
            if (emiratesIdStatus.EqualsCI("Missing"))
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.New;
            }
            else
            {
                NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
            }
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
            // Restricts the flow to the Emirates ID by turning off the passport as an alternative.
            NavigationServiceParameters.KYC.AllowPassport = false;

            await NavigateToAsync("IdPhotoFront");
        }

        /// <summary>
        /// Loads the card balance if it is not cached, then rejects an unavailable balance, a
        /// blocked card or a balance below the summary total. Each rejection reports its own error
        /// or dialog before returning false.
        /// </summary>
        private async Task<bool> AssertUserHasEnoughBalanceAsync(System.Threading.CancellationToken cancellationToken)
        {
            if (_cardBalanceDetails is null)
            {
                _cardBalanceDetails = await GetCardBalanceDetailsAsync(cancellationToken);
            }

            // Validate we could get latest card balance
            if (_cardBalanceDetails is null)
            {
                // Passes a code string rather than an exception to the shared error handler.
                await ErrorHandler.HandleErrorAsync("CardBalanceUnavailable", cancellationToken);
                return false;
            }

            // Validate user's card is not blocked
            var cardStatus = _cardBalanceDetails.CardStatus;
            // Both the Blocked and HardBlocked card statuses, matched with EqualsCI, stop the
            // payment.
            if (cardStatus.EqualsCI("Blocked") || cardStatus.EqualsCI("HardBlocked"))
            {
                var dialogResponse = await _dialogService.ShowAsync(null, LocalizationHelpers.GetError("UnblockYourCard"), LocalizationHelpers.GetString("CTA_Cancel"), LocalizationHelpers.GetString("CTA_UnblockCard"), false, cancellationToken);

                // An Ok answer opens the block card page; either answer returns false.
                if (dialogResponse == DialogResponse.Ok)
                {
                    await NavigateToAsync("BlockCard");
                }

                return false;
            }

            // Check balance to be at least the amount required for purchase.
            if (_cardBalanceDetails.BalanceAmount < (_billPaymentSummaryResponse.TotalAmountInAED?.Amount ?? decimal.MaxValue))
            {
                // Example: a balance of 80 against a total of 100 fails here, while a balance of
                // 100 passes because only a strictly lower balance fails. A missing total is
                // compared as decimal.MaxValue, so any balance below that fails.
                await ErrorHandler.HandleErrorAsync("InsufficientBalance", cancellationToken);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Logs "nol_debit_status" with success for an empty or whitespace message and fail
        /// otherwise.
        /// </summary>
        private void LogPostProcessPaymentEvent(string errorMessage)
        {
            var transactionStatus = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";

            var payments = new Dictionary<string, string>
            {
                { "TransactionStatus", transactionStatus }
            };

            EventTracker?.Log("nol_debit_status", payments);
        }

        /// <summary>
        /// Maps payment error codes in the exception message to localized dialogs with a single OK
        /// button, and sends unknown codes to the shared error handler. Unlike the summary load's
        /// mapping, none of these cases navigate away.
        /// </summary>
        private async Task HandleErrorAsync(Exception ex, System.Threading.CancellationToken cancellationToken)
        {
            if (ex.Message.EqualsCI("MaximumAllowedAmountPerTransactionExceeded"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_MaximumAllowedAmountPerTransactionExceeded"),
                    LocalizationHelpers.GetString("CTA_OkGotIt"),
                    cancellationToken);
            }
            else if (ex.Message.EqualsCI("UnblockYourCard"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("UnblockYourCard"),
                    LocalizationHelpers.GetString("CTA_OkGotIt"),
                    cancellationToken);
            }
            else if (ex.Message.EqualsCI("ActivateYourCard"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("ActivateYourCard"),
                    LocalizationHelpers.GetString("CTA_OkGotIt"),
                    cancellationToken);
            }
            else if (ex.Message.EqualsCI("InsufficientBalance"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_InsufficientBalance"),
                    LocalizationHelpers.GetString("CTA_OkGotIt"),
                    cancellationToken);
            }
            else if (ex.Message.EqualsCI("InvalidFieldValue"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_InvalidFieldValue"),
                    LocalizationHelpers.GetString("CTA_OkGotIt"),
                    cancellationToken);
            }
            else if (ex.Message.EqualsCI("PaymentFailed"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_PaymentFailed"),
                    LocalizationHelpers.GetString("CTA_OkGotIt"),
                    cancellationToken);
            }
            else if (ex.Message.EqualsCI("InvalidAmount"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("BillPayments_InvalidInputAmount"),
                    LocalizationHelpers.GetString("CTA_OkGotIt"),
                    cancellationToken);
            }
            else
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
        }
    }
}
