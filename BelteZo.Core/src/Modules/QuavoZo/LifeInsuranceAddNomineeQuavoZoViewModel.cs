/*
 * Drives a form for adding a life-insurance nominee, or editing one when the wizard flow is
 * "NomineePolicyDetailsQuavoZo". The name, phone and relationship are kept in the shared
 * NavigationServiceParameters.QuavoZo state, so other pages and SetCanContinue read the same
 * values. StartAsync copies any edit-flow parameters into that state, then loads the supported
 * countries to choose the phone-length rule. Every input change re-runs SetCanContinue, and
 * Continue posts either an add or an update request before moving to the result page.
 * ClearOldNomineeDetails resets the shared state after a successful post and on going back.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.ErrorManagement;
using BelteZo.Base.Services.ErrorManagement.Exceptions;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.QuavoZo;
using BelteZo.Models.Consts;
using Newtonsoft.Json;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.QuavoZo
{
    /// <summary>
    /// The view model is stateful per page: the country and validator chosen by the last country
    /// load govern later phone checks.
    /// </summary>
    public class LifeInsuranceAddNomineeQuavoZoViewModel : ViewModelBase
    {
        /// <summary>
        /// Both the supported-country lookup and the add and update posts go through this service.
        /// </summary>
        private readonly IQuavoZoService _quavoZoService;
        private readonly NumericValidator _numericValidator;
        private readonly IDialogService _dialogService;
        /// <summary>
        /// Not readonly because each country load swaps in a new validator; the constructor's 6 and
        /// 15 rule applies until the first load finishes.
        /// </summary>
        private StringLengthValidator _stringLengthValidator;

        private string _nomineeName;
        private string _relationship;
        private int _phoneNumberLength;
        private string _phoneNumber;
        /// <summary>
        /// Set directly by the load methods, bypassing Set, so the load's finally step raises
        /// PropertyChanged for it by hand.
        /// </summary>
        private PhoneNumberCountryData _phoneNumberCountryResponse;

        /// <summary>
        /// Each input setter stores the value and then re-runs SetCanContinue, so the Continue
        /// state follows every edit.
        /// </summary>
        public string NomineeName
        {
            get => _nomineeName;
            private set
            {
                Set(ref _nomineeName, value);
                SetCanContinue();
            }
        }

        public string Relationship
        {
            get => _relationship;
            private set
            {
                Set(ref _relationship, value);
                SetCanContinue();
            }
        }

        /// <summary>
        /// Mirrors the validator's upper bound, 9 or 15, and stays 0 until a country load has run.
        /// </summary>
        public int PhoneNumberLength
        {
            get => _phoneNumberLength;
            private set
            {
                Set(ref _phoneNumberLength, value);
                SetCanContinue();
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            private set
            {
                Set(ref _phoneNumber, value);
                SetCanContinue();
            }
        }

        /// <summary>
        /// Only the load methods assign the country, always through the backing field.
        /// </summary>
        public PhoneNumberCountryData PhoneNumberCountryResponse
        {
            get => _phoneNumberCountryResponse;
            private set => Set(ref _phoneNumberCountryResponse, value);
        }

        public IAsyncCommand<string> UpdateNomineeNameCommandAsync { get; }

        public IAsyncCommand<string> UpdateNomineeMobileNumberCommandAsync { get; }

        public IAsyncCommand<string> UpdateRelationshipCommandAsync { get; }

        public IAsyncCommand ChangeCountryAsyncCommand { get; }

        public IAsyncCommand GoToRelationShipPickerAsyncCommand { get; }

        public IAsyncCommand GoToLifeInsuranceVideoHelperAsyncCommand { get; }

        public IAsyncCommand SkipAsyncCommand { get; }

        /// <summary>
        /// The key is the same string the add branch of the Continue logic writes into WizardFlow.
        /// </summary>
        public override string NavigationKey => "LifeInsuranceAddNomineeQuavoZo";

        public LifeInsuranceAddNomineeQuavoZoViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IQuavoZoService quavoZoService,
            IDialogService dialogService)
                : base(taskManagerFactory, navigationService)
        {
            _quavoZoService = quavoZoService;
            _dialogService = dialogService;
            _numericValidator = new NumericValidator();
            // This starting rule matches the non-local branch of the country loads, so validation
            // works before a country arrives.
            _stringLengthValidator = new StringLengthValidator(6, 15);
            GoToRelationShipPickerAsyncCommand = Command.Async(ExecuteGoToRelationShipPickerAsyncCommand);
            GoToLifeInsuranceVideoHelperAsyncCommand = Command.Async(ExecuteGoToLifeInsuranceVideoHelperAsyncCommand);
            ChangeCountryAsyncCommand = Command.Async(ExecuteChangeCountryCommandAsync);
            SkipAsyncCommand = Command.Async(ExecuteSkipAsyncCommand);
            UpdateNomineeNameCommandAsync = Command<string>.Async(ExecuteUpdateNomineeNameCommandAsync);
            UpdateRelationshipCommandAsync = Command<string>.Async(ExecuteUpdateRelationshipCommandAsync);
            UpdateNomineeMobileNumberCommandAsync = Command<string>.Async(ExecuteUpdateNomineeMobileNumberCommandAsync);
        }


        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("QuavoZo_AddNominee_Title");
        }

        /// <summary>
        /// The order matters: edit-flow parameters are copied into shared state first, then the
        /// country load may replace the validator, and only then is SetCanContinue evaluated.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            EventTracker?.Log("Quavozo_lifeinsurance_add_nominee_page_open");
            // In the edit flow the existing nominee arrives as navigation parameters; copying them
            // into the shared state lets SetCanContinue and the update payload read them like
            // typed input.
            if (NavigationServiceParameters.WizardFlow == "NomineePolicyDetailsQuavoZo")
            {
                NavigationServiceParameters.QuavoZo.LifeInsurancNomineeName = NavigationService.GetParameter<string>(nameof(NomineeName));
                NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone = NavigationService.GetParameter<string>("NomineePhoneNumber");
                NavigationServiceParameters.QuavoZo.AddNomineeFlowSelectedCountryCode = NavigationService.GetParameter<string>("CountryCode");
                NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse = NavigationService.GetParameter<LifeInsuranceRelationshipQuavoZoResponse>("SelectedNomineeRelationship");
            }
            await LoadUserDefaultCountryAsync(cancellationToken);
            SetCanContinue();

        }

        /// <summary>
        /// Clears only the backing fields, with no change notification or re-validation; the shared
        /// QuavoZo state is left for ClearOldNomineeDetails.
        /// </summary>
        public override void Cleanup()
        {
            _phoneNumber = string.Empty;
            _relationship = string.Empty;
            _nomineeName = string.Empty;
            base.Cleanup();
        }

        /// <summary>
        /// Does nothing until a country code has been chosen; otherwise it reloads the countries so
        /// the selected code can be matched.
        /// </summary>
        public void CheckForUpdatedCountryDetails()
        {
            if (NavigationServiceParameters.QuavoZo.AddNomineeFlowSelectedCountryCode == null)
            {
                return;
            }

            // Fire-and-forget with CancellationToken.None, so the reload is not cancelled with the
            // page and its errors go to ErrorHandler.
            TaskUtilities.FireAndForgetSafeAsync(LoadUserDefaultCountryAsync(CancellationToken.None), ErrorHandler);
        }

        /// <summary>
        /// Picks the country for the phone field: the list's default entry when no code has been
        /// chosen, otherwise the entry whose ISD code matches the chosen one.
        /// </summary>
        private async Task LoadUserDefaultCountryAsync(CancellationToken cancellationToken)
        {
            await RunSafeAsync(async () =>
            {
                // The busy count is raised inside the guarded action and lowered in the finally
                // step, so it stays balanced whether the call succeeds or throws.
                IncrementBusyCounter();
                var response = await _quavoZoService.GetQuavoZoInsuranceSupportedCountries(cancellationToken);
                if (NavigationServiceParameters.QuavoZo.AddNomineeFlowSelectedCountryCode == null)
                {
                    // If no entry is flagged as default, or the response has no data, the country
                    // becomes null.
                    _phoneNumberCountryResponse = response?.Data?.FirstOrDefault(country => country.IsDefault);
                    if (IsLocalPhoneNumber(_phoneNumberCountryResponse?.IsdCode))
                    {
                        // The validator is replaced before PhoneNumberLength is assigned, because
                        // that setter re-runs SetCanContinue and must see the new rule.
                        _stringLengthValidator = new StringLengthValidator(9);
                        PhoneNumberLength = 9;
                    }
                    else
                    {
                        _stringLengthValidator = new StringLengthValidator(6, 15);
                        PhoneNumberLength = 15;
                    }
                }
                else
                {
                    SetPhoneNumberCountryFromSelectedCode(response);
                }
            }, ex => ErrorHandler.HandleErrorAsync(ex, cancellationToken), () =>
            {
                DecrementBusyCounter();
                // Needed because the country was written to the field, not the property; without
                // this the view would not show the new country.
                RaisePropertyChanged(nameof(PhoneNumberCountryResponse));
            }, cancellationToken);
        }

        /// <summary>
        /// Returns without change when no code is selected; otherwise it applies the same 9 or
        /// 6-to-15 rule as the default path.
        /// </summary>
        private void SetPhoneNumberCountryFromSelectedCode(PhoneNumberCountryResponse response)
        {
            if (NavigationServiceParameters.QuavoZo.AddNomineeFlowSelectedCountryCode != null)
            {
                var changeCountryCode = NavigationServiceParameters.QuavoZo.AddNomineeFlowSelectedCountryCode;
                // The chosen code may carry a plus while list entries do not, so "+44" is compared
                // as "44"; an unmatched code leaves the country null.
                var selectedDefaultCountrySelect =
                        response?.Data?.FirstOrDefault(country => country.IsdCode ==
                        changeCountryCode.Replace("+", ""));

                _phoneNumberCountryResponse = selectedDefaultCountrySelect;
                if (IsLocalPhoneNumber(selectedDefaultCountrySelect?.IsdCode))
                {
                    _stringLengthValidator = new StringLengthValidator(9);
                    PhoneNumberLength = 9;
                }
                else
                {
                    _stringLengthValidator = new StringLengthValidator(6, 15);
                    PhoneNumberLength = 15;
                }
            }
        }

        /// <summary>
        /// Continue always goes through the add-or-update routine below.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            await ExecuteAddUpdateNomineeAsyn(cancellationToken);
        }

        /// <summary>
        /// The wizard flow picks the branch: "NomineePolicyDetailsQuavoZo" updates the nominee
        /// identified by the "NomineeId" parameter, and any other flow adds a new one.
        /// </summary>
        private async Task ExecuteAddUpdateNomineeAsyn(CancellationToken cancellationToken)
        {
            if (NavigationServiceParameters.WizardFlow == "NomineePolicyDetailsQuavoZo")
            {
                await RunSafeAsync(
                    async () =>
                    {
                        // A second tap while busy still raises the counter before returning, so
                        // the finally step's decrement keeps the count balanced.
                        if (IsBusy)
                        {
                            IncrementBusyCounter();
                            return;
                        }

                        IncrementBusyCounter();
                        // Runs after the increment for the same reason: the early return still
                        // passes through the finally decrement.
                        if (!CanContinue)
                        {
                            return;
                        }

                        var nomineeName = NavigationServiceParameters.QuavoZo.LifeInsurancNomineeName;
                        var nomineePhone = NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone;
                        var relationship = NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse;
                        // The country code is sent only with a phone number and a loaded country,
                        // for example ISD code 971 gives "+971". Relationship is dereferenced
                        // here, which relies on the CanContinue check, since SetCanContinue only
                        // passes when the relationship is non-null.
                        var updateNomineeRequestPayload = new LifeInsuranceUpdateNomineeRequestQuavoZo
                            {
                                name = nomineeName,
                                countryCode = String.IsNullOrEmpty(nomineePhone) || _phoneNumberCountryResponse == null ? null : $"+{_phoneNumberCountryResponse.IsdCode}",
                                relationshipTypeId = relationship.Id,
                                phoneNumber = nomineePhone
                            };

                        // The nominee id is read here, before ClearOldNomineeDetails deletes that
                        // parameter on success.
                        var response = await _quavoZoService
                            .PostQuavoZoLifeInsuranceUpdateNomineeDetails(NavigationService.GetParameter<string>("NomineeId"), updateNomineeRequestPayload, cancellationToken);

                        if (response != null)
                        {
                            ClearOldNomineeDetails();
                            // Turns the cached-details flag off after the nominee changes.
                            BelteZo.Base.Services.Helpers.Globals.QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = false;
                            NavigationServiceParameters.WizardFlow = "NomineePolicyDetailsQuavoZo";
                            NavigationServiceParameters.QuavoZo.LifeInsuranceAddNomineeDataResponseQuavoZo = response;
                            // The result page is pushed; it leaves the nominee flow as a new root and does not
                            // reopen this form.
                            await NavigateToAsync("LifeInsuranceResultStatusQuavoZo", NavigationLink.Simple);
                        }
                    }, error =>
                    {
                        // Update failures are only logged; unlike the add branch, no dialog is
                        // shown.
                        return EventTracker.ErrorAsync(error);
                    }, () =>
                    {
                        // The finally step logs the update event after every attempt, including
                        // early returns and failures.
                        EventTracker?.Log($"Quavozo_lifeinsurance_updated_nominee");
                        DecrementBusyCounter();
                    }, cancellationToken);
            }
            else
            {
                await RunSafeAsync(
                    async () =>
                    {
                        if (IsBusy)
                        {
                            IncrementBusyCounter();
                            return;
                        }

                        IncrementBusyCounter();
                        if (!CanContinue)
                        {
                            return;
                        }

                        var relationship = NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse;
                        var nomineeName = NavigationServiceParameters.QuavoZo.LifeInsurancNomineeName;
                        var nomineePhone = NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone;
                        var request = new LifeInsuranceAddNomineeRequestQuavoZo
                            {
                                CountryCode = String.IsNullOrEmpty(nomineePhone) || _phoneNumberCountryResponse == null ? null : $"+{_phoneNumberCountryResponse.IsdCode}",
                                Name = nomineeName,
                                RelationshipTypeId = relationship.Id,
                                PhoneNumber = nomineePhone
                            };

                        var response = await _quavoZoService
                            .PostQuavoZoLifeInsuranceAddNomineeDetails(request, cancellationToken);

                        if (response != null)
                        {
                            BelteZo.Base.Services.Helpers.Globals.QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = false;
                            // A flow that came from the video screen keeps that value; any other
                            // flow is marked as the add-nominee flow for the result page.
                            NavigationServiceParameters.WizardFlow = NavigationServiceParameters.WizardFlow == "GenericVideoScreenQuavoZo" ? "GenericVideoScreenQuavoZo" : "LifeInsuranceAddNomineeQuavoZo";
                            NavigationServiceParameters.QuavoZo.LifeInsuranceAddNomineeDataResponseQuavoZo = response;
                            ClearOldNomineeDetails();
                            await NavigateToAsync("LifeInsuranceResultStatusQuavoZo", NavigationLink.Simple);
                        }
                    }, async (Exception ex) =>
                    {
                        // API errors carry a JSON body in the exception message, which is parsed
                        // to find the server's error code.
                        if (ex is ApiException apiException)
                        {
                            var message = JsonConvert.DeserializeObject<SubscribeQuavoZoResponseDto>(apiException.Message);

                            // Codes are compared case-insensitively; two known codes get their own
                            // localized message, and any other error falls through to the generic
                            // dialog.
                            if (message.ErrorMessage.EqualsCI(Globals.QuavoZoErrors.C3_DEV_C3P_INSURANCE_NOMINEE_ALREADY_EXISTS))
                            {
                                var alreadyNomineeErrorMessage = LocalizationHelpers.GetString("QuavoZo_Error_Insurance_NomineeAlready_Exists");
                                await _dialogService.ShowErrorAsync(alreadyNomineeErrorMessage, cancellationToken);
                                return;
                            }

                            if (message.ErrorMessage.EqualsCI(Globals.QuavoZoErrors.C3_DEV_C3P_INSURANCE_NOMINEE_PHONE_NUMBER_NOT_FOUND))
                            {
                                var alreadyNomineeErrorMessage = LocalizationHelpers.GetString("QuavoZo_Error_Nominee_PhoneNumber_NF");
                                await _dialogService.ShowErrorAsync(alreadyNomineeErrorMessage, cancellationToken);
                                return;
                            }

                            await ShowErrorDialog(cancellationToken);
                        }
                        else
                        {
                            await ShowErrorDialog(cancellationToken);
                        }

                    }, () =>
                    {
                        // As in the update branch, this logs after every attempt and balances the
                        // busy counter.
                        EventTracker?.Log($"Quavozo_lifeinsurance_new_nominee_added");
                        DecrementBusyCounter();
                    }, cancellationToken);
            }
        }

        /// <summary>
        /// The generic message for failures that have no specific text.
        /// </summary>
        private async Task ShowErrorDialog(CancellationToken cancellationToken)
        {
            var message = LocalizationHelpers.GetString("QuavoZo_Error_Subscription_Dialog_Message");
            await _dialogService.ShowErrorAsync(message, cancellationToken);
        }

        /// <summary>
        /// Leaves for onboarding without clearing the shared nominee state, unlike going back.
        /// </summary>
        private async Task ExecuteSkipAsyncCommand()
        {
            await NavigateToAsync("OnboardingQuavoZo", NavigationLink.Simple);
        }

        private async Task ExecuteGoToRelationShipPickerAsyncCommand()
        {
            await NavigateToAsync("LifeInsuranceRelationshipPickerQuavoZo", NavigationLink.Simple);
        }


        /// <summary>
        /// Writes the name both to the bound property and to the shared state, because
        /// SetCanContinue validates the shared copy.
        /// </summary>
        private Task ExecuteUpdateNomineeNameCommandAsync(string nomineename)
        {
            NomineeName = nomineename;
            NavigationServiceParameters.QuavoZo.LifeInsurancNomineeName = nomineename;
            SetCanContinue();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Only the display string changes here; SetCanContinue checks the shared relationship
        /// object, which the relationship picker sets.
        /// </summary>
        private Task ExecuteUpdateRelationshipCommandAsync(string relationship)
        {
            Relationship = relationship;
            SetCanContinue();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Same pattern as the name: the shared copy is what validation and the request payload
        /// use.
        /// </summary>
        private Task ExecuteUpdateNomineeMobileNumberCommandAsync(string nomineemobilenumber)
        {
            PhoneNumber = nomineemobilenumber;
            NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone = nomineemobilenumber;
            SetCanContinue();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: a non-blank name, a relationship
        /// object, then the phone only if one was typed. An empty phone leaves the nominee valid
        /// without a number.
        /// </summary>
        public void SetCanContinue()
        {
            CanContinue = !string.IsNullOrWhiteSpace(NavigationServiceParameters.QuavoZo.LifeInsurancNomineeName);
            if (!CanContinue)
            {
                return;
            }

            CanContinue = NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse != null;
            if (!CanContinue)
            {
                return;
            }

            // The gate reads the PhoneNumber property, but the checks below read the shared phone
            // value; the input commands keep both in step.
            if (!string.IsNullOrEmpty(PhoneNumber))
            {
                // The phone must first pass the numeric rule, then the length rule of the current
                // country.
                CanContinue = _numericValidator.CheckRule(NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone);
                if (!CanContinue)
                {
                    return;
                }

                // _stringLengthValidator starts with the 6 to 15 rule and is replaced once a
                // country load has run.
                CanContinue = _stringLengthValidator.CheckRule(NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone);
                if (!CanContinue)
                {
                    return;
                }

                // The ISD code is joined to the number, so "971" plus "501234567" gives
                // "971501234567", which passes the 12-character "971" rule if cleaning leaves it
                // unchanged.
                if (IsLocalPhoneNumber(_phoneNumberCountryResponse?.IsdCode +
                    NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone))
                {
                    CanContinue = true;
                }
                else
                {
                    // Otherwise the number with a plus in front must read as international and not
                    // under 971, so "+44" plus "7911123456" passes if cleaning keeps the plus.
                    CanContinue = IsInternationNonUAEPhoneNumber("+" +
                                        _phoneNumberCountryResponse?.IsdCode +
                                        NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone);
                    if (!CanContinue)
                    {
                        return;
                    }
                }
            }

            // Reached only when every check that applied has passed.
            CanContinue = true;
        }

        /// <summary>
        /// Each rule is tried on the cleaned string, for example "0501234567" (05 with length 10)
        /// or "501234567" (5 with length 9); any 8-character string also counts as local.
        /// </summary>
        private bool IsLocalPhoneNumber(string phoneNumber)
        {
            phoneNumber = PhoneNumberHelpers.CleanPhoneNumber(phoneNumber);
            return phoneNumber.StartsWith("+9715", StringComparison.Ordinal) ||
                   phoneNumber.StartsWith("+971", StringComparison.Ordinal) ||
                   phoneNumber.StartsWith("009715", StringComparison.Ordinal) ||
                   phoneNumber.StartsWith("00971", StringComparison.Ordinal) ||
                   (phoneNumber.StartsWith("971", StringComparison.Ordinal) && phoneNumber.Length == 12) ||
                   (phoneNumber.StartsWith("05", StringComparison.Ordinal) && phoneNumber.Length == 10) ||
                   (phoneNumber.StartsWith("5", StringComparison.Ordinal) && phoneNumber.Length == 9) ||
                   (phoneNumber.Length == 8);
        }

        /// <summary>
        /// True only for a "00" or "+" prefix that is not followed by 971.
        /// </summary>
        private bool IsInternationNonUAEPhoneNumber(string phoneNumber)
        {
            phoneNumber = PhoneNumberHelpers.CleanPhoneNumber(phoneNumber);
            return (phoneNumber.StartsWith("00", StringComparison.Ordinal) || phoneNumber.StartsWith('+')) &&
                   !phoneNumber.StartsWith("+9715", StringComparison.Ordinal) &&
                   !phoneNumber.StartsWith("+971", StringComparison.Ordinal) &&
                   !phoneNumber.StartsWith("009715", StringComparison.Ordinal) &&
                   !phoneNumber.StartsWith("00971", StringComparison.Ordinal);
        }

        /// <summary>
        /// Clears the shared nominee state first, so returning to this form later starts empty.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            ClearOldNomineeDetails();
            return NavigateToAsync("OnboardingQuavoZo", NavigationLink.Simple);
        }

        private async Task ExecuteGoToLifeInsuranceVideoHelperAsyncCommand()
        {
            // The video type is set before navigating so the video screen knows which content to
            // show.
            NavigationServiceParameters.QuavoZo.GenericVideoTypeQuavoZo = GenericVideoType.Insurance;
            await NavigateToAsync("GenericVideoScreenQuavoZo", NavigationLink.Simple);
        }

        /// <summary>
        /// A code picked there becomes AddNomineeFlowSelectedCountryCode, which
        /// CheckForUpdatedCountryDetails and the load methods read.
        /// </summary>
        private async Task ExecuteChangeCountryCommandAsync()
        {
            await NavigateToAsync("CountryPickerQuavoZo", NavigationLink.Simple);
        }

        /// <summary>
        /// Resets the shared nominee state and removes the edit-flow navigation parameters.
        /// </summary>
        private void ClearOldNomineeDetails()
        {
            // Any exception is swallowed, so a failed clear never stops the navigation that
            // follows it.
            try
            {
                NavigationServiceParameters.QuavoZo.LifeInsuranceRelationshipQuavoZoResponse = null;
                NavigationServiceParameters.QuavoZo.LifeInsurancNomineeName = string.Empty;
                NavigationServiceParameters.QuavoZo.LifeInsurancNomineePhone = string.Empty;

                NavigationService.DeleteParameter(nameof(NomineeName));
                NavigationService.DeleteParameter("CountryCode");
                NavigationService.DeleteParameter("NomineePhoneNumber");
                NavigationService.DeleteParameter("NomineeId");
                NavigationService.DeleteParameter("NomineeRelationship");
                NavigationService.DeleteParameter("NomineeRelationshipId");
            }
            catch
            {
                // ignored
            }
        }
    }
}
