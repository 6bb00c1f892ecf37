/*
 * Drives the money-transfer screen where the user enters a beneficiary's bank details. On start it
 * reads the selected country and bank from navigation parameters and builds the input fields for
 * that country; India gets only the IFSC field. It keeps CanContinue in step with validation as
 * fields change. Continue strips spaces from the account number and may jump straight to sending
 * money to a matching saved beneficiary. Otherwise, for India it looks up the branch by IFSC code
 * before the bank account screen, and other countries go to review. Navigation parameters carry
 * state between screens, so the order in which they are added and deleted matters.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using Serilog;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Helpers;
using BelteZo.Core.Helpers.MoneyTransfer;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferBeneficiaryBankDetailsViewModel : ViewModelBase, IInputDetailValueChangedListener
    {
        /// <summary>
        /// Created in the constructor rather than injected; SetCanContinue runs its CheckRule
        /// against every detail.
        /// </summary>
        private readonly IValidator _inputDetailsValidator;

        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Backing field of CountryCode2, taken from the selected country's Code2 and compared
        /// case-insensitively with "IN" and "PK" to choose the flow.
        /// </summary>
        private string _countryCode;
        /// <summary>
        /// Bank chosen on the search screen, or built from a stored IFSC branch lookup when no
        /// search bank was passed.
        /// </summary>
        private MoneyTransferBank _selectedBankDetails;
        /// <summary>
        /// Input fields shown on screen; null before StartAsync and after Cleanup, which
        /// SetCanContinue treats as not ready to continue.
        /// </summary>
        private List<InputDetail> _details;
        public string CountryCode2
        {
            get { return _countryCode; }
            private set => Set(ref _countryCode, value);
        }

        public MoneyTransferBank SelectedBankDetails
        {
            get { return _selectedBankDetails; }
            private set => Set(ref _selectedBankDetails, value);
        }

        public List<InputDetail> Details
        {
            get { return _details; }
            // Assigning the list re-runs validation against it, and an empty list counts as valid.
            set
            {
                Set(ref _details, value);
                SetCanContinue();
            }
        }

        public override string NavigationKey => "MoneyTransferBeneficiaryBankDetails";

        public IAsyncCommand IDoNotKnowMyBankDetailsAsyncCommand { get; }

        public MoneyTransferBeneficiaryBankDetailsViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMoneyTransferService moneyTransferService,
            IDialogService dialogService) : base(taskManagerFactory, navigationService)
        {
            _inputDetailsValidator = new InputFieldValidator();
            _moneyTransferService = moneyTransferService;
            _dialogService = dialogService;
            IDoNotKnowMyBankDetailsAsyncCommand = Command.Async(ExecuteIDoNotKnowMyBankDetailsCommandAsync);
        }

        public override void Cleanup()
        {
            base.Cleanup();
            // Cleared through the field, not the setter, so no change notification or revalidation
            // happens here.
            _details = null;
        }

        /// <summary>
        /// The factory receives this view model as listener, so each field edit lands here and
        /// every field is revalidated, not just the changed one.
        /// </summary>
        public void OnValueChanged(InputDetail detail)
        {
            SetCanContinue();
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("AddBeneficiary");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            var dic = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title",Title }
            };
            EventTracker?.Log("v3_mt_screen_load", dic);
            // The country must have been stored by an earlier screen; a missing one leaves
            // CountryCode2 null, which takes the non-India path below.
            var country = NavigationService.GetParameter<Country>("SelectedCountry");
            SelectedBankDetails = NavigationService.GetParameter<MoneyTransferBank>("MoneyTransferSearchBank");
            // Runs after the search bank is read because it only fills SelectedBankDetails when no
            // search bank was passed.
            SetBankDetailsFromIFSCCode();
            CountryCode2 = country?.Code2;
            // The setter runs here with an empty list; items added afterwards through Add bypass
            // it.
            Details = new List<InputDetail>();
            var inputDetails = Core.Helpers.InputDetailsFactory.Get(this, NavigationKey, CountryCode2);
            // For India only the IFSC field is kept; the account number is entered on the bank
            // account screen reached after the IFSC lookup.
            if (CountryCode2?.EqualsCI("IN") == true)
            {
                foreach (var item in inputDetails)
                {
                    if (item.Type.EqualsCI("IFSCCode"))
                    {
                        Details.Add(item);
                    }
                }
            }
            else
            {
                foreach (var item in inputDetails)
                {
                    Details.Add(item);
                }
            }

            // Removes navigation parameters keyed by these fields, the counterpart of
            // AddInputDetailsToNavigationParameters used when continuing.
            NavigationHelpersCore.DeleteInputDetailsFromNavigationParameters(NavigationService, Details);
            // Needed because Details.Add above does not go through the Details setter, so
            // validation has not yet seen the new fields.
            SetCanContinue();
        }

        /// <summary>
        /// Rebuilds a MoneyTransferBank from the BankBranchFromIFSC parameter, which
        /// ExecuteContinueCommandAsync stores after each IFSC lookup, copying its limits, id, name
        /// and logo.
        /// </summary>
        private void SetBankDetailsFromIFSCCode()
        {
            if (SelectedBankDetails == null)
            {
                var bankBranchFromIFSC = NavigationService.GetParameter<MoneyTransferBankBranchFromIFSC>("BankBranchFromIFSC");
                if (bankBranchFromIFSC != null)
                {
                    SelectedBankDetails = new MoneyTransferBank()
                    {
                        AccountNumberLimits = bankBranchFromIFSC.AccountNumberLimits,
                        Id = bankBranchFromIFSC.BankId,
                        Name = bankBranchFromIFSC.BankName,
                        LogoUrl = bankBranchFromIFSC.BankLogoUrl
                    };
                }
            }
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // An empty errorMessage is what LogContinueEvent reports as success, so every failing
            // branch must set it.
            var canContinue = true;
            var errorMessage = string.Empty;
            try
            {
                // Paired with DecrementBusyCounter in finally, so the busy state is released on
                // every exit, including the early return.
                IncrementBusyCounter();

                // Done before the saved-beneficiary lookup so an entry typed with spaces still
                // matches a stored number.
                RemoveSpacesFromAccountNumber();

                //--check if there is an existing
                //--beneficiary with the matching account number
                //--if there is one, we navigate to Send Money
                //--else we continue with our flow
                if ((NavigationServiceParameters.MoneyTransfer.Method ?? string.Empty).EqualsCI("BANKTRANSFER"))
                {
                    var currentAccountNumber = MoneyTransferHelpers.GetDetailValue(Details, "AccountNumber");
                    var existingBeneficiaryInList = GetExistingBeneficiaryByAccountNumber(currentAccountNumber);
                    if (existingBeneficiaryInList != null)
                    {
                        // Deleted before leaving so the send-money flow does not reuse the list;
                        // the early return still runs finally, logging success.
                        NavigationService.DeleteParameter("ExistingBeneficiaries");
                        await NavigateToBeneficiarySendMoneyAsync(cancellationToken, existingBeneficiaryInList);
                        return;
                    }
                }

                if (CountryCode2?.EqualsCI("IN") == true)
                {
                    var ifscCode = MoneyTransferHelpers.GetDetailValue(Details, "IFSCCode");
                    // A blank IFSC code shows the error without calling the service.
                    if (string.IsNullOrWhiteSpace(ifscCode))
                    {
                        errorMessage = Errors.IFSCCodeNotExists;
                        await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError(nameof(Errors.IFSCCodeNotExists), true), cancellationToken);
                        canContinue = false;
                    }
                    else
                    {
                        var bankBranchFromIFSC = await _moneyTransferService.GetBankBranchByIFSCCodeAsync(ifscCode, cancellationToken);
                        // Stored even when null, replacing any earlier lookup that
                        // SetBankDetailsFromIFSCCode would otherwise read.
                        NavigationService.AddParameter("BankBranchFromIFSC", bankBranchFromIFSC);
                        if (bankBranchFromIFSC == null)
                        {
                            errorMessage = Errors.IFSCCodeNotExists;
                            await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError(nameof(Errors.IFSCCodeNotExists), true), cancellationToken);
                            canContinue = false;
                        }
                    }

                    if (canContinue)
                    {
                        if (NavigationService.GetParameter<MoneyTransferBank>("MoneyTransferSearchBank") != null)
                        {
                            // Removes the search-screen bank so it does not remain alongside the
                            // IFSC branch result for later screens.
                            NavigationService.DeleteParameter("MoneyTransferSearchBank");
                        }
                        // Entered values are passed on as navigation parameters for the bank
                        // account screen.
                        NavigationHelpersCore.AddInputDetailsToNavigationParameters(NavigationService, Details);
                        await NavigateToAsync("MoneyTransferBeneficiaryBankAccount", NavigationLink.Simple);
                    }
                }
                else if (canContinue)
                {
                    // Countries other than India go straight to review.
                    await ReviewBeneficiaryAsync(cancellationToken);
                }                
            }
            catch (Exception ex)
            {
                // Any exception marks the attempt failed, removes the field parameters, keeps the
                // message for logging and hands it to the error handler.
                canContinue = false;
                NavigationHelpersCore.DeleteInputDetailsFromNavigationParameters(NavigationService, Details);
                errorMessage = ex.Message;
                await ErrorHandler.HandleErrorAsync(ex.Message, cancellationToken, null, true);
            }
            finally
            {
                LogContinueEvent(errorMessage);
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Strips spaces only from the first detail whose Type is exactly "AccountNumber" or
        /// "IBAN", whichever comes first, then stops; for example "12 34 56" becomes "123456".
        /// </summary>
        private void RemoveSpacesFromAccountNumber()
        {
            foreach (var item in Details)
            {
                if (item.Type.Equals("AccountNumber"))
                {
                    item.Value = item.Value.Replace(" ", ""); ;
                    return;
                }
                else if (item.Type.Equals("IBAN"))
                {
                    item.Value = item.Value.Replace(" ", ""); ;
                    return;
                }
            }
        }

        /// <summary>
        /// Resets beneficiary-creation parameters and the transfer Method before jumping to send
        /// money with a saved beneficiary.
        /// </summary>
        private void ClearOldBeneficiaryDetails()
        {
            NavigationService.DeleteParameter("MoneyTransferBeneficiaryBankAccount");
            NavigationService.DeleteParameter("MoneyTransferBeneficiaryBankDetails");
            NavigationService.DeleteParameter("SelectedBeneficiary");
            NavigationService.DeleteParameter("MoneyTransferSearchBank");
            NavigationService.DeleteParameter("MoneyTransferSearchBankBranch");
            NavigationService.DeleteParameter("FirstName");
            NavigationService.DeleteParameter("MiddleName");
            NavigationService.DeleteParameter("LastName");
            NavigationService.DeleteParameter("BankBranches");
            NavigationService.DeleteParameter("IBAN");
            NavigationService.DeleteParameter("IFSCCode");
            NavigationService.DeleteParameter("AccountNumber");
            NavigationService.DeleteParameter("AccountNumberOrIBAN");
            NavigationServiceParameters.MoneyTransfer.Method = string.Empty;
        }

        /// <summary>
        /// CanContinue is false when Details is null, left unchanged when there is no validator,
        /// and true only if every detail passes CheckRule; an empty list therefore yields true.
        /// </summary>
        private void SetCanContinue()
        {
            if (Details == null)
            {
                CanContinue = false;
                return;
            }
            if (_inputDetailsValidator == null)
            {
                return;
            }
            foreach (var item in Details)
            {
                if (!_inputDetailsValidator.CheckRule(item))
                {
                    CanContinue = false;
                    return;
                }
            }
            CanContinue = true;
        }

        private async Task ExecuteIDoNotKnowMyBankDetailsCommandAsync()
        {
            // Removes the parameter named after each field's Type so values typed here are not
            // carried into the search flow.
            foreach (var detail in Details)
            {
                NavigationService.DeleteParameter(detail.Type);
            }
            var viewModel = "MoneyTransferSearchBank";

            // Pakistan goes to the bank account screen; India and all other countries go to bank
            // search, and India and Pakistan each log their own event.
            if (_countryCode.EqualsCI("PK"))
            {
                EventTracker?.Log("v2_transfer_pak_noiban");
                viewModel = "MoneyTransferBeneficiaryBankAccount";
            }
            else if (_countryCode.EqualsCI("IN"))
            {
                EventTracker?.Log("v2_transfer_ind_noifsc");
            }

            await NavigateToAsync(viewModel, NavigationLink.Simple);
        }

        private async Task ReviewBeneficiaryAsync(CancellationToken cancellationToken)
        {
            // Entered values are saved as navigation parameters so the review screen can read
            // them.
            NavigationHelpersCore.AddInputDetailsToNavigationParameters(NavigationService, Details);
            await NavigateToAsync("MoneyTransferBeneficiaryReview", NavigationLink.Simple);
        }

        /// <summary>
        /// Reports success when errorMessage is blank. India logs two events that include the IFSC
        /// code and account number; other countries log one event without them.
        /// </summary>
        private void LogContinueEvent(string errorMessage)
        {
            var status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";

            if (CountryCode2.EqualsCI("IN"))
            {
                var ifscCode = MoneyTransferHelpers.GetDetailValue(Details, "IFSCCode");
                var accountNumber = MoneyTransferHelpers.GetDetailValue(Details, "AccountNumber");
                var data = new Dictionary<string, string>()
                {
                    { "IFSC code", ifscCode ?? string.Empty },
                    { "Account Number", accountNumber ?? string.Empty },
                    { "Status", status ?? string.Empty },
                    { "Error Message", errorMessage ?? string.Empty }
                };
                EventTracker?.Log("v2_transfer_ind_ifsc_next", data);

                data = new Dictionary<string, string>()
                {
                    { "ScreenName", NavigationKey },
                    { "Screen Title", Title },
                    { "IFSC code", ifscCode ?? string.Empty },
                    { "Account Number", accountNumber ?? string.Empty },
                    { "Status", status ?? string.Empty },
                    { "Error Message", errorMessage ?? string.Empty }
                };
                EventTracker?.Log("v3_mt_continue_button_submit", data);
            }
            else
            {
                var data = new Dictionary<string, string>()
                {
                    { "ScreenName", NavigationKey },
                    { "Screen Title", Title },
                    { "Status", status ?? string.Empty },
                    { "Error Message", errorMessage ?? string.Empty }
                };
                EventTracker?.Log("v3_mt_continue_button_submit", data);
            }
        }

        /// <summary>
        /// Returns null when no search bank was passed. A match needs a bank-transfer beneficiary
        /// whose account number, country code and bank name all equal the entered ones
        /// case-insensitively, with neither account number blank; the first match wins. For
        /// example, "123456" at bank X matches a saved beneficiary with account "123456" at X in
        /// the same country.
        /// </summary>
        private MoneyTransferBeneficiary GetExistingBeneficiaryByAccountNumber(string accountNumber)
        {
            var selectedBank = NavigationService.GetParameter<MoneyTransferBank>("MoneyTransferSearchBank");
            if (selectedBank == null)
            {
                return null;
            }

            MoneyTransferBeneficiary existingBeneficiaryInList = null;
            var beneficiaries = NavigationService.GetParameter<List<MoneyTransferBeneficiary>>("ExistingBeneficiaries");
            if (beneficiaries.Any())
            {
                foreach (var item in beneficiaries)
                {
                    if (item.TransferMethod.EqualsCI("BANKTRANSFER"))
                    {
                        var accNumber = item.BankDetails?.AccountNumber ?? string.Empty;
                        if (!string.IsNullOrWhiteSpace(accountNumber) &&
                            !string.IsNullOrWhiteSpace(accNumber) &&
                            CountryCode2.EqualsCI(item.CountryCode2) &&
                            selectedBank.Name.EqualsCI(item.BankDetails.BankName) &&
                            accountNumber.EqualsCI(accNumber))
                        {
                            existingBeneficiaryInList = item;
                            break;
                        }
                    }
                }
            }

            return existingBeneficiaryInList;
        }

        /// <summary>
        /// Clears the old creation state first. Beneficiaries that are approved, or whose
        /// sub-status is WaitingForRMTProfileCreation, go to send money with their country and
        /// beneficiary as parameters; any other status returns to the money-transfer main screen.
        /// </summary>
        private async Task NavigateToBeneficiarySendMoneyAsync(CancellationToken cancellationToken, MoneyTransferBeneficiary beneficiary)
        {
            ClearOldBeneficiaryDetails();

            if (beneficiary.Status.EqualsCI("Approved") || beneficiary.SubStatus.EqualsCI("WaitingForRMTProfileCreation"))
            {
                var countries = await _moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken);
                // The country is matched by exact, case-sensitive Code2 equality, and First
                // expects one to exist in the service's list.
                var country = countries.First(c => c.Code2 == beneficiary.CountryCode2);
                NavigationService.AddParameter("SelectedCountry", country);
                NavigationService.AddParameter("SelectedBeneficiary", beneficiary);
                await NavigateToAsync("MoneyTransferRateSendMoney", NavigationLink.Simple);
            }
            else
            {
                await NavigateToAsync("MoneyTransferMain", NavigationLink.Simple);
            }
        }
    }
}
