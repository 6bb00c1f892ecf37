/*
 * Drives a multi-step form that collects a money transfer beneficiary's details, one
 * server-defined field group at a time. StartAsync loads the groups for the chosen transfer method
 * into _groups. PrepareInputDetails then turns one group into the Details, NavigationFields,
 * AcceptingValuefields and GwContent the view shows. _currentGroupIndex holds that group's
 * position, and each group's LastGroupFieldId records the Id of the group left to reach it, which
 * Back follows. Continue or a dropdown pick runs UpdateNextLayout, which copies entered values
 * into the groups and then either moves to the next group or opens bank search; bank and branch
 * choices come back through navigation parameters read in ExecuteReloadAsync. After the last
 * group, GetPostBeneficiaryRequest gathers every group's values and either posts the beneficiary
 * or sends it for review validation, chosen by IsRemoveBeneficiaryStepEnabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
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
using BelteZo.Models.GuidedWalkthrough;
using BelteZo.Models.InputFields;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using BelteZo.Models.Consts;
using Xamarin.Essentials;
using BelteZo.Models.Api;
using BelteZo.Base.Services.Monitoring;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
using BelteZo.Core.Modules.Base.Validators;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    /// <summary>
    /// Implements IInputDetailValueChangedListener; every InputDetail built in PrepareInputDetails
    /// is handed this instance, which gives it a target for OnValueChanged.
    /// </summary>
    public class MoneyTransferBeneficiaryDetailsViewModel : ViewModelBase, IInputDetailValueChangedListener
    {
        /// <summary>
        /// Always an InputFieldValidator created in the constructor; SetCanContinue runs its
        /// CheckRule on each detail that no earlier rule in that method has already decided.
        /// </summary>
        private readonly IValidator _inputDetailsValidator;
        /// <summary>
        /// Working copy of the service's field groups, set only when the service returned at least
        /// one group, so it stays null otherwise. Group navigation and logging index it by
        /// _currentGroupIndex, and request building walks every group in it.
        /// </summary>
        private IReadOnlyList<FieldGroup> _groups;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IDialogService _dialogService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Filled from the user cache the first time GetPostBeneficiaryRequest needs it and reused
        /// by later requests.
        /// </summary>
        private UserProfile _userProfile;
        /// <summary>
        /// Upper bound on a PK account number or IBAN with spaces removed, and also the required
        /// length when the value starts with a letter; see SetCanContinue.
        /// </summary>
        const int PK_IBAN_LENGTH = 24;
        /// <summary>
        /// Analytics payload of the last ValidateOnContinue call: the screen title plus the value
        /// and message of each field that failed. ExecuteContinueCommandAsync logs it only when
        /// validation fails.
        /// </summary>
        private Dictionary<string, string> validationMessages;

        /// <summary>
        /// Position in _groups of the group on screen, not the group's Id. Wherever navigation
        /// happens, server group Ids are turned into positions by a linear search.
        /// </summary>
        private int _currentGroupIndex;
        /// <summary>
        /// PrepareInputDetails sets this to the index of the group it builds.
        /// </summary>
        private int _bannerIndex;
        /// <summary>
        /// Used only on Android by ExecuteReloadAsync: set just before branch search opens, so the
        /// next reload takes the other branch, which clears it again.
        /// </summary>
        private bool isBankSelected;

        /// <summary>
        /// Also sent as the screen title in error and validation analytics.
        /// </summary>
        public override string NavigationKey => "BeneficiaryDetails";

        public MoneyTransferBeneficiaryDetailsViewModel(ITaskManagerFactory taskManagerFactory,
                                                        INavigationService navigationService,
                                                        IMoneyTransferService moneyTransferService,
                                                        IDialogService dialogService,
                                                        IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _inputDetailsValidator = new InputFieldValidator();
            _moneyTransferService = moneyTransferService;
            _dialogService = dialogService;
            _usersService = usersService;
            // The commands created here route user actions to the private handlers further down;
            // each is built once per view model instance.
            SearchAsyncCommand = Command<string>.Async(ExecuteSearchCommandAsync);
            SelectAcceptingListItemCommand = Command<DropdownOption>.Async(ExecuteSelectAcceptingListItemAsyncCommand);
            SelectNavigationOptionCommand = Command<NavigationField>.Async(ExecuteSelectNavigationOptionAsyncCommand);
            GoPreviousGroupAsyncCommand = Command.Async(ExecuteGoPreviousGroupAsyncCommand);
            NavigateToVideoHelpPageAsyncCommand = Command<string>.Async(ExecuteNavigateToVideoHelpPageCommandAsync);
        }

        /// <summary>
        /// Read-only mirror of _currentGroupIndex with no change notification; ExecuteReloadAsync
        /// uses it to rebuild the current group after a bank is chosen.
        /// </summary>
        public int CurrentGroupIndex { get { return _currentGroupIndex; } }
        public int BannerIndex
        {
            get
            {
                return _bannerIndex;
            }
            private set
            {
                Set(ref _bannerIndex, value);
            }
        }
        public IAsyncCommand<string> SearchAsyncCommand;
        public IAsyncCommand<DropdownOption> SelectAcceptingListItemCommand { get; private set; }
        public IAsyncCommand<NavigationField> SelectNavigationOptionCommand { get; private set; }
        public IAsyncCommand GoPreviousGroupAsyncCommand { get; private set; }
        public GwContent GwContent { get; private set; }
        public IAsyncCommand<string> NavigateToVideoHelpPageAsyncCommand { get; }
        public string MTStoriesIdentifier { get; private set; }

        private MoneyTransferBank _selectedBankDetails;

        /// <summary>
        /// Set from the "SelectedBank" navigation parameter on reload or from an IFSC branch
        /// lookup. When set, its AccountNumberLimits override field limits for AccountNumber in
        /// PrepareInputDetails and drive the account length check in SetCanContinue.
        /// </summary>
        public MoneyTransferBank SelectedBankDetails
        {
            get
            {
                return _selectedBankDetails;
            }

            private set
            {
                Set(ref _selectedBankDetails, value);
            }
        }

        Corridor _selectedCountry;

        /// <summary>
        /// Corridor read from the "SelectedCountry" navigation parameter at start. Its Code2
        /// selects country rules such as the non-"IN" bank search jump, "PK" IBAN lengths and "NP"
        /// uppercase account input.
        /// </summary>
        public Corridor SelectedCountry
        {
            get { return _selectedCountry; }
            private set
            {
                Set(ref _selectedCountry, value);
            }
        }

        string _navigationFieldTitle;

        public string NavigationFieldTitle
        {
            get { return _navigationFieldTitle; }
            private set
            {
                Set(ref _navigationFieldTitle, value);
            }
        }

        List<DropdownOption> _filteredFields;

        /// <summary>
        /// Result of the last non-blank search over AcceptingValuefields; a blank search leaves the
        /// previous result in place.
        /// </summary>
        public List<DropdownOption> FilteredFields
        {
            get { return _filteredFields; }
            private set
            {
                Set(ref _filteredFields, value);
            }
        }

        IReadOnlyList<FieldGroup> _fieldGroups;

        /// <summary>
        /// Raw result of the fields request; the list used everywhere else is the _groups copy.
        /// </summary>
        public IReadOnlyList<FieldGroup> FieldGroups
        {
            get
            {
                return _fieldGroups;
            }
            private set
            {
                Set(ref _fieldGroups, value);
            }
        }

        List<DropdownOption> _acceptingValuefields;

        /// <summary>
        /// Copies of the dropdown options of the current group's input fields, rebuilt by
        /// PrepareInputDetails. Forward and back navigation clear this list, because
        /// PrepareInputDetails replaces it only when the new group has options.
        /// </summary>
        public List<DropdownOption> AcceptingValuefields
        {
            get
            {
                return _acceptingValuefields;
            }
            private set
            {
                Set(ref _acceptingValuefields, value);
            }
        }

        bool _isWalletDetail;

        /// <summary>
        /// True when the transfer method parameter equals "WALLET", ignoring case.
        /// </summary>
        public bool IsWalletDetail
        {
            get
            {
                return _isWalletDetail;
            }
            private set
            {
                Set(ref _isWalletDetail, value);
            }
        }

        List<InputDetail> _details;

        /// <summary>
        /// Editable values of the group on screen. PrepareInputDetails refills the backing list in
        /// place; the setter re-evaluates CanContinue after each assignment.
        /// </summary>
        public List<InputDetail> Details
        {
            get
            {
                return _details;
            }
            private set
            {
                Set(ref _details, value);
                SetCanContinue();
            }
        }

        List<NavigationField> _navigationFields;

        /// <summary>
        /// Navigation rows of the group on screen; PrepareInputDetails writes the backing field
        /// directly and raises the change notification itself.
        /// </summary>
        public List<NavigationField> NavigationFields
        {
            get
            {
                return _navigationFields;
            }
            private set
            {
                Set(ref _navigationFields, value);
                SetCanContinue();
            }
        }

        string _groupHeaderTitle;

        /// <summary>
        /// Title of the current group; the backing field is also sent as the screen title in
        /// analytics.
        /// </summary>
        public string GroupHeaderTitle
        {
            get
            {
                return _groupHeaderTitle;
            }
            private set
            {
                Set(ref _groupHeaderTitle, value);
            }
        }

        string _selectedWalletProviderName;
        public string SelectedWalletProviderName
        {
            get
            {
                return _selectedWalletProviderName;
            }
            private set
            {
                Set(ref _selectedWalletProviderName, value);
            }
        }

        string _selectedWalletProviderLogoUrl;
        public string SelectedWalletProviderLogoUrl
        {
            get
            {
                return _selectedWalletProviderLogoUrl;
            }
            private set
            {
                Set(ref _selectedWalletProviderLogoUrl, value);
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }

        /// <summary>
        /// Any edited detail re-checks the whole form, because SetCanContinue decides over all
        /// details and not just the one that changed.
        /// </summary>
        public void OnValueChanged(InputDetail detail)
        {
            SetCanContinue();
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("AddBeneficiary");
        }

        /// <summary>
        /// Reads the corridor and wallet parameters, loads the field groups and shows the first
        /// group. The busy counter is held for the whole load and released in finally, even when
        /// loading fails.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            try
            {
                IncrementBusyCounter();
                SelectedCountry = NavigationService.GetParameter<Corridor>("SelectedCountry");

                var transferMethod = NavigationServiceParameters.MoneyTransfer.Method;
                IsWalletDetail = StringsHelpers.EqualsCI(transferMethod, "WALLET");

                SelectedWalletProviderName = NavigationServiceParameters.MoneyTransfer.SelectedWalletProviderName;
                SelectedWalletProviderLogoUrl = NavigationServiceParameters.MoneyTransfer.SelectedWalletProviderLogo;

                await GetMoneyTransferFieldsAsync(cancellationToken);

                // Cleared here so that a later reload with no bank chosen is not taken as a return
                // from bank search without a pick.
                NavigationService.AddParameter("IsWesternUnionSelectBank", false);
            }
            catch (Exception ex)
            {
                // Failures are logged with the screen key and exception message before the generic
                // error handler runs.
                var logParams = new Dictionary<string, string>() { { "western_union_screen_title", NavigationKey ?? string.Empty }, { "western_union_screen_error_details", ex?.Message ?? string.Empty } };
                EventTracker?.Log("western_union_screen_errors", logParams);
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // The finally block re-raises the wallet header properties even when loading
                // stopped with an error.
                RaisePropertyChanged(nameof(IsWalletDetail));

                if (!string.IsNullOrWhiteSpace(SelectedWalletProviderName))
                {
                    RaisePropertyChanged(nameof(SelectedWalletProviderName));
                }
                if (!string.IsNullOrWhiteSpace(SelectedWalletProviderName))
                {
                    RaisePropertyChanged(nameof(SelectedWalletProviderLogoUrl));
                }

                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Picking a dropdown option moves forward like Continue but skips ValidateOnContinue and
        /// the busy counter. When UpdateNextLayout reports that the last group is done, the details
        /// are submitted by the same two routes Continue uses.
        /// </summary>
        private async Task ExecuteSelectAcceptingListItemAsyncCommand(DropdownOption selectedItem)
        {
            if (await TaskManager.ExecuteWithCancellationToken(ct => UpdateNextLayout(ct, selectedItem)))
            {
                if (NavigationServiceParameters.MoneyTransfer.IsRemoveBeneficiaryStepEnabled)
                {
                    await TaskManager.ExecuteWithCancellationToken(ct => CreateOrGetBeneficiaryAndProceedAsync(ct));
                }
                else
                {
                    await TaskManager.ExecuteWithCancellationToken(ct => NavigateToReviewScreen(ct));
                }
            }
        }

        /// <summary>
        /// Filters dropdown options by a case-insensitive substring match after lowercasing both
        /// sides. For example, "ban" keeps "Central Bank" and "Bank of Trade" but drops "Credit
        /// Union". Blank or whitespace search text changes nothing.
        /// </summary>
        private Task ExecuteSearchCommandAsync(string searchedField)
        {
            if (string.IsNullOrWhiteSpace(searchedField).Equals(false))
            {
                // Matches are collected into a new list, which is then assigned through the
                // property so the view is notified.
                var filteredFields = new List<DropdownOption>();

                // With no options loaded, a search yields an empty list.
                if (AcceptingValuefields != null)
                {
                    foreach (var field in AcceptingValuefields)
                    {
                        if (field.DisplayValue.ToLower().Contains(searchedField.ToLower()))
                        {
                            filteredFields.Add(field);
                        }
                    }
                }

                FilteredFields = filteredFields;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Requests the field groups for the chosen transfer method id, copies them into _groups
        /// and builds the first group. A null or empty result leaves _groups unset and nothing is
        /// shown; exceptions go to the error handler here and do not reach StartAsync.
        /// </summary>
        async Task GetMoneyTransferFieldsAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                FieldGroups =
                    await _moneyTransferService.GetMoneyTransferFieldsAsync(
                        NavigationServiceParameters.MoneyTransfer.TransferMethod.Id, cancellationToken);

                var groups = new List<FieldGroup>();
                if (FieldGroups != null)
                    groups.AddRange(FieldGroups);

                if (groups != null && groups.Count > 0)
                {
                    _groups = groups;
                    // PrepareInputDetails is async void, but its only await sits in its catch
                    // block, so on success the first group is fully built before this call
                    // returns.
                    PrepareInputDetails(0);
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Validates name and phone, then advances through UpdateNextLayout. Only when that reports
        /// the last group complete are the details posted as a beneficiary or sent for review,
        /// chosen by IsRemoveBeneficiaryStepEnabled.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            string errorMessage = string.Empty;
            try
            {
                IncrementBusyCounter();

                errorMessage = ValidateOnContinue();

                // On a validation failure the dialog is shown and the method returns; the finally
                // block still releases the busy counter and logs the continue event with the
                // message.
                if (!string.IsNullOrEmpty(errorMessage))
                {
                    await _dialogService.ShowAsync(errorMessage, Strings
                        .CTA_OkGotIt, cancellationToken);

                    if (validationMessages != null)
                    {
                        EventTracker?.Log("western_union_screen_errors", validationMessages);
                    }
                    return;
                }

                if (await UpdateNextLayout(cancellationToken))
                {
                    if (NavigationServiceParameters.MoneyTransfer.IsRemoveBeneficiaryStepEnabled)
                    {
                        await CreateOrGetBeneficiaryAndProceedAsync(cancellationToken);
                    }
                    else
                    {
                        await NavigateToReviewScreen(cancellationToken);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are reported to the event tracker only, not passed to
                // ErrorHandler as in the other handlers.
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
                // LogContinueEvent reads _groups at _currentGroupIndex, so it reports the group
                // that is current after any move UpdateNextLayout made.
                LogContinueEvent(SelectedCountry?.Name, errorMessage: errorMessage);
            }
        }

        /// <summary>
        /// Checks the FullName and PhoneNumber details, if present, and returns their messages
        /// joined into one string. The result is empty when both pass or when neither field exists.
        /// validationMessages is rebuilt on each call.
        /// </summary>
        private string ValidateOnContinue()
        {
            string returnMessage = string.Empty;
            string fullNameValidationMessage = string.Empty;
            string phoneNumberValidationMessage = string.Empty;

            validationMessages = new Dictionary<string, string>()
                {
                    {"western_union_screen_title", this.NavigationKey ?? string.Empty}
                };

            if (_details != null)
            {
                var fullName = _details.FirstOrDefault(x => x.FieldCode.EqualsCI("FullName"));
                if (fullName != null)
                {
                    fullNameValidationMessage = ValidateFullName(fullName);
                    if (!string.IsNullOrEmpty(fullNameValidationMessage))
                    {
                        returnMessage = returnMessage + fullNameValidationMessage;
                        validationMessages.Add("FullName", fullName.Value);
                        validationMessages.Add("FullName_validation_message", fullNameValidationMessage);
                    }
                }
                var phoneNumber = _details.FirstOrDefault(x => x.FieldCode.EqualsCI("PhoneNumber"));
                if (phoneNumber != null)
                {
                    phoneNumberValidationMessage = ValidatePhoneNumber(phoneNumber);
                    if (!string.IsNullOrEmpty(phoneNumberValidationMessage))
                    {
                        // A second message goes on a new line only when a first message exists.
                        if (!string.IsNullOrEmpty(returnMessage))
                            returnMessage += "\n" + phoneNumberValidationMessage;
                        else
                            returnMessage = returnMessage + phoneNumberValidationMessage;
                        validationMessages.Add("PhoneNumber", phoneNumber.Value);
                        validationMessages.Add("PhoneNumber_validation_message", phoneNumberValidationMessage);
                        validationMessages.Add("SelectedCountry", this.SelectedCountry.Code2);
                        validationMessages.Add("SelectedWalletProviderName", this.SelectedWalletProviderName);
                    }
                }

                // Two failures become a bulleted list. For example, "A\nB" first becomes "- A\nB",
                // since ^ matches only at the start without multiline mode, and then "- A\n\n- B".
                // A single failure stays unbulleted.
                if (!string.IsNullOrEmpty(fullNameValidationMessage) && !string.IsNullOrEmpty(phoneNumberValidationMessage))
                {
                    returnMessage = Regex.Replace(returnMessage, "^", "- ");
                    returnMessage = Regex.Replace(returnMessage, @"\n", "\n\n" + "- ");
                }
            }
            return returnMessage;
        }

        /// <summary>
        /// Uses only the regex of the first validation rule; other rules and an empty pattern are
        /// ignored. Regex.IsMatch succeeds on a match anywhere in the value, so the pattern needs
        /// its own anchors to check the whole number.
        /// </summary>
        private string ValidatePhoneNumber(InputDetail inputDetailPhoneNumber)
        {
            if (inputDetailPhoneNumber != null && inputDetailPhoneNumber.ValidationRules.Any())
            {
                var regexExpression = inputDetailPhoneNumber.ValidationRules[0].RegexExpression;
                if (!string.IsNullOrEmpty(regexExpression))
                {
                    var regex = new Regex(regexExpression);
                    if (!regex.IsMatch(inputDetailPhoneNumber.Value))
                    {
                        return LocalizationHelpers.GetString("WalletPhoneNumberValidationMessage");
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Splits the name into first, optional middle and last parts and checks lengths in this
        /// order: at least two parts, first and last at least MinLength, first at most 25, last at
        /// most 50, middle at most 24. The first failing rule's message is logged and returned;
        /// success returns an empty string without logging.
        /// </summary>
        private string ValidateFullName(InputDetail detail)
        {
            if (detail == null)
            {
                LogContinueEvent(SelectedCountry?.Name, errorMessage: null);
                return string.Empty;
            }

            // Runs of whitespace collapse to one space before splitting. For example, "Ann   Lee"
            // becomes "Ann Lee". Leading and trailing whitespace is removed.
            var fullName = Regex.Replace(detail.Value, @"\s+", " ").Trim(); // Replace double spaces with a single space
            var nameParts = fullName?.Split(" ");
            if (nameParts == null)
            {
                LogContinueEvent(SelectedCountry?.Name, errorMessage: null);
                return string.Empty;
            }

            // An empty or one-word value yields one part: "" splits to [""] and "Ann" to ["Ann"],
            // and both fail here.
            var nameCount = nameParts.Length;
            if (nameCount <= 1)
            {
                // The message for a missing surname depends on whether a wallet provider is
                // selected.
                var message = string.IsNullOrEmpty(SelectedWalletProviderName) ? LocalizationHelpers.GetString("MT_PersonalDetails_FullNameValidation")
                    : LocalizationHelpers.GetString("WalletNameValidationMessage");
                LogContinueEvent(SelectedCountry?.Name, fullName, message);
                return message;
            }
            string middleName = string.Empty;
            string firstName = nameParts[0];
            string lastName = nameParts[nameCount - 1];

            // Every word between the first and last becomes the middle name, joined by single
            // spaces: "Ann Marie Jo Lee" gives first "Ann", middle "Marie Jo", last "Lee".
            for (int n = 1; n < nameCount - 1; n++)
                middleName = !string.IsNullOrWhiteSpace(middleName) ? middleName + " " + nameParts[n] : nameParts[n] ?? "";

            // MinLength comes from the detail built in PrepareInputDetails, so it follows the
            // field's validation rules or the bank's limits.
            if (firstName.Length < detail.MinLength || lastName.Length < detail.MinLength)
            {
                var message = LocalizationHelpers.GetString("MT_PersonalDetails_MinChars_Validation_Message");
                LogContinueEvent(SelectedCountry?.Name, fullName, message);
                return message;
            }
            if (firstName.Length > 25)
            {
                var message = LocalizationHelpers.GetString("MT_PersonalDetails_FirstName_MaxChars_Validation_Message");
                LogContinueEvent(SelectedCountry?.Name, fullName, message);
                return message;
            }
            if (lastName.Length > 50)
            {
                var message = LocalizationHelpers.GetString("MT_PersonalDetails_LastName_MaxChars_Validation_Message");
                LogContinueEvent(SelectedCountry?.Name, fullName, message);
                return message;
            }
            //middle name is optional
            if (!string.IsNullOrWhiteSpace(middleName) && middleName.Length > 24)
            {
                var message = LocalizationHelpers.GetString("MT_PersonalDetails_MiddleName_MaxChars_Validation_Message");
                LogContinueEvent(SelectedCountry?.Name, fullName, message);
                return message;
            }
            return string.Empty;
        }

        /// <summary>
        /// Sends two analytics events per call: one with country, name and error, and one adding
        /// the current group's UniqueId, header title and a status. It reads _groups at
        /// _currentGroupIndex, so the groups must already be loaded.
        /// </summary>
        void LogContinueEvent(string countryName, string beneficiciaryName = null, string errorMessage = null)
        {
            var continueTapParams = new Dictionary<string, string>
                {
                    {"Country Selected", countryName ?? string.Empty},
                    {"Beneficiary Name", beneficiciaryName ?? string.Empty},
                    {"Error Message", errorMessage ?? string.Empty}
                };
            EventTracker?.Log("v2_transfer_personal_details_next", continueTapParams);

            // Status is "fail" whenever errorMessage is non-blank.
            var status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";

            var logParams = new Dictionary<string, string>
            {
                ["ScreenName"] = _groups[_currentGroupIndex].UniqueId, // current screen unique id
                ["Screen Title"] = _groupHeaderTitle,
                ["Country Selected"] = countryName ?? string.Empty,
                ["Beneficiary Name"] = beneficiciaryName ?? string.Empty,
                ["Error Message"] = errorMessage ?? string.Empty,
                ["Status"] = status ?? string.Empty
            };
            EventTracker?.Log("v3_mt_continue_button_submit", logParams);
        }

        /// <summary>
        /// Looks up the bank branch for an IFSC code and turns it into SelectedBankDetails, also
        /// stored as the "SelectedBank" navigation parameter. Returns false, keeping the user on
        /// the current group, when the lookup finds nothing (after an error dialog) or throws
        /// (after the error handler); otherwise true.
        /// </summary>
        async Task<bool> SetBankDetailsFromIFSCCode(string iFSCCode, CancellationToken cancellationToken)
        {
            try
            {
                var bankBranch = await _moneyTransferService.GetBankBranchByIFSCCodeAsync(iFSCCode, cancellationToken);

                if (bankBranch == null)
                {
                    _ = Errors.IFSCCodeNotExists;
                    await _dialogService.ShowErrorAsync(
                                        LocalizationHelpers.GetError("IFSCCodeNotExists", true),
                                         cancellationToken
);
                    return false;
                }

                // The branch goes into the navigation parameter store under "BankBranchFromIFSC"
                // and is read back from there, so later screens can find it under that key.
                NavigationService.AddParameter("BankBranchFromIFSC", bankBranch);
                var MTBankBranchFromIFSC =
                    NavigationService.GetParameter<MoneyTransferBankBranchFromIFSC>("BankBranchFromIFSC");

                if (MTBankBranchFromIFSC != null)
                {
                    // Only limits, id, name, logo and limit type are copied; other
                    // MoneyTransferBank members stay as its constructor sets them.
                    SelectedBankDetails = new MoneyTransferBank
                    {
                        AccountNumberLimits = MTBankBranchFromIFSC.AccountNumberLimits,
                        Id = MTBankBranchFromIFSC.BankId,
                        Name = MTBankBranchFromIFSC.BankName,
                        LogoUrl = MTBankBranchFromIFSC.BankLogoUrl,
                        AccountNumberLengthLimitType = MTBankBranchFromIFSC.AccountNumberLengthLimitType
                    };
                }

                if (SelectedBankDetails != null)
                {
                    NavigationService.AddParameter("SelectedBank", SelectedBankDetails);
                }
                return true;
            }
            catch (Exception exception)
            {
                await ErrorHandler.HandleErrorAsync(exception, cancellationToken);
                return false;
            }
        }

        /// <summary>
        /// Commits the current group's details and decides what comes next. Returns true only when
        /// the current group is the last in _groups or is null, which tells the caller to submit;
        /// every move to another group or screen, and every failed lookup, returns false.
        /// </summary>
        private async Task<bool> UpdateNextLayout(CancellationToken cancellationToken, DropdownOption selectedItem = null)
        {
            var submitParams = new Dictionary<string, string>
            {
                {"western_union_screen_title", _groups[_currentGroupIndex]?.Title ?? string.Empty }
            };
            EventTracker?.Log("western_union_next_submit", submitParams);

            // Entered values are copied into the group's fields first, because the IFSC lookup,
            // later rebuilds and the final request read SelectedValue, not Details.
            UpdateFieldGroupValue(selectedItem);

            // A group whose title contains "ifsc" in any case is the IFSC step: its first input
            // field's value is looked up, and a failed lookup keeps the user on this group.
            if (_groups[_currentGroupIndex]?.Title?.Contains("ifsc", StringComparison.InvariantCultureIgnoreCase) == true &&
                (_groups[_currentGroupIndex]?.InputFields.Any() ?? false))
            {
                var isBankFound = await SetBankDetailsFromIFSCCode(_groups[_currentGroupIndex]?.InputFields[0].SelectedValue, cancellationToken);
                if (isBankFound.Equals(false))
                    return false;
            }

            // Outside the "IN" corridor, a group whose only navigation row leads to
            // MoneyTransferSearchBank jumps to bank search on Continue. The current index first
            // moves to the row's target group, which records this group's Id as LastGroupFieldId,
            // so reload shows that group after a bank is picked and Back can return here.
            if (SelectedCountry != null && !SelectedCountry.Code2.EqualsCI("IN") &&
                NavigationFields.Count == 1 && NavigationFields[0].NavigationKey.EqualsCI("MoneyTransferSearchBank"))
            {
                // NextFieldGroupId is a group Id, not a position, and the loop converts it. With
                // group Ids [10, 20, 30] and NextFieldGroupId 30, count ends at 2. An Id no group
                // has leaves count equal to _groups.Count, and the indexing below then throws.
                var nextIndex = Convert.ToInt32(NavigationFields[0].NextFieldGroupId);
                var count = 0;
                foreach (var item in _groups)
                {
                    if (item.Id == nextIndex)
                        break;

                    count++;
                }
                nextIndex = count;

                int currentId = _groups[_currentGroupIndex].Id;

                _currentGroupIndex = nextIndex;
                _groups[_currentGroupIndex].LastGroupFieldId = currentId;

                // The row's key is already known to be MoneyTransferSearchBank here, so the second
                // branch runs: it clears GwContent, sets the select-bank flag read by
                // ExecuteReloadAsync, and opens bank search unless LoadMTStoriesIfEligible returns
                // true.
                if (string.IsNullOrWhiteSpace(NavigationFields[0]?.NavigationKey) && NavigationFields[0]?.NextFieldGroupId > 0)
                {
                    PrepareInputDetails(_currentGroupIndex);

                    if (_currentGroupIndex > 0)
                        await MoneyTransferHelpers.LoadMTStoriesIfEligible(_groups[_currentGroupIndex]?.GwIdentifier);
                }
                else if (!string.IsNullOrWhiteSpace(NavigationFields[0]?.NavigationKey))
                {
                    UpdateGwContent(-1);

                    if (NavigationFields[0]?.NavigationKey.EqualsCI("MoneyTransferSearchBank") == true)
                    {
                        UpdateMTStoriesIdentifier("AddBeneficiary_SearchBank");
                    }

                    NavigationService.AddParameter("IsWesternUnionSelectBank", true);
                    if (await MoneyTransferHelpers.LoadMTStoriesIfEligible("AddBeneficiary_SearchBank")) return false;
                    await NavigateToAsync(NavigationFields[0]?.NavigationKey);
                }

                // Returning false keeps the caller from submitting while bank search is open.
                return false;
            }

            // When this is not the last group, the next group is the target of the first
            // navigation row whose FieldType is "CTA". The two branches test AcceptingValuefields
            // differently but pick the row the same way, so together they apply whenever the group
            // has NavigationFields.
            if (_currentGroupIndex < _groups.Count - 1 && _groups[_currentGroupIndex] != null)
            {
                int? nextFieldGroupId = 0;
                if (_groups[_currentGroupIndex].NavigationFields != null && (AcceptingValuefields == null || AcceptingValuefields.Count == 0))
                {
                    foreach (var navigationField in _groups[_currentGroupIndex].NavigationFields)
                    {
                        if (navigationField.FieldType == "CTA")
                        {
                            nextFieldGroupId = navigationField.NextFieldGroupId;
                            break;
                        }
                    }
                }
                else if (_acceptingValuefields != null && _acceptingValuefields.Count > 0 && _groups[_currentGroupIndex].NavigationFields != null)
                {
                    foreach (var navigationField in _groups[_currentGroupIndex].NavigationFields)
                    {
                        if (navigationField.FieldType == "CTA")
                        {
                            nextFieldGroupId = navigationField.NextFieldGroupId;
                            break;
                        }
                    }
                }

                // A null or zero CTA target leaves the user on the same group with Continue
                // disabled.
                if (nextFieldGroupId > 0)
                {
                    var nextGrpIndex = Convert.ToInt32(nextFieldGroupId);
                    var inc = 0;
                    foreach (var item in _groups)
                    {
                        if (item.Id == nextGrpIndex)
                            break;

                        inc++;
                    }
                    nextGrpIndex = inc;
                    // Cleared before the next group is built, because PrepareInputDetails replaces
                    // this list only when the new group has dropdown options.
                    if (_acceptingValuefields != null)
                        _acceptingValuefields.Clear();

                    // The next group is built before _currentGroupIndex moves, since
                    // PrepareInputDetails takes the index explicitly; LastGroupFieldId is set
                    // afterwards from the old group's Id so Back can find it.
                    PrepareInputDetails(nextGrpIndex);

                    await MoneyTransferHelpers.LoadMTStoriesIfEligible(_groups[nextGrpIndex]?.GwIdentifier);

                    var currentId = _groups[_currentGroupIndex].Id;
                    _currentGroupIndex = nextGrpIndex;
                    _groups[_currentGroupIndex].LastGroupFieldId = currentId;
                }
                // Continue is forced off after a move, replacing the value PrepareInputDetails
                // just computed.
                CanContinue = false;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies each detail's Value into every field of the current group that has the same
        /// FieldCode, compared case-sensitively.
        /// </summary>
        private void UpdateFieldGroupValue(DropdownOption selectedItem)
        {
            if (!_details.Any())
                return;

            foreach (var detail in _details)
            {
                // On iOS, spaces are removed from account and IBAN values before copying; the
                // detail's own Value is changed as well, so the compact form is what gets stored
                // and submitted.
                if (Globals.DevicePlatform == DevicePlatform.iOS && !string.IsNullOrWhiteSpace(detail.FieldCode))
                {
                    if (detail.FieldCode.Equals("AccountNumber") || detail.FieldCode.Equals("IBAN") || detail.FieldCode.Equals("AccountNumberOrIBAN"))
                    {
                        detail.Value = detail.Value.Replace(" ", "");
                    }
                }

                if (_groups[_currentGroupIndex]?.InputFields.Any() ?? false)
                {
                    foreach (var field in _groups[_currentGroupIndex]?.InputFields)
                    {
                        if (field.FieldCode.Equals(detail.FieldCode))
                        {
                            field.SelectedValue = detail.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds the submit request from the fields of every group, not just visited ones, so
        /// fields cleared by Back or never reached are sent with their current SelectedValue,
        /// possibly null. It also stores the groups and bank in NavigationServiceParameters for
        /// later screens.
        /// </summary>
        async Task<PostBeneficiaryRequest> GetPostBeneficiaryRequest(CancellationToken cancellationToken)
        {
            NavigationServiceParameters.MoneyTransfer.MoneyTransferInputFields = _groups;
            NavigationServiceParameters.SelectedBankDetials = SelectedBankDetails;

            var beneficarySummaries = new List<SubmittedField>();

            if (_groups.Any())
            {
                foreach (var group in _groups)
                {
                    if (group.InputFields != null)
                    {
                        foreach (var field in group.InputFields)
                        {
                            beneficarySummaries.Add(new SubmittedField
                            {
                                FieldCode = field.FieldCode,
                                FieldValue = field.SelectedValue
                            });
                        }
                    }
                }
            }

            // Bank and branch choices made on other screens are appended as extra fields with the
            // codes "BankId" and "BranchId".
            if (SelectedBankDetails != null)
            {
                beneficarySummaries.Add(new SubmittedField
                {
                    FieldCode = "BankId",
                    FieldValue = SelectedBankDetails.Id.ToString()
                });
            }

            var bankBranch =
                NavigationService.GetParameter<MoneyTransferBankBranch>("MoneyTransferSearchBankBranch");

            if (bankBranch != null)
            {
                beneficarySummaries.Add(new SubmittedField
                {
                    FieldCode = "BranchId",
                    FieldValue = bankBranch.Id.ToString()
                });
            }

            // The profile is fetched once and then kept for later requests.
            if (_userProfile == null)
            {
                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            }

            var userIdentifier = string.Empty;

            // Without a cached profile the request carries an empty UserId.
            if (_userProfile != null)
            {
                userIdentifier = _userProfile.Id;
            }

            return new PostBeneficiaryRequest
            {
                UserId = userIdentifier,
                MoneyTransferMethodId = NavigationServiceParameters.MoneyTransfer.TransferMethod.Id,
                MoneyTransferReasonId = 8,
                SubmittedFields = beneficarySummaries,
            };
        }

        /// <summary>
        /// Interprets the message of a failed submit. True means the error is dealt with and the
        /// caller skips ErrorHandler: for "UserBlocked", or for a duplicate beneficiary or account
        /// number on a bank transfer when a matching saved beneficiary is found and opened. Any
        /// other case returns false.
        /// </summary>
        async Task<bool> HandleExistingBankBeneficiaryErrorAsync(string errorMessage, CancellationToken cancellationToken)
        {
            // Runs before any check, so input detail parameters are removed for every error
            // message, including those that return false.
            NavigationHelpersCore.DeleteInputDetailsFromNavigationParameters(NavigationService, Details);

            if (errorMessage.EqualsCI("UserBlocked"))
            {
                return true;
            }

            var transferMethod = NavigationServiceParameters.MoneyTransfer.Method ?? string.Empty;

            // The PK corridor reads the account from the AccountNumberOrIBAN field; others read
            // AccountNumber.
            var accountNumber = SelectedCountry?.Code2.EqualsCI("PK") == true
                ? MoneyTransferHelpers.GetDetailValueForDynamicFields(Details, "AccountNumberOrIBAN")
                : MoneyTransferHelpers.GetDetailValueForDynamicFields(Details, "AccountNumber");

            if ((errorMessage.EqualsCI("BeneficiaryAlreadyExists") ||
                errorMessage.EqualsCI("AccountNumberAlreadyExists")) &&
                transferMethod.EqualsCI("BANKTRANSFER"))
            {
                var existing = GetIntendedBeneficiaryByAccountNumber(accountNumber);

                if (existing != null)
                {
                    await NavigateToBeneficiarySendMoneyAsync(cancellationToken, existing);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Used when the beneficiary step is kept: sends the request for server validation, stores
        /// the returned review data and opens the next screen. Errors are first offered to
        /// HandleExistingBankBeneficiaryErrorAsync.
        /// </summary>
        private async Task NavigateToReviewScreen(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                var request = await GetPostBeneficiaryRequest(cancellationToken);
                var reviewScreenDetails =
                    await _moneyTransferService.ValidateBeneficiaryDetailsAsync(request, cancellationToken);

                var transferMethod = NavigationServiceParameters.MoneyTransfer.Method ?? string.Empty;
                var method = SelectedCountry?.MoneyTransferMethods?.FirstOrDefault(x => StringsHelpers
                    .EqualsCI(x.MoneyTransferMethodType, transferMethod));

                // A null response leaves any review data stored earlier in place.
                if (reviewScreenDetails != null)
                {
                    //set review screen data
                    NavigationServiceParameters.MoneyTransfer.MoneyTransferReviewDetails = reviewScreenDetails;
                }

                // A method carrying the flag tested here, with the global compliance switch on,
                // goes to the reasons screen instead of the review screen.
                if ((method?.IsWesternUnion ?? false) && Globals.MoneyTransfer.WUComplianceChangesEnabled)
                {
                    await NavigateToAsync("MoneyTransferReasons", NavigationLink.Simple);
                    return;
                }

                // When LoadMTStoriesIfEligible returns true for the review identifier, this method
                // ends without opening the review screen itself.
                var mtAddBenefReviewScreenEnabled =
                    await MoneyTransferHelpers.LoadMTStoriesIfEligible("AddBeneficiary_Review");
                if (mtAddBenefReviewScreenEnabled)
                    return;

                await NavigateToAsync("MoneyTransferBeneficiaryReview", NavigationLink.Simple);
            }
            catch (Exception ex)
            {
                if (await HandleExistingBankBeneficiaryErrorAsync(ex.Message, cancellationToken))
                    return;

                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Finds the first saved bank-transfer beneficiary whose country code, bank name and
        /// account number all equal the current ones, ignoring case. Returns null when the
        /// "ExistingBeneficiaries" parameter is missing, no bank name is selected, the account
        /// number is blank, or nothing matches.
        /// </summary>
        MoneyTransferBeneficiary GetIntendedBeneficiaryByAccountNumber(string accountNumber)
        {
            MoneyTransferBeneficiary existing = null;

            var beneficiaries = NavigationService.GetParameter<List<MoneyTransferBeneficiary>>("ExistingBeneficiaries");
            if (beneficiaries == null) return existing;

            var bankName = SelectedBankDetails?.Name ?? string.Empty;

            if (string.IsNullOrWhiteSpace(bankName)) return null;

            foreach (var b in beneficiaries)
            {
                if (StringsHelpers.EqualsCI(b.TransferMethod, "BANKTRANSFER"))
                {
                    var beneficiaryAccNumber = b.BankDetails?.AccountNumber ?? string.Empty;

                    if (!string.IsNullOrWhiteSpace(accountNumber) &&
                        !string.IsNullOrWhiteSpace(beneficiaryAccNumber) &&
                        SelectedCountry != null &&
                        StringsHelpers.EqualsCI(SelectedCountry.Code2, b.CountryCode2) &&
                        StringsHelpers.EqualsCI(bankName, b.BankDetails.BankName) &&
                        StringsHelpers.EqualsCI(accountNumber, beneficiaryAccNumber)
                        )
                    {
                        existing = b;
                        break;
                    }
                }
            }
            return existing;
        }

        /// <summary>
        /// Used when the beneficiary step is removed: posts the beneficiary and routes on its
        /// status. "Failed" opens the info screen for a beneficiary check; "Approved", "Pending" or
        /// sub-status "WaitingForRMTProfileCreation" updates defaults and opens send money; any
        /// other status navigates nowhere.
        /// </summary>
        async Task CreateOrGetBeneficiaryAndProceedAsync(CancellationToken cancellationToken)
        {
            string errorMessage = string.Empty;
            try
            {
                // Repeats the callers' flag check, so a direct call with the flag off does nothing
                // but the logging in finally.
                if (!NavigationServiceParameters.MoneyTransfer.IsRemoveBeneficiaryStepEnabled)
                {
                    return;
                }

                var request = await GetPostBeneficiaryRequest(cancellationToken);
                var beneficiary = await _moneyTransferService.PostAddMoneyTransferBeneficiaryAsync(request, cancellationToken);
                // The refresh flag is set as soon as the post returns, before the response is
                // examined.
                Globals.IsMTBeneficiariesForceRefreshRequired = true;

                if (beneficiary == null)
                {
                    // This fixed message goes to the generic error handler and also makes the
                    // finally block log a fail status.
                    errorMessage = "[FE]NullBeneficiaryPOSTResponse";
                    await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, new Dictionary<string, string>()
                    {
                        {"error", errorMessage },
                    }, true);
                    return;
                }

                if (beneficiary.Status.EqualsCI("Failed"))
                {
                    // The status text itself becomes the logged error, so the event is marked as
                    // fail.
                    errorMessage = beneficiary.Status;
                    NavigationServiceParameters.MoneyTransfer.InfoType = MoneyTransferInfoTypes.BenificiaryCheck;
                    await NavigateToAsync("MoneyTransferInfo", NavigationLink.Simple);
                }
                else

                if (beneficiary.Status.EqualsCI("Approved") || beneficiary.Status.EqualsCI("Pending") || beneficiary.SubStatus.EqualsCI("WaitingForRMTProfileCreation"))
                {
                    await MoneyTransferHelpers.UpdateBeneficiarySmartDefaultAsync(beneficiary, cancellationToken);
                    await NavigateToBeneficiarySendMoneyAsync(cancellationToken, beneficiary);
                    //Update MT international beneficiary count locally.
                    await MoneyTransferHelpers.UpdateMTInternationalBeneficiaryCountLocally(cancellationToken);
                }
            }
            catch (Exception ex)
            {
                if (await HandleExistingBankBeneficiaryErrorAsync(ex.Message, cancellationToken))
                    return;

                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                // Runs on every exit; the logged status is fail only when errorMessage was set
                // above.
                LogMoneyTransferBeneficiary(SelectedCountry?.Name, NavigationServiceParameters.MoneyTransfer.Method, errorMessage);
                // The elapsed time since AddBeneficiaryStartTime is logged once, in seconds, and
                // the start time is cleared so later calls skip this. A start 42.5 seconds earlier
                // logs a TotalSeconds of 42.5.
                if (Globals.MoneyTransfer.AddBeneficiaryStartTime != null)
                {
                    var timeDiff = DateTime.Now.Subtract(Globals.MoneyTransfer.AddBeneficiaryStartTime.Value);
                    var logParams = new Dictionary<string, string>()
                    {
                        {  "Time", Convert.ToString(timeDiff.TotalSeconds) }
                    };
                    EventTracker?.Log("v2_benef_addition_time", logParams);

                    Globals.MoneyTransfer.AddBeneficiaryStartTime = null; //reset event start time
                }
            }
        }

        /// <summary>
        /// Clears beneficiary navigation parameters, then opens send money for an approved, pending
        /// or waiting beneficiary, passing its corridor and the beneficiary as parameters; any
        /// other status returns to MoneyTransferMain.
        /// </summary>
        private async Task NavigateToBeneficiarySendMoneyAsync(CancellationToken cancellationToken, MoneyTransferBeneficiary beneficiary)
        {
            // Runs after the request was built, so the branch parameter it deletes has already
            // been submitted.
            ClearOldBeneficiaryDetails();

            if (beneficiary.Status.EqualsCI("Approved") || beneficiary.Status.EqualsCI("Pending") || beneficiary.SubStatus.EqualsCI("WaitingForRMTProfileCreation"))
            {
                var countries = await _moneyTransferService.GetMoneyTransferCorridorsAsync(cancellationToken);
                // The corridor is matched by exact, case-sensitive Code2 equality; with no match,
                // null is stored as the selected country.
                var country = countries.FirstOrDefault(c => c.Code2 == beneficiary.CountryCode2);

                NavigationService.AddParameter("SelectedCountry", country);
                NavigationService.AddParameter("SelectedBeneficiary", beneficiary);

                var mtRateScreenEnabled = await MoneyTransferHelpers.LoadMTStoriesIfEligible("MoneyTransfer_SendMoney");
                if (mtRateScreenEnabled)
                    return;

                await NavigateToAsync("MoneyTransferRateSendMoney", NavigationLink.Simple);
            }
            else
            {
                await NavigateToAsync("MoneyTransferMain", NavigationLink.Simple);
            }
        }

        /// <summary>
        /// Logs the add-beneficiary outcome with country and transfer type; status is fail whenever
        /// errorMessage is non-blank.
        /// </summary>
        private void LogMoneyTransferBeneficiary(string countryName, string transferType, string errorMessage)
        {
            var eventName = "v2_transfer_benef_add_acc_no";
            var status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
            var eventParams = new Dictionary<string, string>
            {
                {"Country Selected", countryName ?? string.Empty},
                {"Transfer Type", transferType ?? string.Empty },
                {"Status", status},
                {"Error Message", errorMessage ?? string.Empty},
            };
            EventTracker?.Log(eventName, eventParams);
        }

        /// <summary>
        /// Deletes the per-beneficiary navigation parameters so values from this entry are not read
        /// by the next flow.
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
        }

        /// <summary>
        /// Decides whether Continue is enabled. Details are checked in list order and the first
        /// failing rule ends the check with false. A PK account or IBAN field, or an AccountNumber
        /// field with bank limits, decides the result outright, so details after it are not
        /// checked. If every detail passes, the result is true.
        /// </summary>
        private void SetCanContinue()
        {
            if (IsBusy)
            {
                this.CanContinue = false;
                return;
            }

            if (this.Details == null)
            {
                this.CanContinue = false;
                return;
            }

            if (this._inputDetailsValidator == null)
            {
                this.CanContinue = true;
                return;
            }

            foreach (var item in this.Details)
            {
                // A mandatory detail with a blank value blocks Continue; optional blank details go
                // on to the remaining rules.
                if ((string.IsNullOrWhiteSpace(item.Value)))
                {
                    if (item.IsMandatory.Equals(true))
                    {
                        this.CanContinue = false;
                        return;
                    }
                }

                if (string.IsNullOrWhiteSpace(item.Value).Equals(false) &&
                    item.Value.Length == 0)
                {
                    if (item.IsMandatory.Equals(true))
                    {
                        this.CanContinue = false;
                        return;
                    }
                }

                // With a bank chosen in the PK corridor, the value without spaces must be exactly
                // 24 characters when it starts with a letter, or between the detail's MinLength
                // and 24 otherwise. With MinLength 10, "1234 5678 90" (10 digits) passes, while a
                // 20-character value starting with a letter fails.
                if (SelectedBankDetails != null && SelectedCountry.Code2.EqualsCI("PK"))
                {
                    if (item.FieldCode.Equals("AccountNumberOrIBAN") || item.FieldCode.Equals("IBAN"))
                    {
                        var accountNumberOrIban = item.Value;
                        var inputFieldLength = accountNumberOrIban?.Replace(" ", "")?.Length;

                        if (!string.IsNullOrWhiteSpace(accountNumberOrIban) &&
                                          // for text input field should be 24 characters
                                          inputFieldLength >=
                                          (char.IsLetter(accountNumberOrIban[index: 0]) ? PK_IBAN_LENGTH : item.MinLength) &&
                                          inputFieldLength <= PK_IBAN_LENGTH)
                        {
                            this.CanContinue = true;
                            return;
                        }

                        this.CanContinue = false;

                        return;
                    }
                }

                // An AccountNumber field with bank limits must match them. With
                // AccountNumberLimits ["10", "16"], Exact accepts only lengths 10 or 16 and Range
                // accepts any length from 10 to 16, so a 12-digit value passes only under Range.
                // Any other limit type fails.
                if (SelectedBankDetails != null &&
                    SelectedBankDetails.AccountNumberLimits.Any() && item.FieldCode.Equals("AccountNumber"))
                {
                    var value = item.Value;
                    int inputFieldLength = value.Replace(" ", "").Length;

                    var isValid = false;
                    
                    if (SelectedBankDetails.AccountNumberLengthLimitType == AccountNumberLengthLimitType.Exact) //exact
                    {
                        if (!string.IsNullOrWhiteSpace(
                            SelectedBankDetails.AccountNumberLimits.FirstOrDefault(item =>
                                    item == inputFieldLength.ToString())
                            ))
                        {
                            isValid = true;
                        }
                    }
                    else if (SelectedBankDetails.AccountNumberLengthLimitType == AccountNumberLengthLimitType.Range) //range
                    {
                        var numOfAccountNumberLimits = SelectedBankDetails.AccountNumberLimits;

                        // first is min and last is max
                        var highestMax = Convert.ToInt32(numOfAccountNumberLimits[numOfAccountNumberLimits.Count - 1]);
                        var lowestMin = Convert.ToInt32(numOfAccountNumberLimits.First());

                        // and if the field length is within the range then we can continue
                        if (inputFieldLength >= lowestMin &&
                            inputFieldLength <= highestMax)
                            isValid = true;
                    }
                    if (isValid)
                    {
                        this.CanContinue = true;
                        return;
                    }
                    else
                    {
                        this.CanContinue = false;
                        return;
                    }
                }

                // Every other detail is judged by the validator's CheckRule.
                if (_inputDetailsValidator.CheckRule(item).Equals(false))
                {
                    this.CanContinue = false;
                    return;
                }
            }

            this.CanContinue = true;
        }

        /// <summary>
        /// Reads choices passed back through navigation parameters. A chosen bank that still needs
        /// a branch opens branch search; otherwise the current group is rebuilt with the bank's
        /// limits. With no bank but the select-bank flag set, the user returned from bank search
        /// without a pick, so the form goes back one group and the flag is cleared.
        /// </summary>
        protected override async Task ExecuteReloadAsync(CancellationToken cancellationToken)
        {
            try
            {
                SelectedBankDetails = NavigationService.GetParameter<MoneyTransferBank>("SelectedBank");

                if (SelectedBankDetails != null)
                {
                    var searchedMoneyTransferBankBranch =
                        NavigationService.GetParameter<MoneyTransferBankBranch>("MoneyTransferSearchBankBranch");

                    // Branch search opens only when the bank needs a branch, none is in the
                    // parameters yet, and isBankSelected is clear.
                    if (SelectedBankDetails != null &&
                        SelectedBankDetails.RequiresBranch &&
                        searchedMoneyTransferBankBranch == null && !isBankSelected)
                    {
                        if (Globals.DevicePlatform == DevicePlatform.Android)
                        { //for android bank branch select loops continually so this fixed
                            isBankSelected = true;
                        }

                        UpdateGwContent(-1);

                        UpdateMTStoriesIdentifier("AddBeneficiary_SearchBankBranch");
                        string destinationKey = "MoneyTransferSearchBankBranch";

                        NavigationService.AddParameter("IsWesternUnionSelectBank", true);
                        if (await MoneyTransferHelpers.LoadMTStoriesIfEligible("AddBeneficiary_SearchBankBranch"))
                            return;

                        await NavigateToAsync(destinationKey);
                    }
                    else
                    {
                        // On Android this branch also clears isBankSelected; if a branch is still
                        // required and missing, it returns without rebuilding the group or
                        // reopening branch search.
                        if (Globals.DevicePlatform == DevicePlatform.Android)
                        {
                            isBankSelected = false;
                            if (SelectedBankDetails.RequiresBranch && searchedMoneyTransferBankBranch == null)
                                return;
                        }

                        // Rebuilding applies the bank's AccountNumberLimits to the AccountNumber
                        // detail and re-raises SelectedBankDetails.
                        PrepareInputDetails(this.CurrentGroupIndex);
                    }
                }
                else if (NavigationService.GetParameter<bool>("IsWesternUnionSelectBank"))
                {
                    await ExecuteGoPreviousGroupAsyncCommand();
                    NavigationService.AddParameter("IsWesternUnionSelectBank", false);
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }

        /// <summary>
        /// Handles a tap on a navigation row. The row's NextFieldGroupId moves the current group
        /// when some group has that Id. A row without a NavigationKey then shows that group; a row
        /// with a key leaves the form for that screen, with the current group already moved so the
        /// reload shows it afterwards.
        /// </summary>
        async Task ExecuteSelectNavigationOptionAsyncCommand(NavigationField navigationField)
        {
            try
            {
                if (_groups != null)
                {
                    var logParams = new Dictionary<string, string>
                    {
                        ["ScreenName"] = _groups[_currentGroupIndex].UniqueId, // current screen unique id
                        ["Screen Title"] = _groupHeaderTitle,
                        ["Source"] = navigationField?.Title,
                    };
                    EventTracker?.Log("v3_mt_list_item_selected", logParams);

                    var nextIndex = Convert.ToInt32(navigationField?.NextFieldGroupId);
                    var count = 0;
                    foreach (var item in _groups)
                    {
                        if (item.Id == nextIndex)
                            break;

                        count++;
                    }
                    nextIndex = count;

                    int currentId = _groups[_currentGroupIndex].Id;

                    // An Id that matches no group leaves count at _groups.Count, and the current
                    // group stays unchanged.
                    if (nextIndex < _groups.Count)
                    {
                        _currentGroupIndex = nextIndex;
                        _groups[_currentGroupIndex].LastGroupFieldId = currentId;
                    }

                    if (string.IsNullOrWhiteSpace(navigationField?.NavigationKey) && navigationField?.NextFieldGroupId > 0)
                    {
                        PrepareInputDetails(_currentGroupIndex);
                        await MoneyTransferHelpers.LoadMTStoriesIfEligible(_groups[_currentGroupIndex]?.GwIdentifier);
                    }
                    else if (!string.IsNullOrWhiteSpace(navigationField?.NavigationKey))
                    {
                        UpdateGwContent(-1);

                        if (navigationField.NavigationKey.EqualsCI("MoneyTransferSearchBank"))
                        {
                            UpdateMTStoriesIdentifier("AddBeneficiary_SearchBank");
                            // Choosing a new bank clears every AccountNumber value in all groups,
                            // since account length limits come from the bank.
                            foreach (var group in _groups)
                            {
                                if (group.InputFields.Any())
                                {
                                    foreach (var field in group.InputFields)
                                    {
                                        if (field.FieldCode.Equals("AccountNumber"))
                                        {
                                            field.SelectedValue = string.Empty;
                                        }
                                    }
                                }
                            }
                        }

                        NavigationService.AddParameter("IsWesternUnionSelectBank", true);
                        if (await MoneyTransferHelpers.LoadMTStoriesIfEligible("AddBeneficiary_SearchBank"))
                            return;
                        await NavigateToAsync(navigationField?.NavigationKey);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are handed to ErrorHandler through the task manager with its own
                // cancellation token.
                await TaskManager.ExecuteWithCancellationToken(ct =>
                  ErrorHandler.HandleErrorAsync(ex, ct)
                );
            }
        }

        /// <summary>
        /// Goes back to the group whose Id equals the current group's LastGroupFieldId, or to the
        /// first group if none has it. On the first group nothing moves, though the dropdown
        /// options are still cleared.
        /// </summary>
        Task ExecuteGoPreviousGroupAsyncCommand()
        {
            if (EnumerableHelpers.Any(_groups, null) is false)
            {
                return Task.CompletedTask;
            }

            if (_acceptingValuefields != null)
                _acceptingValuefields.Clear();

            if (_currentGroupIndex > 0)
            {
                var prevIndex = 0;
                for (int i = 0; i < _groups.Count; i++)
                {
                    if (_groups[i].Id == _groups[_currentGroupIndex].LastGroupFieldId)
                    {
                        prevIndex = i;
                        break;
                    }
                }
                // The GwContent that PrepareInputDetails just built is cleared straight after, so
                // no walkthrough content is shown after going back.
                PrepareInputDetails(prevIndex);
                UpdateGwContent(-1);
                _currentGroupIndex = prevIndex;

                // Values of every group after the target are dropped, so going forward again
                // starts those groups empty.
                ClearPreviouslyVisitedScreenInputDetails(prevIndex);
                SetCanContinue();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Going back to index 1 of five groups sets SelectedValue to null in groups 2, 3 and 4;
        /// earlier groups keep their values.
        /// </summary>
        private void ClearPreviouslyVisitedScreenInputDetails(int index)
        {
            if (_groups.Any() is false)
            {
                return;
            }

            for (var i = index + 1; i < _groups.Count; i++)
            {
                var group = _groups[i];
                if (group?.InputFields is not null)
                {
                    foreach (var field in group.InputFields)
                    {
                        field.SelectedValue = null;
                    }
                }
            }
        }

        /// <summary>
        /// Builds the on-screen state for one group: Details from its input fields, the navigation
        /// rows, GwContent and its anchors, the banner index and the MTStories identifier. It then
        /// logs a screen load and re-evaluates CanContinue. Errors are logged and passed to the
        /// error handler.
        /// </summary>
        async void PrepareInputDetails(int groupIndex)
        {
            try
            {
                if (_groups == null || _groups[groupIndex] == null) return;

                // The same list instance is reused and cleared, so anything holding Details sees
                // it refilled in place.
                if (_details == null) _details = new List<InputDetail>();

                _details.Clear();

                BannerIndex = groupIndex;

                UpdateGwContent(groupIndex, NavigationServiceParameters.MoneyTransfer.IsInMTGuidedWalkthrough);

                UpdateMTStoriesIdentifier(_groups[groupIndex].GwIdentifier);

                if (_groups != null && _groups[groupIndex].InputFields != null)
                {
                    _groupHeaderTitle = _groups[groupIndex]?.Title;

                    if (_groups[groupIndex].InputFields.Any())
                    {
                        foreach (var field in _groups[groupIndex].InputFields)
                        {
                            //default values
                            var digitType = InputFieldDigitType.Default;
                            // A field without rules or limits keeps MinLength and MaxLength of 1.
                            var minLength = 1;
                            var maxLength = 1;
                            var forceUppercase = false;
                            var digits = false;
                            var space = false;
                            var latinLetters = false;

                            if (field.ValidationRules.Any())
                            {
                                // Each call replaces the field's AccountNumberLimits with the
                                // positive Min and Max of every LengthRange rule, as strings; a
                                // rule with Min 4 and Max 35 adds "4" and "35".
                                field.AccountNumberLimits = new List<string>();

                                foreach (var fieldValidationRule in field.ValidationRules)
                                {
                                    if (fieldValidationRule?.LengthRange != null)
                                    {
                                        var max = fieldValidationRule?.LengthRange?.Max;
                                        var min = fieldValidationRule?.LengthRange?.Min;

                                        if (min > 0)
                                            field.AccountNumberLimits.Add(min.ToString());

                                        if (max > 0)
                                            field.AccountNumberLimits.Add(max.ToString());
                                    }
                                }

                                var types = new List<string>();
                                foreach (var fieldValidationRule in field.ValidationRules)
                                {
                                    if (fieldValidationRule.CharacterTypes != null)
                                    {
                                        foreach (var characaterType in fieldValidationRule.CharacterTypes)
                                        {
                                            types.Add(characaterType);
                                        }
                                    }
                                }

                                // Account and IBAN codes take precedence over character-type
                                // combinations. The rest are tried in order: Space with Digit,
                                // Space with Latin, Latin with Digit, then Digit alone. For
                                // example ["Digit"] gives Numeric and ["Latin", "Space"] gives
                                // AlphanumericWithLowercase; no match keeps Default.
                                if (types.Any())
                                {
                                    //different combinations
                                    space = types.Contains("Space");
                                    digits = types.Contains("Digit");
                                    latinLetters = types.Contains("Latin");

                                    if ((!string.IsNullOrWhiteSpace(field.FieldCode) && field.FieldCode.Equals("AccountNumber")) || field.FieldCode.Equals("IBAN") || field.FieldCode.Equals("AccountNumberOrIBAN"))
                                    {
                                        // The "NP" corridor gets uppercase alphanumeric account
                                        // input with ForceUppercase set.
                                        if (SelectedCountry.Code2.EqualsCI("NP"))
                                        {
                                            digitType = InputFieldDigitType.AlphanumericWithUppercase;
                                            forceUppercase = true;
                                        }
                                        else
                                            digitType = InputFieldDigitType.AlphaNumeric;
                                    }
                                    else if (space && digits)
                                        digitType = InputFieldDigitType.AlphanumericWithUppercase;
                                    else if (space && latinLetters)
                                        digitType = InputFieldDigitType.AlphanumericWithLowercase;
                                    else if (latinLetters && digits)
                                        digitType = InputFieldDigitType.AlphanumericWithUppercase;
                                    else if (digits)
                                        digitType = InputFieldDigitType.Numeric;
                                }
                            }

                            // For fields other than AccountNumber, limits are sorted by string
                            // length, then the last becomes MaxLength and the first MinLength:
                            // ["35", "4"] sorts to ["4", "35"], giving 4 to 35.
                            if (field.AccountNumberLimits != null && field.AccountNumberLimits.Count > 0 &&
                                field.FieldCode.Equals("AccountNumber").Equals(false))
                            {
                                field.AccountNumberLimits.Sort((x, y) => x.Length.CompareTo(y.Length));
                                maxLength = Convert.ToInt32(field.AccountNumberLimits[field.AccountNumberLimits.Count - 1]);
                                minLength = Convert.ToInt32(field.AccountNumberLimits[0]);
                            }
                            else
                            {
                                // For AccountNumber, or a field with no limits, a selected bank's
                                // limits win, read from their first and last entries; an entry
                                // that does not parse leaves that bound at 1. Without a selected
                                // bank both bounds stay 1.
                                if (_selectedBankDetails != null)
                                {
                                    var limits = SelectedBankDetails.AccountNumberLimits;

                                    if (limits.Count > 0)
                                    {
                                        //max should be the last
                                        if (
                                            int.TryParse(
                                                limits.LastOrDefault(),
                                                out int parsedResult))
                                        {
                                            maxLength = parsedResult;
                                        }

                                        //min should be the first
                                        if (
                                            int.TryParse(
                                                limits.FirstOrDefault(),
                                                out int parsedCheckResult))
                                        {
                                            minLength = parsedCheckResult;
                                        }
                                    }
                                    // in case there is not any limits from bank branch or any other source

                                    else if (field.AccountNumberLimits != null && field.AccountNumberLimits.Count > 0)
                                    {
                                        // Without bank limits the field's own limits are sorted
                                        // numerically: ["12", "9"] becomes ["9", "12"], giving 9
                                        // to 12.
                                        field.AccountNumberLimits.Sort((x, y) => Convert.ToInt32(x).CompareTo(Convert.ToInt32(y)));
                                        maxLength = Convert.ToInt32(field.AccountNumberLimits[field.AccountNumberLimits.Count - 1]);
                                        minLength = Convert.ToInt32(field.AccountNumberLimits[0]);
                                    }
                                }
                            }

                            // Options are copied into new DropdownOption objects; if several
                            // fields of the group have options, only the last such field's list is
                            // kept.
                            if (field.DropdownOptions != null && field.DropdownOptions.Count > 0)
                            {
                                _acceptingValuefields = new List<DropdownOption>();

                                foreach (var item in field.DropdownOptions)
                                {
                                    var newField = new DropdownOption() { DisplayValue = item.DisplayValue, Value = item.Value };
                                    _acceptingValuefields.Add(newField);
                                }
                            }

                            // this should be done in backend but we need to support older version so we change value in frontend
                            if (field.FieldCode.Equals("MiddleName"))
                            {
                                // An optional MiddleName gets MinLength 0.
                                var isRequired = field.IsRequired;
                                if (isRequired.Equals(false))
                                    minLength = 0;
                            }

                            // Value starts from the field's SelectedValue, so a revisited group
                            // shows what was entered before unless Back cleared it.
                            _details.Add(new InputDetail(this)
                            {
                                FieldId = field.Id,
                                Type = field.FieldType.ToString(),
                                Name = field.Label,
                                IsMandatory = field.IsRequired,
                                Placeholder = field.Placeholder,
                                DigitType = digitType,
                                MaxLength = maxLength,
                                MinLength = minLength,
                                FieldCode = field.FieldCode,
                                Value = field.SelectedValue,
                                ValidationRules = field.ValidationRules,
                                CountryCode2 = _selectedCountry?.Code2,
                                ForceUppercase = forceUppercase
                            });

                            UpdateAnchorViewIndexesWithInputFields(field, groupIndex);
                        }
                    }

                    // The offset for navigation anchors is the number of anchors added for input
                    // fields, not the number of input fields.
                    var inputFieldsCount = GwContent?.AnchorViewIndexes?.Count ?? 0;

                    if (_groups[groupIndex].NavigationFields != null)
                    {
                        _navigationFields = new List<NavigationField>();

                        foreach (var field in _groups[groupIndex].NavigationFields)
                        {
                            _navigationFields.Add(field);

                            UpdateAnchorViewIndexesWithNavFields(field, inputFieldsCount);
                        }
                    }

                    if (_groups[groupIndex].Banners != null)
                    {
                        foreach (var banner in _groups[groupIndex].Banners)
                        {
                            UpdateBannerDetailsForGw(banner);
                        }
                    }
                }
                else
                {
                    // A group without input fields shows its navigation rows, or its banners only
                    // when it has no rows; Details stays empty.
                    if (_groups[groupIndex].NavigationFields != null)
                    {
                        _groupHeaderTitle = _groups[groupIndex]?.Title;

                        _navigationFields = new List<NavigationField>();

                        var inputFieldsCount = GwContent?.AnchorViewIndexes?.Count ?? 0;

                        foreach (var field in _groups[groupIndex].NavigationFields)
                        {
                            _navigationFields.Add(field);

                            UpdateAnchorViewIndexesWithNavFields(field, inputFieldsCount);
                        }
                    }
                    else if (_groups[groupIndex].Banners != null)
                    {
                        _groupHeaderTitle = _groups[groupIndex]?.Title;

                        foreach (var banner in _groups[groupIndex].Banners)
                        {
                            UpdateBannerDetailsForGw(banner);
                        }
                    }
                }

                var logParams = new Dictionary<string, string>()
                {
                    {"western_union_screen_title", _groupHeaderTitle ?? string.Empty }
                };
                EventTracker?.Log("western_union_screen_open", logParams);

                var logParams2 = new Dictionary<string, string>
                {
                    ["ScreenName"] = _groups[groupIndex].UniqueId, // current screen unique id
                    ["Screen Title"] = _groupHeaderTitle,
                };
                EventTracker?.Log("v3_mt_screen_load", logParams2);

                RaisePropertyChanged(nameof(GroupHeaderTitle));

                if (SelectedBankDetails != null)
                    RaisePropertyChanged(nameof(SelectedBankDetails));

                // Change notifications go out only for non-empty collections.
                if (_details.Count > 0)
                    RaisePropertyChanged(nameof(Details));

                if (_navigationFields.Count > 0)
                    RaisePropertyChanged(nameof(NavigationFields));

                if (_acceptingValuefields != null && _acceptingValuefields.Count > 0)
                    RaisePropertyChanged(nameof(AcceptingValuefields));

                SetCanContinue();
            }
            catch (Exception ex)
            {
                var logParams = new Dictionary<string, string>()
                {
                    {"western_union_screen_title", _groupHeaderTitle ?? string.Empty },
                    {"western_union_screen_error_details", ex?.Message ?? string.Empty }
                };
                EventTracker?.Log("western_union_screen_errors", logParams);

                await TaskManager.ExecuteWithCancellationToken(ct =>
                  ErrorHandler.HandleErrorAsync(ex, ct)
                );
            }
        }

        /// <summary>
        /// Leaves GwContent null unless the walkthrough flag is passed. Callers passing -1 never
        /// pass that flag, so the index is not read for them and the call only clears GwContent.
        /// </summary>
        void UpdateGwContent(int groupIndex, bool isInMTGuidedWalkthrough = false)
        {
            if (!isInMTGuidedWalkthrough)
            {
                GwContent = null;
                return;
            } 

            var gwIdentifier = _groups[groupIndex].GwIdentifier;

            // A null identifier is skipped, and so is each of these four identifiers once its
            // Globals.GuidedWalkthrough flag is set.
            if (gwIdentifier == null ||
                (gwIdentifier == "AddBeneficiary_PersonalDetail" && Globals.GuidedWalkthrough.IsShownInPersonalDetailsScreen) ||
                (gwIdentifier == "AddBeneficiary_IFSC" && Globals.GuidedWalkthrough.IsShownInIfscScreen) ||
                (gwIdentifier == "AddBeneficiary_AccountNumber" && Globals.GuidedWalkthrough.IsShownInAccountNumberScreen) ||
                (gwIdentifier == "AddBeneficiary_SelectOption" && Globals.GuidedWalkthrough.IsShownInSelectOptionScreen))
            {
                GwContent = null;
                return;
            }

            GwContent = new GwContent
            {
                Identifier = gwIdentifier,
                TooltipPosition = _groups[groupIndex].GwTooltipPosition,
                TooltipIndex = _groups[groupIndex].GwTooltipIndex,
                TooltipTitle = _groups[groupIndex].GwTooltipTitle,
                TooltipDescription = _groups[groupIndex].GwTooltipDescription,
                AnchorViewIndexes = new List<int>()
            };
        }

        /// <summary>
        /// A highlighted CTA row sets the button flag; other highlighted rows add their position
        /// offset by inputFieldsCount. With 2 input anchors, a highlighted row at position 1 adds
        /// anchor 3.
        /// </summary>
        void UpdateAnchorViewIndexesWithNavFields(NavigationField field, int inputFieldsCount)
        {
            if (GwContent == null || GwContent.AnchorViewIndexes == null || !field.IsGwHighlighted)
                return;

            if (field.FieldType == "CTA")
            {
                GwContent.IsButtonHighlighted = true;
                return;
            }

            var actualIndex = inputFieldsCount + _navigationFields.IndexOf(field);

            GwContent.AnchorViewIndexes.Add(actualIndex);
        }

        /// <summary>
        /// The anchor is the field's position among all of the group's input fields, highlighted or
        /// not.
        /// </summary>
        void UpdateAnchorViewIndexesWithInputFields(Field field, int groupIndex)
        {
            if (GwContent == null || !field.IsGwHighlighted)
                return;

            GwContent.AnchorViewIndexes.Add(_groups[groupIndex].InputFields.IndexOf(field));
        }

        /// <summary>
        /// Any DisplayType other than 1 counts as bottom.
        /// </summary>
        void UpdateBannerDetailsForGw(Banner banner)
        {
            if (GwContent == null || banner.IsGwHighlighted is false)
            {
                return;
            }

            if (banner.DisplayType is 1)
            {
                // Top
                GwContent.IsTopBannerHighlighted = true;
            }
            else
            {
                // Bottom
                GwContent.IsBottomBannerHighlighted = true;
            }
        }

        /// <summary>
        /// When MTStories is disabled the identifier is always null, whatever was passed.
        /// </summary>
        private void UpdateMTStoriesIdentifier(string identifier)
        {
            if (!NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                MTStoriesIdentifier = null;
                return;
            }

            MTStoriesIdentifier = identifier;
        }

        /// <summary>
        /// The same identifier is passed as both arguments of the helper.
        /// </summary>
        async Task ExecuteNavigateToVideoHelpPageCommandAsync(string identifier)
        {
            await MoneyTransferHelpers.ExecuteNavigateToVideoHelpPageCommandAsync(identifier, identifier);
        }
    }
}
