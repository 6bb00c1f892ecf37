/*
 * Drives the confirmation screen that comes before a mobile recharge is posted. StartAsync reads
 * the recharge type, beneficiary and product from navigation state, fetches transaction details
 * from the recharge service and turns them into the key/value rows in RechargeDetails. Continue
 * checks the card and balance, posts the recharge and sends the user to the calling-card PIN
 * screen or the congratulations screen, with results passed through navigation parameters. Errors
 * that the service reports through exception messages are routed to card-unblock, Emirates ID
 * update or monthly-limit dialogs. Several methods share _rechargeType, _errorMessage and
 * _emiratesIdStatus, so the order of calls set out in StartAsync and the Continue flow matters.
 */
using System;
using System.Collections.Generic;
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
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Products;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Core.Modules.MobileRecharge
{
    public class MobileRechargeSummaryViewModel : ViewModelBase
    {
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IDialogService _dialogService;
        private readonly IUsersService _usersService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        /// <summary>
        /// Copied from NavigationServiceParameters.MobileRecharge.MethodType in StartAsync. The
        /// title, beneficiary use, detail rows, post target and analytics event name all branch on
        /// it.
        /// </summary>
        private string _rechargeType;
        /// <summary>
        /// Filled lazily from the cached user profile, by either the monthly-limit handler or
        /// LogContinueEventAsync, and then reused for the rest of the view model's life.
        /// </summary>
        private string _emiratesIdStatus;
        /// <summary>
        /// Shared within one Continue run: the card check or the catch block sets it, and the
        /// finally block reads it to mark the analytics event as failed. An empty value means
        /// success.
        /// </summary>
        private string _errorMessage;
        /// <summary>
        /// Read from the "SelectedProduct" navigation parameter only while still null, so a later
        /// start keeps the first product found.
        /// </summary>
        private MobileRechargeProduct _selectedProduct;
        /// <summary>
        /// Set from the service in StartAsync and left null if that call fails. Continue, the
        /// detail rows, the toggle and the analytics all read it, and the toggle changes its
        /// SelectedProduct.IsAutoRenewalActivated flag.
        /// </summary>
        public MobileRechargeTransactionDetails TransactionDetails;
        public MobileRechargeBeneficiary SelectedBeneficiary;
        private List<KeyValueDetailCellViewModel> _rechargeDetails;
        public string ReferralCode { get; private set; }
        /// <summary>
        /// Remote configuration flag, defaulting to false. It is combined with the product's
        /// eligibility to make the "IsEligibleForAutoRenewal" parameter passed to the
        /// congratulations screen.
        /// </summary>
        public bool IsAutoRenewalEnabledInFirebase { get; private set; }

        /// <summary>
        /// Mirrors TransactionDetails.SelectedProduct.IsAutoRenewalActivated. The setter raises no
        /// notification, so code that changes it calls RaisePropertyChanged itself.
        /// </summary>
        public bool IsAutoRenewalActivated { get; set; }
        public UserProfile UserProfile { get; set; }

        public IAsyncCommand<bool> UpdateAutoRechargeToggleAsyncCommand { get; }

        public override string NavigationKey => "MobileRechargeSummary";

        public List<KeyValueDetailCellViewModel> RechargeDetails
        {
            get => _rechargeDetails;
            private set => Set(ref _rechargeDetails, value);
        }

        public IAsyncCommand CancelRechargeAsyncCommand { get; }
        public IAsyncCommand<string> UpdateReferralCodeAsyncCommand { get; }

        public MobileRechargeSummaryViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMobileRechargeService mobileRechargeService,
            IDialogService dialogService,
            IUsersService usersService,
            IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _dialogService = dialogService;
            _usersService = usersService;
            _remoteConfigurationService = remoteConfigurationService;
            UpdateAutoRechargeToggleAsyncCommand = Command<bool>.Async(ExecuteUpdateAutoRechargeToggleCommandAsync);
            CancelRechargeAsyncCommand = Command.Async(ExecuteCancelRechargeCommandAsync);
            UpdateReferralCodeAsyncCommand = Command<string>.Async(ExecuteUpdateReferralCodeCommandAsync);
        }

        /// <summary>
        /// "LocalCallingCards" shares the local title, and an unknown or null type gives an empty
        /// title.
        /// </summary>
        protected override string GetTitle()
        {
            return _rechargeType switch
            {
                "Local" or "LocalCallingCards" => LocalizationHelpers.GetString("Local_Recharge"),
                "International" => LocalizationHelpers.GetString("International_Recharge"),
                "CallingCards" => LocalizationHelpers.GetString("Recharge_MethodType_CallingCards"),
                _ => string.Empty,
            };
        }

        /// <summary>
        /// The order matters: the recharge type and beneficiary are read first, the transaction
        /// details must be loaded before the rows built from them, and Continue is enabled only
        /// after both are done.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            UserProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            _rechargeType = NavigationServiceParameters.MobileRecharge.MethodType;

            // Calling cards have no beneficiary, so the parameter is only read for the other
            // types. Continue also sends a null id for calling cards.
            if (!_rechargeType.EqualsCI("CallingCards"))
            {
                SelectedBeneficiary = NavigationService.GetParameter<MobileRechargeBeneficiary>("SelectedBeneficiary");
            }

            var isAutoRenewalKey = FirebaseRemoteConfiguration.GetKey("enable_mr_auto_renewal", true);

            IsAutoRenewalEnabledInFirebase = await _remoteConfigurationService?.GetBooleanAsync(isAutoRenewalKey, false);

            // If this leaves TransactionDetails null, GetRechargeDetailsAsync produces an empty
            // list, and Continue later stops with the NullTotalSendAmount error.
            await GetMobileRechargeTransactionDetailsAsync(cancellationToken);
            await GetRechargeDetailsAsync(cancellationToken);

            CanContinue = true;
        }

        /// <summary>
        /// Posts the recharge and chooses the next screen. The busy counter and the analytics event
        /// are handled in finally, so they run on every return path, including the early ones and
        /// exceptions.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Clears the results of an earlier attempt so the next screen cannot read a stale PIN
            // or success flag.
            NavigationService.DeleteParameter("InternationalCallingCardPin");
            NavigationService.DeleteParameter("Success");
            _errorMessage = string.Empty;

            try
            {
                IncrementBusyCounter();

                if (TransactionDetails?.SendAmount == null)
                {
                    _errorMessage = "[BE][MR]NullTotalSendAmount";

                    await ErrorHandler.HandleErrorAsync(_errorMessage, cancellationToken, null, true);

                    return;
                }

                // On failure the helper has already shown the error and set _errorMessage, so the
                // finally block logs this attempt as failed.
                if (!await AssertUserCardStatusAndBalanceAsync(cancellationToken))
                {
                    return;
                }

                var beneficiaryId = SelectedBeneficiary?.BeneficiaryId;

                if (_rechargeType.EqualsCI("CallingCards"))
                {
                    beneficiaryId = null;
                }

                var mobileRechargeRequest = new PostMobileRechargeRequest()
                {
                    BeneficiaryId = beneficiaryId,
                    ProductCode = TransactionDetails?.SelectedProduct?.ProductCode,
                    ReferralCode = ReferralCode,
                    IsAutoRenewalEnabled = IsAutoRenewalActivated,
                };

                var isAutoRenewalDetails = new Dictionary<string, string>
                {
                    ["RatesExperimentSelectedBundle"] = TransactionDetails?.SelectedProduct?.ProductCode
                };
                EventTracker?.Log("rates_experiment_recharge_bundle_details", isAutoRenewalDetails);

                var mobileRecharge = await _mobileRechargeService.PostMobileRechargeAsync(mobileRechargeRequest, cancellationToken);

                // Only a status equal to "Successful", ignoring case, counts; a null response
                // counts as failure. Failed posts that return normally still reach the
                // congratulations screen with Success set to false.
                var isSuccessful = mobileRecharge?.Status.EqualsCI("Successful") == true;
                NavigationService.AddParameter("Success", isSuccessful);

                if (isSuccessful)
                {
                    var autoRenewalDetails = new Dictionary<string, string>
                    {
                        { "Status", IsAutoRenewalActivated.ToString() },
                        { "Date", DateTime.Now.ToShortDateString() },
                        { "MRPackageDetails", TransactionDetails?.SelectedProduct?.DescriptiveDisplayName },
                    };
                    EventTracker?.Log("v2_recharge_auto_renewal_details", autoRenewalDetails);
                }

                // A successful calling-card purchase ends on the PIN screen at the navigation
                // root, and the congratulations parameters below are skipped.
                if ((_rechargeType.EqualsCI("CallingCards") || _rechargeType.EqualsCI("LocalCallingCards"))
                    && isSuccessful)
                {
                    NavigationService.AddParameter("InternationalCallingCardPin", mobileRecharge.PinNumber);
                    await NavigateToAsync("InternationalCallingCardActivationInfo", NavigationLink.Root);
                    return;
                }

                if (TransactionDetails?.AutoRenewalDetails != null)
                {
                    // Copies the order total into the auto-renewal details before they are passed
                    // on as "MRAutoRenewalDetails".
                    TransactionDetails.AutoRenewalDetails.TotalAmount = TransactionDetails.TotalAmount;
                }

                NavigationService.AddParameter("MRAutoRenewalDetails", TransactionDetails);
                // Reflects the choice made with the toggle, which updates
                // SelectedProduct.IsAutoRenewalActivated.
                NavigationService.AddParameter("IsAutoRenewalEnabled", TransactionDetails?.SelectedProduct?.IsAutoRenewalActivated == true);
                var isEligibleForAutoRenewal = TransactionDetails?.AutoRenewalDetails?.IsEligibleForAutoRenewal == true;
                var isEnabled = IsAutoRenewalEnabledInFirebase;
                // Eligibility is only reported when both the product allows auto-renewal and the
                // remote flag is on; for example, an eligible product with the flag off passes
                // false.
                NavigationService.AddParameter("IsEligibleForAutoRenewal", isEligibleForAutoRenewal && isEnabled);
                await NavigateToAsync("MobileRechargeCongratulations", NavigationLink.Simple);
            }
            catch (Exception ex)
            {
                // The message is kept for the analytics event and also selects the dialog in
                // HandleExceptionAsync.
                _errorMessage = ex.Message;

                await HandleExceptionAsync(ex, cancellationToken);
            }
            finally
            {
                await LogContinueEventAsync(_errorMessage, cancellationToken);
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Only stores the code. It is sent as part of the next recharge request in Continue.
        /// </summary>
        private Task ExecuteUpdateReferralCodeCommandAsync(string referralCode)
        {
            ReferralCode = referralCode;
            return Task.CompletedTask;
        }

        private async Task ExecuteCancelRechargeCommandAsync()
        {
            // In this class, DialogResponse.Ok answers the second label passed (here "Yes"). The
            // toggle and Emirates ID dialogs follow the same pairing.
            var confirmation = await TaskManager.ExecuteWithCancellationToken(async ct => await _dialogService.ShowAsync(
                LocalizationHelpers.GetString("CTA_CancelRecharge_Message"),
                LocalizationHelpers.GetString("CTA_No"),
                LocalizationHelpers.GetString("CTA_Yes"),
                false,
                ct));

            // Any answer other than Ok, including dismissal, keeps the user on this screen with
            // nothing changed.
            if (confirmation is not DialogResponse.Ok)
            {
                return;
            }

            EventTracker?.Log("v2_recharge_cancel");
            // Clears the recharge navigation state before returning to the start of the flow so
            // the next recharge does not reuse this selection.
            NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);
            await NavigateToAsync("MobileRechargeMain", NavigationLink.Simple);
        }

        /// <summary>
        /// Rebuilds the detail rows in display order: the receive amount (international credit
        /// only), the recharge amount, the fee and an optional discount row, then the highlighted
        /// total. Amounts that are missing show as 0.
        /// </summary>
        private async Task GetRechargeDetailsAsync(CancellationToken cancellationToken)
        {
            // Writes the field directly instead of going through the property setter, so the
            // notification is raised once at the end, after the list has been filled.
            _rechargeDetails = new List<KeyValueDetailCellViewModel>();
            if (TransactionDetails != null)
            {
                var localCurrency = "AED";

                var rechargeSendAmount = TransactionDetails.SendAmount?.Amount ?? 0;
                var customerFeeAmount = TransactionDetails.FeeAmount?.Amount ?? 0;
                var totalAmount = TransactionDetails.TotalAmount?.Amount ?? 0;
                var discountedAmount = TransactionDetails.DiscountedAmount?.DiscountedAmount?.Amount;
                var discountedFeeAmount = TransactionDetails.DiscountedAmount?.DiscountedFeeAmount?.Amount;

                // Only international credit products show what the receiver gets, in the receiving
                // currency; for example, a receive amount of 500 with currency "INR" shows "INR
                // 500".
                if (_rechargeType.EqualsCI("International") && TransactionDetails.SelectedProduct.ProductType.EqualsCI("Credit"))
                {
                    var localCurrencyAmount = TransactionDetails.ReceiveAmount?.Amount ?? 0;
                    var localCurrencyValue = TransactionDetails.ReceiveAmount?.Currency ?? string.Empty;

                    var localCurrencyAmountCellViewModel = new KeyValueDetailCellViewModel();
                    await localCurrencyAmountCellViewModel.SetDataAsync(new KeyValueDetail(LocalizationHelpers.GetString("MobileRecharge_Summary_TheyWillGet"), $"{localCurrencyValue} {localCurrencyAmount}"), cancellationToken);
                    _rechargeDetails.Add(localCurrencyAmountCellViewModel);
                }

                var rechargeAmountCellViewModel = new KeyValueDetailCellViewModel();
                // The send amount is always shown in AED; for example, a send amount of 20 shows
                // "20 AED".
                await rechargeAmountCellViewModel.SetDataAsync(new KeyValueDetail(LocalizationHelpers.GetString("MobileRecharge_Details_RechargeTitle"), $"{rechargeSendAmount} {localCurrency}"), cancellationToken);
                _rechargeDetails.Add(rechargeAmountCellViewModel);

                var feeCellViewModel = new KeyValueDetailCellViewModel();
                // When a discount exists, the original fee is shown struck through, with the
                // discounted fee as a prefix, followed by an emphasized discount row.
                if (TransactionDetails?.DiscountedAmount != null)
                {
                    feeCellViewModel.IsStrikethroughValue = true;
                    // A discounted fee of exactly 0 shows the localized "free" text; 1.5 shows
                    // "1.5". A null discounted fee is not equal to 0, and converting a null
                    // nullable to text gives an empty string.
                    feeCellViewModel.PrefixValue = discountedFeeAmount == 0 ? LocalizationHelpers.GetString("MobileRecharge_free") : discountedFeeAmount.ToString();

                    await feeCellViewModel.SetDataAsync(new KeyValueDetail(LocalizationHelpers.GetString("MobileRecharge_Details_Fee"), $"{customerFeeAmount} {localCurrency}"), cancellationToken);
                    _rechargeDetails.Add(feeCellViewModel);

                    var localCurrencyAmountCellViewModel = new KeyValueDetailCellViewModel();
                    localCurrencyAmountCellViewModel.IsValueEmphasized = true;
                    await localCurrencyAmountCellViewModel.SetDataAsync(new KeyValueDetail(LocalizationHelpers.GetString("MobileRecharge_Discount"), $"{discountedAmount} {localCurrency}"), cancellationToken);
                    _rechargeDetails.Add(localCurrencyAmountCellViewModel);
                }
                else
                {
                    await feeCellViewModel.SetDataAsync(new KeyValueDetail(LocalizationHelpers.GetString("MobileRecharge_Details_Fee"), $"{customerFeeAmount} {localCurrency}"), cancellationToken);
                    _rechargeDetails.Add(feeCellViewModel);
                }

                var totalAmountCellViewModel = new KeyValueDetailCellViewModel();
                totalAmountCellViewModel.IsHighlighted = true;
                await totalAmountCellViewModel.SetDataAsync(new KeyValueDetail(LocalizationHelpers.GetString("MobileRecharge_Details_Total"), $"{totalAmount} {localCurrency}"), cancellationToken);
                _rechargeDetails.Add(totalAmountCellViewModel);
            }

            RaisePropertyChanged(nameof(RechargeDetails));
            // Sets the toggle's starting state from the product's flag, with false when there is
            // no product, and notifies the view because the setter does not.
            IsAutoRenewalActivated = TransactionDetails?.SelectedProduct?.IsAutoRenewalActivated ?? false;
            RaisePropertyChanged(nameof(IsAutoRenewalActivated));
        }

        /// <summary>
        /// Chooses the follow-up from the exception's message, ignoring case. Messages that are not
        /// listed go to the general error handler.
        /// </summary>
        private async Task HandleExceptionAsync(Exception ex, CancellationToken cancellationToken)
        {
            if (ex.Message.EqualsCI("UnblockYourCard"))
            {
                // The answer to this dialog is not read; the view moves to the BlockCard screen
                // after it closes.
                await _dialogService.ShowAsync(
                    null,
                   LocalizationHelpers.GetError("UnblockYourCard", true),
                   LocalizationHelpers.GetString("CTA_Cancel"),
                   LocalizationHelpers.GetString("CTA_UnblockCard"),
                   false,
                   cancellationToken);

                await NavigateToAsync("BlockCard", NavigationLink.Simple);
            }
            else if (ex.Message.EqualsCI("EmiratesIdExpired"))
            {
                await DoOnEmiratesIdMissingOrExpiredAsync("Expired", cancellationToken);
            }
            else if (ex.Message.EqualsCI("RechargeAmountMonthlyLimitReached") ||
                     ex.Message.EqualsCI("RechargeAmountLimitReachedWithoutEmiratesId"))
            {
                await DoOnMobileRechargeMonthlyLimitReachedAsync(cancellationToken);
            }
            else
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }

        /// <summary>
        /// Loads TransactionDetails for the selected product. Any failure is only logged, and
        /// TransactionDetails keeps its previous value.
        /// </summary>
        private async Task GetMobileRechargeTransactionDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                if (_selectedProduct == null)
                {
                    _selectedProduct = NavigationService.GetParameter<MobileRechargeProduct>("SelectedProduct");
                }

                if (_selectedProduct == null)
                {
                    await (EventTracker?.ErrorAsync("[FE][MR]NullProduct"));
                    return; // Do not raise any error as this is a code flow error.
                }

                // Other screens are expected to have set the "SelectedProduct" parameter; when it
                // is missing, the method returns above and TransactionDetails is not set.
                TransactionDetails = await _mobileRechargeService.GetMobileRechargeTransactionDetailsAsync(
                    _selectedProduct?.ProductCode,
                    cancellationToken);
            }
            catch (Exception ex)
            {
                await (EventTracker?.ErrorAsync(ex));
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Returns true only when no check fails. The checks run in order and only the first
        /// failure is reported, so a blocked card with a low balance reports "UnblockYourCard".
        /// </summary>
        private async Task<bool> AssertUserCardStatusAndBalanceAsync(CancellationToken cancellationToken)
        {
            _errorMessage = string.Empty;
            // Going by how the result is used, a null response is treated as a backend failure
            // rather than as a card with no balance.
            var balanceDetails = await _usersService.GetCardBalanceDetailsAsync(false, cancellationToken);

            if (balanceDetails == null)
            {
                _errorMessage = "[BE]NullCardBalanceDetails";
            }
            else if (balanceDetails.CardStatus.EqualsCI("Issued") || balanceDetails.CardStatus.EqualsCI("Validating"))
            {
                _errorMessage = "ActivateYourCard";
            }
            else if (balanceDetails.CardStatus.EqualsCI("Blocked") || balanceDetails.CardStatus.EqualsCI("HardBlocked"))
            {
                _errorMessage = "UnblockYourCard";
            }
            else if (balanceDetails.BalanceAmount < TransactionDetails?.SendAmount?.Amount)
            {
                _errorMessage = "InsufficientBalance";
            }

            var hasError = !string.IsNullOrWhiteSpace(_errorMessage);

            if (hasError)
            {
                // Shows the error text for the code; the same code is left in _errorMessage so
                // Continue's finally block logs the failure.
                await ErrorHandler.HandleErrorAsync(_errorMessage, cancellationToken, null, true);
            }

            return !hasError;
        }

        /// <summary>
        /// Offers to start the Emirates ID update wizard. Any status other than "Expired" gets the
        /// missing texts, but only "Missing" selects New mode, so every other status, "Expired"
        /// included, selects Renewal.
        /// </summary>
        private async Task DoOnEmiratesIdMissingOrExpiredAsync(string emiratesIdStatus, CancellationToken cancellationToken)
        {
            string message;
            string okButton;

            if (emiratesIdStatus.EqualsCI("Expired"))
            {
                message = LocalizationHelpers.GetString("EmiratesId_Expired_Alert_Text");
                okButton = LocalizationHelpers.GetString("KYC_UpdateEmiratesId");
            }
            else
            {
                message = LocalizationHelpers.GetString("EmiratesId_Missing_Alert_Text");
                okButton = LocalizationHelpers.GetString("CTA_AddEmiratesId");
            }

            var cancelButton = LocalizationHelpers.GetString("CTA_OkGotIt");

            var response = await _dialogService.ShowAsync(null, message, cancelButton, okButton, false, cancellationToken);

            // Ok is the update or add button. Any other answer just closes the dialog.
            if (response is DialogResponse.Ok)
            {
                // These wizard parameters must be set before navigating, because the ID capture
                // flow reads them. Finishing returns to the recharge main screen.
                NavigationServiceParameters.WizardFlow = "UpdateEmiratesId";
                NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
                NavigationServiceParameters.KYC.FinishDestinationKey = "MobileRechargeMain";
                NavigationServiceParameters.KYC.CancelDestinationKey = null;

                if (emiratesIdStatus.EqualsCI("Missing"))
                {
                    NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.New;
                }
                else
                {
                    NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
                }

                NavigationServiceParameters.KYC.AllowPassport = true;
                await NavigateToAsync("IdPhotoFront", NavigationLink.Simple);
            }
        }

        /// <summary>
        /// Missing or expired IDs get the update offer, an ID still being validated gets its own
        /// notice, and any other status, including null, gets the plain monthly-limit message.
        /// </summary>
        private async Task DoOnMobileRechargeMonthlyLimitReachedAsync(CancellationToken cancellationToken)
        {
            // Reads the status from the profile loaded in StartAsync only once; after that the
            // stored value is reused.
            if (string.IsNullOrWhiteSpace(_emiratesIdStatus))
            {
                _emiratesIdStatus = UserProfile?.EmiratesIdStatus;
            }

            if (_emiratesIdStatus.EqualsCI("Missing") || _emiratesIdStatus.EqualsCI("Expired"))
            {
                await DoOnEmiratesIdMissingOrExpiredAsync(_emiratesIdStatus, cancellationToken);
            }
            else if (_emiratesIdStatus.EqualsCI("Validating"))
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("RechargeAmountLimitReachedWithoutEmiratesId_Validating", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
            }
            else
            {
                await _dialogService.ShowAsync(LocalizationHelpers.GetError("RechargeAmountMonthlyLimitReached", true), LocalizationHelpers.GetString("CTA_OkGotIt"), cancellationToken);
            }
        }

        /// <summary>
        /// Sends one analytics event for each Continue attempt, marked "fail" whenever errorMessage
        /// is not blank. Some parameters are shared by every type and others are added per recharge
        /// type.
        /// </summary>
        private async Task LogContinueEventAsync(string errorMessage, CancellationToken cancellationToken)
        {
            // Runs from Continue's finally block, so the profile is fetched from the cache here
            // when the limit handler has not already filled the status.
            if (string.IsNullOrWhiteSpace(_emiratesIdStatus))
            {
                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                _emiratesIdStatus = userProfile?.EmiratesIdStatus;
            }

            var status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
            var eventParameters = new Dictionary<string, string>
            {
                { "Account Status", _emiratesIdStatus ?? string.Empty },
                { "Operator", TransactionDetails?.SelectedProduct?.OperatorName ?? string.Empty },
                { "Fee", TransactionDetails?.FeeAmount?.Amount.ToString() ?? string.Empty },
                { "Total Amount", TransactionDetails?.SendAmount?.Amount.ToString() ?? string.Empty },
                { "Status", status },
                { "Error Message", errorMessage ?? string.Empty }
            };
            // A recharge type that matches none of the branches below leaves the event name empty
            // and adds only the shared parameters.
            var eventName = string.Empty;
            if (_rechargeType.EqualsCI("Local"))
            {
                eventName = "v2_recharge_local_make";

                eventParameters.Add("Recharge Type", TransactionDetails?.SelectedProduct?.ProductType ?? string.Empty);
                eventParameters.Add("Bundle Name", TransactionDetails?.SelectedProduct?.Description ?? string.Empty);
                // Local recharges report the receive amount as the selected amount, while
                // international ones below report the send amount.
                eventParameters.Add("Amount Selected", TransactionDetails?.ReceiveAmount?.Amount.ToString() ?? string.Empty);
            }
            else if (_rechargeType.EqualsCI("International"))
            {
                eventName = "v2_recharge_intl_make";

                eventParameters.Add("Recharge Type", TransactionDetails?.SelectedProduct?.ProductType ?? string.Empty);
                eventParameters.Add("Bundle Name", TransactionDetails?.SelectedProduct?.Description ?? string.Empty);
                eventParameters.Add("Amount Selected", TransactionDetails?.SendAmount?.Amount.ToString() ?? string.Empty);
                eventParameters.Add("Beneficiary Country", SelectedBeneficiary?.CountryCode ?? string.Empty);
            }
            else if (_rechargeType.EqualsCI("CallingCards"))
            {
                eventName = "v2_recharge_calling_card_make";

                eventParameters.Add("Amount Selected", TransactionDetails?.ReceiveAmount?.Amount.ToString() ?? string.Empty);
            }
            else if (_rechargeType.EqualsCI("LocalCallingCards"))
            {
                eventName = "v2_virgin_recharge_make";

                eventParameters.Add("Amount Selected", TransactionDetails?.ReceiveAmount?.Amount.ToString() ?? string.Empty);
            }

            eventParameters.Add("MarketingPlatformName", Globals.MarketingPlatformName);

            EventTracker?.Log(eventName, eventParameters);
        }

        /// <summary>
        /// Wraps the toggle handler so it gets a cancellation token from the task manager.
        /// </summary>
        private async Task ExecuteUpdateAutoRechargeToggleCommandAsync(bool isEnabled)
            => await TaskManager.ExecuteWithCancellationToken(ct => ExecuteUpdateAutoRechargeToggleAsync(isEnabled, ct));

        /// <summary>
        /// Turning the switch off takes effect at once. Turning it on asks for confirmation first,
        /// and the analytics event records the state that results.
        /// </summary>
        private async Task ExecuteUpdateAutoRechargeToggleAsync(bool isEnabled, CancellationToken cancellationToken)
        {
            var eventParameter = new Dictionary<string, string>()
            {
                { "Status", isEnabled.ToString() }
            };
            EventTracker?.Log("v2_recharge_auto_renewal_toggle_click", eventParameter);

            // Switching off needs no confirmation. The notification is raised even without a
            // product so the view re-reads the bound value.
            if (!isEnabled)
            {
                if (TransactionDetails?.SelectedProduct != null)
                {
                    TransactionDetails.SelectedProduct.IsAutoRenewalActivated = false;
                    IsAutoRenewalActivated = TransactionDetails.SelectedProduct.IsAutoRenewalActivated;
                }
                RaisePropertyChanged(nameof(IsAutoRenewalActivated));
                return;
            }

            // The localized template takes, in order, the renewal date, the total amount and the
            // validity period, and missing values format as empty text.
            var message = string.Format(LocalizationHelpers.GetString("MR_AutoRenewal_Popup_Message"),
                TransactionDetails?.AutoRenewalDetails?.RenewalDate.ToShortDateString(),
                TransactionDetails?.TotalAmount?.Amount,
                TransactionDetails?.AutoRenewalDetails?.Validity);
            var cancelText = LocalizationHelpers.GetString("CTA_No_Cancel");
            var confirmText = LocalizationHelpers.GetString("MR_AutoRenewal_Video_CTA_Copy");
            var result = await _dialogService.ShowAsync(string.Empty, message, cancelText, confirmText, false, cancellationToken);

            if (TransactionDetails?.SelectedProduct != null)
            {
                // Only the confirm button (Ok) activates renewal. Cancelling or dismissing
                // leaves it off even though the switch was turned on.
                TransactionDetails.SelectedProduct.IsAutoRenewalActivated = result is DialogResponse.Ok;
                IsAutoRenewalActivated = TransactionDetails.SelectedProduct.IsAutoRenewalActivated;
            }
            // Raised even when there is no product, so a switch that was turned on but not
            // confirmed shows the stored value again.
            RaisePropertyChanged(nameof(IsAutoRenewalActivated));
            var eventParameters = new Dictionary<string, string>()
            {
                { "Status", IsAutoRenewalActivated.ToString() }
            };
            EventTracker?.Log("v2_recharge_renewal_confirmation_popup_response", eventParameters);
        }
    }
}
