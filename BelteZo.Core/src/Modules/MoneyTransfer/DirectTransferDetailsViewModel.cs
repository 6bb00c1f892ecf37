/*
 * Shows the details of one direct transfer and lets the user cancel it while it is still pending.
 * StartAsync reads the "TransactionId" navigation parameter, loads the transfer through
 * IMoneyTransferService, and fills the Status, BeneficiaryName and the two label-to-value
 * dictionaries that the view binds to. The cancel command reuses the loaded _directTransfer to
 * check its status and fee. It also reads the same navigation parameter again for the cancel call.
 * Both StartAsync and the cancel command bracket their work with the busy counter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models.Consts;
using BelteZo.Models.MoneyTransfer;
using static BelteZo.Models.NavigationServiceParameters;
using static BelteZo.Models.NavigationServiceParameters.MoneyTransfer;
using BelteZo.Models;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class DirectTransferDetailsViewModel : ViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly IMoneyTransferService _moneyTransferService;

        /// <summary>
        /// Filled by StartAsync. It stays null until loading succeeds, and the cancel command does
        /// nothing while it is null.
        /// </summary>
        private MoneyTransferDetails _directTransfer;
        private string _status;

        public string Status
        {
            get => _status;
            set => Set(ref _status, value);
        }
        /// <summary>
        /// Plain field with no change notification, so the view only picks up the value it holds
        /// when it reads it.
        /// </summary>
        public string BeneficiaryName;

        private Dictionary<string, string> _beneficiaryDetails;
        /// <summary>
        /// Keyed by localized label, such as the nickname and mobile number labels, so the view can
        /// show label and value pairs directly.
        /// </summary>
        public Dictionary<string, string> BeneficiaryDetails
        {
            get => _beneficiaryDetails;
            private set => Set(ref _beneficiaryDetails, value);
        }

        private Dictionary<string, string> _transferDetails;
       
        /// <summary>
        /// Holds the date, amount, fee and total rows, keyed by localized label.
        /// </summary>
        public Dictionary<string, string> TransferDetails
        {
            get => _transferDetails;
            private set => Set(ref _transferDetails, value);
        }
        public override string NavigationKey => "DirectTransferDetails";

        public IAsyncCommand CancelPaymentAsyncCommand { get; }

        public DirectTransferDetailsViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            IMoneyTransferService moneyTransferService) : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _moneyTransferService = moneyTransferService;
            CancelPaymentAsyncCommand = Command.Async(ExecuteCancelPaymentCommandAsync);
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("TransferStatus");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            try
            {
                // Paired with the decrement in finally, so the counter drops back even when
                // loading or error handling throws.
                IncrementBusyCounter();
                var transactionId = NavigationService.GetParameter("TransactionId");
                // A null result is allowed: the null-conditional reads below leave Status and
                // BeneficiaryName null and both dictionaries empty.
                _directTransfer = await _moneyTransferService.GetDetailsAsync(transactionId, cancellationToken);
                BeneficiaryName = _directTransfer?.BeneficiaryFullName;
                Status = _directTransfer?.Status;
                GetTransferDetails(_directTransfer);
                GetBeneficiaryDetails(_directTransfer);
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
        protected override Task ExecuteGoBackCommandAsync()
        {
            // Sets a shared navigation parameter before the base back navigation runs, so the
            // previous screen can read it when it resumes.
            C3ToC3_SelectedTopTab = 1;
            return base.ExecuteGoBackCommandAsync();
        }


        #region Private Methods

        /// <summary>
        /// Always replaces the dictionary and raises TransferDetails, even for null input, so the
        /// view never keeps rows from an earlier load.
        /// </summary>
        private void GetTransferDetails(MoneyTransferDetails transferDetails)
        {
            _transferDetails = new Dictionary<string, string>();
            if (transferDetails != null) 
            {
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Date"), $"{transferDetails.DateSent:dd MMMM yyyy}");
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_TransferAmount"),
                    $"{transferDetails.SendAmount.GetFormattedAmountWithDecimalsAndCurrency(2)}");
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Fee"),
                    $"{transferDetails.Fee.GetFormattedAmountWithDecimalsAndCurrency(2)}");
                // The total is computed from raw amounts and formatted as AED with two decimals.
                // For example, a send amount of 100 and a fee of 5 gives 105.
                var value = transferDetails.SendAmount.Amount + transferDetails.Fee.Amount;
                _transferDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Total"),
                    $"{CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(value, 2, "AED")}");
            }
            // The backing field is filled directly, so this explicit notification is what makes
            // bindings re-read the finished dictionary.
            RaisePropertyChanged(nameof(TransferDetails));
        }

        private void GetBeneficiaryDetails(MoneyTransferDetails transferDetails)
        {
            _beneficiaryDetails = new Dictionary<string, string>();
            if (transferDetails != null) 
            {
                _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("MoneyTransferSummary_Nickname"), transferDetails.BeneficiaryFullName);
                // The mobile number row is taken from BankDetails.AccountNumber and formatted as a
                // UAE phone number. A null BankDetails passes null to the formatter.
                _beneficiaryDetails.SetValueForKey(LocalizationHelpers.GetString("Transfer_Details_MobileNumber"), PhoneNumberHelpers.FormatUaePhoneNumberForDisplay(transferDetails.BankDetails?.AccountNumber));
            }
            RaisePropertyChanged(nameof(BeneficiaryDetails));
        }

        #endregion Private Methods

        #region Commands 

        /// <summary>
        /// Wraps the token-taking overload so the command gets a cancellation token from the
        /// TaskManager.
        /// </summary>
        private Task ExecuteCancelPaymentCommandAsync() => TaskManager.ExecuteWithCancellationToken(ExecuteCancelPaymentCommandAsync);

        private async Task ExecuteCancelPaymentCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("c3toc3_cancel_payment");

            // Only a transfer whose status matches "PENDING" through EqualsCI can be cancelled. A
            // second tap while busy returns at once.
            var status = _directTransfer?.Status;
            if (IsBusy || !status.EqualsCI("PENDING"))
                return;

            try
            {
                IncrementBusyCounter();

                // The confirmation text puts the transfer fee, formatted with two decimals, into
                // the localized cancel message.
                var message = string.Format(LocalizationHelpers.GetString("DirectTransfer_CancelMessage"), CurrencyHelpers.GetFormattedAmountWithDecimalsAndCurrency(_directTransfer.Fee, 2));

                var response = await _dialogService.ShowAsync(message, LocalizationHelpers.GetString("CTA_NotNow"), LocalizationHelpers.GetString("Cancel_Transfer"), false, cancellationToken);

                // Only an Ok response goes on to the cancel call. Any other response just ends the
                // command.
                if (response == DialogResponse.Ok)
                {
                    EventTracker?.Log("c3toc3_cancel_payment_confirm");

                    var transactionId = NavigationService.GetParameter("TransactionId");
                    await _moneyTransferService.CancelDirectTransferAsync(transactionId, cancellationToken);
                    // Set only after the service call returns, so the screen shown after going
                    // back sees the flag as true.
                    C3ToC3.TransferCanceled = true;
                    await ExecuteGoBackCommandAsync();
                }
            }
            catch (Exception e)
            {
                // Reset on any failure, including a failed back navigation after a successful
                // cancel, before the error handler runs.
                C3ToC3.TransferCanceled = false;
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        #endregion Commands 
    }
}
