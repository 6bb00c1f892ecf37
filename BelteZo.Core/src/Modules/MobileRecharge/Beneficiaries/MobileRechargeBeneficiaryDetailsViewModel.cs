/*
 * Drives the screen where the user enters a name and phone number for a new beneficiary: a mobile
 * recharge beneficiary, or a direct-transfer beneficiary when the shared wizard flow is
 * "C3ToC3AddBeneficiary". Typed text, picked contacts and the country change Name, PhoneNumber,
 * Country and ErrorMessage, and each change re-runs SetCanContinue, whose rules depend on the flow
 * and on the recharge method type ("Local" or "International") read from shared navigation
 * parameters. On continue, the number is checked against an optional regex and then by a service
 * call. Success leads to the OTP screen with the beneficiary data stored as navigation parameters,
 * while a "BeneficiaryAlreadyExists" error in recharge flows can jump to the recharge screens of
 * the matching saved beneficiary. SetCanContinue uses the length validator that StartAsync
 * creates.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.PopupMenu;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.MobileRecharge.Beneficiaries
{
    /// <summary>
    /// Implements IPopupMenuDelegate so the dialog service can report back which number the user
    /// chose from a multi-number contact.
    /// </summary>
    public class MobileRechargeBeneficiaryDetailsViewModel : ViewModelBase, IPopupMenuDelegate
    {
        /// <summary>
        /// Loaded lazily, only when a picked international contact's prefix does not match the
        /// current Country. Cleanup does not reset it, so it is kept for the life of the instance.
        /// </summary>
        private IReadOnlyList<Country> _countries;
        /// <summary>
        /// One option per number of the picked contact, with the list index as ActionId and the raw
        /// number as title, plus a cancel entry. OnPopupMenuOptionSelectedAsync reads the chosen
        /// number back from here.
        /// </summary>
        private List<PopupMenuOption> _multiplePhoneNumbersList;
        /// <summary>
        /// Kept between showing the popup and the user's choice so the contact's DisplayName is
        /// still available in the callback.
        /// </summary>
        private Contact _selectedContact;
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IUsersService _usersService;
        private readonly ILoginService _loginService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IDialogService _dialogService;
        private readonly NumericValidator _numericValidator;
        private UserProfile _userProfile;
        /// <summary>
        /// Created in StartAsync with a bound of 9 for the local and "C3ToC3AddBeneficiary" flows,
        /// or 6 to 15 for international recharge.
        /// </summary>
        private StringLengthValidator _stringLengthValidator;
        private Country _country;
        private string _name;
        private string _phoneNumber;
        private string _errorMessage;

        /// <summary>
        /// Both values come from shared parameters set by earlier screens, so every check below
        /// follows whatever those screens stored.
        /// </summary>
        private string WizardFlow => NavigationServiceParameters.WizardFlow;
        private string RechargeMethodType => NavigationServiceParameters.MobileRecharge.MethodType;

        public IAsyncCommand SelectContactAsyncCommand { get; }
        public IAsyncCommand<string> UpdateNameAsyncCommand { get; }
        public IAsyncCommand<string> UpdatePhoneNumberAsyncCommand { get; }

        public Country Country
        {
            get => _country;
            private set
            {
                // Re-validates because the international rule in SetCanContinue needs
                // Country.IsdCode.
                Set(ref _country, value);
                SetCanContinue();
            }
        }

        public string Name
        {
            get => _name;
            private set
            {
                // The field is set directly, so no PropertyChanged is raised for Name; code that
                // changes it raises the event itself. Clearing ErrorMessage goes through its
                // setter, which re-runs SetCanContinue, so every edit is re-validated.
                _name = value;
                ErrorMessage = null;
            }
        }

        public string PhoneNumber
        {
            get => _phoneNumber;
            private set
            {
                // Same pattern as Name: clearing ErrorMessage re-runs SetCanContinue, and
                // code-driven changes raise PropertyChanged separately.
                _phoneNumber = value;
                ErrorMessage = null;
            }
        }

        public string ErrorMessage
        {
            get => _errorMessage;
            private set
            {
                // A non-blank ErrorMessage makes SetCanContinue return false, so showing an error
                // also blocks continuing until the next edit clears it.
                Set(ref _errorMessage, value);
                SetCanContinue();
            }
        }

        public override string NavigationKey => "MobileRechargeBeneficiaryDetails";

        public MobileRechargeBeneficiaryDetailsViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMobileRechargeService mobileRechargeService,
            ILoginService loginService,
            IUsersService usersService,
            IMoneyTransferService moneyTransferService,
            IDialogService dialogService)
            : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _usersService = usersService;
            _loginService = loginService;
            _moneyTransferService = moneyTransferService;
            _dialogService = dialogService;
            _numericValidator = new NumericValidator();

            SelectContactAsyncCommand = Command.Async(ExecuteSelectContactCommandAsync);
            UpdatePhoneNumberAsyncCommand = Command<string>.Async(ExecuteUpdatePhoneNumberCommandAsync);
            UpdateNameAsyncCommand = Command<string>.Async(ExecuteUpdateNameCommandAsync);
        }

        public override void Cleanup()
        {
            // The fields are reset without going through the setters, so no validation runs here.
            // Country and ErrorMessage are left as they are, and StartAsync resets ErrorMessage on
            // the next start.
            _name = string.Empty;
            _phoneNumber = string.Empty;
            _userProfile = null;
            base.Cleanup();
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("AddBeneficiary");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Assigning through the property, not the field, also re-runs SetCanContinue.
            ErrorMessage = string.Empty;
            _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            // This default applies to the "C3ToC3AddBeneficiary" and Local flows. The
            // international branch below replaces it.
            _stringLengthValidator = new StringLengthValidator(9);

            // The direct-transfer flow returns here, so Country is not set from "SelectedCountry"
            // and the regex check in ExecuteContinueCommandAsync is skipped unless a country was
            // set earlier.
            if (WizardFlow == "C3ToC3AddBeneficiary")
            {
                return;
            }

            if (RechargeMethodType.EqualsCI("International"))
            {
                // Mobile number length can vary depending on country
                // Maximum number of digits is 15 
                // Minimum number of digits is 6 for Mobile Recharge
                _stringLengthValidator = new StringLengthValidator(6, 15);
                // The country chosen on a previous screen. Assigning it re-runs SetCanContinue,
                // which for international recharge requires its IsdCode.
                Country = NavigationService.GetParameter<Country>("SelectedCountry");
            }
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Clearing the shared flow before going back means later screens no longer see
            // "C3ToC3AddBeneficiary".
            NavigationServiceParameters.WizardFlow = null;
            return base.ExecuteGoBackCommandAsync();
        }

        protected Task ExecuteSelectContactCommandAsync() //call TaskManager to have the cancelable CancellationToken
        {
            // Resolves to the private overload below that takes the CancellationToken.
            return TaskManager.ExecuteWithCancellationToken(ExecuteSelectContactCommandAsync);
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // These locals carry the outcome into the finally block, which logs the event and then
            // logs out, navigates to OTP or does nothing.
            var userBlocked = false;
            var errorMessage = string.Empty;
            // Starts as the current CanContinue, so any early return inside try that should block
            // navigation must first set it to false.
            var canContinue = CanContinue;

            // Prevent from continuing if busy or if continue can not happen
            if (IsBusy)
            {
                // This return is outside the try, so neither the event log nor the finally block
                // runs for a tap made while busy.
                return;
            }
            
            try
            {
                IncrementBusyCounter();

                // Here canContinue is already false, so finally logs an empty error message and
                // does not navigate.
                if (!CanContinue)
                {
                    return;
                }

                // Direct transfer and local recharge always use "AE"; international uses the
                // selected country's Code2, or null without a country.
                var countryCode2 = WizardFlow == "C3ToC3AddBeneficiary" || RechargeMethodType.EqualsCI("Local")
                    ? "AE"
                    : Country?.Code2;

                // Do phone check for some flow
                var phoneNumber = GetFormattedPhoneNumberForApiCall();
                // Only runs when a Country is set. The regex is tested against the dial code
                // followed by the typed number: for example, an IsdCode of "44" and a number
                // "7700900123" are matched as "447700900123".
                if (!string.IsNullOrWhiteSpace(PhoneNumber) && Country != null)
                {
                    var phoneNumberValidationRegex = NavigationService.GetParameter<string>("PhoneNumberValidationRegex");
                    if (!string.IsNullOrWhiteSpace(phoneNumberValidationRegex) &&
                        !Regex.Match($"{Country.IsdCode}{PhoneNumber}", phoneNumberValidationRegex).Success)
                    {
                        // The local errorMessage makes the logged status "fail", and ErrorMessage
                        // shows the localized text. This return goes through finally with
                        // canContinue false.
                        errorMessage = Errors.PhoneNumberRegexValidationErrorMessage;
                        ErrorMessage = LocalizationHelpers.GetError("PhoneNumberRegexValidationErrorMessage");
                        canContinue = false;
                        return;
                    }
                }

                if (WizardFlow == "C3ToC3AddBeneficiary")
                {
                    // Name is sent as both first and last name, with the UAE-formatted number as
                    // the account number.
                    var moneyTransferCheckBeneficiaryDetailsRequest = new MoneyTransferCheckBeneficiaryDetailsRequest()
                    {
                        AccountNumber = phoneNumber,
                        TransferMethod = "DIRECTTRANSFER",
                        CountryCode2 = "AE",
                        FirstName = Name,
                        LastName = Name
                    };

                    // The service result alone decides whether finally navigates to the OTP
                    // screen.
                    canContinue = await _moneyTransferService.CheckBeneficiaryDetailsAsync(moneyTransferCheckBeneficiaryDetailsRequest, cancellationToken);
                    return;
                }

                // Validate data from the gateway to ensure that Number is valid for the Country
                canContinue = await _mobileRechargeService.CheckMobileRechargeBeneficiaryDetailsAsync(Name, countryCode2, phoneNumber, cancellationToken);
            }
            catch (Exception ex)
            {
                // Make sure we don't continue if an exception happens
                canContinue = false;
                // Known server outcomes are identified by comparing the exception message,
                // ignoring case, with fixed codes.
                errorMessage = ex.Message;

                if (errorMessage.EqualsCI("InvalidPhoneNumber"))
                {
                    ErrorMessage = LocalizationHelpers.GetError("InvalidPhoneNumber");
                    return;
                }

                if (errorMessage.EqualsCI("BeneficiaryAlreadyExists"))
                {
                    if (WizardFlow == "C3ToC3AddBeneficiary")
                    {
                        ErrorMessage = LocalizationHelpers.GetError("DirectTransferBeneficiaryAlreadyExists");
                        return;
                    }
                    // canContinue is already false, so the OTP screen is not opened. The redirect
                    // either reuses a saved beneficiary or shows an error.
                    await CheckAndRedirectToRechargeAmountAsync();
                    return;
                }

                // A blocked user skips the generic error handler, and finally logs out instead of
                // navigating.
                userBlocked = errorMessage.EqualsCI("UserBlocked");

                if (!userBlocked)
                {
                    await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                }
            }
            finally
            {
                // Logging runs before logout or navigation for every outcome reached inside try.
                LogContinueEvent(errorMessage);

                if (userBlocked)
                {
                    await _loginService.LogoutAsync(LogoutReasons.UserBlocked);
                }
                else if (canContinue)
                {
                    // NavigateToOtpCodeAsync checks CanContinue again, so both the local result
                    // and the property must be true.
                    await NavigateToOtpCodeAsync(cancellationToken);
                }

                // The busy counter drops only after navigation has been awaited, so IsBusy blocks
                // repeated continue taps in the meantime.
                DecrementBusyCounter();
            }
        }

        private void SetCanContinue()
        {
            // The checks run in order, and each can end the evaluation with false: a name and no
            // error, then a numeric number within the length bounds, then the flow-specific rule.
            CanContinue = !string.IsNullOrWhiteSpace(Name) && string.IsNullOrWhiteSpace(ErrorMessage);

            if (!CanContinue)
            {
                return;
            }

            CanContinue = _numericValidator.CheckRule(PhoneNumber) && _stringLengthValidator.CheckRule(PhoneNumber);

            if (!CanContinue)
            {
                return;
            }

            // Example: "501234567" is a local number in the 5XXXXXXXX form and its second
            // character '0' is in the set, so it passes. "531234567" fails on '3'.
            if (WizardFlow == "C3ToC3AddBeneficiary")
            {
                CanContinue = IsLocalPhoneNumber(PhoneNumber);

                CanContinue &= new[] { '0', '2', '4', '5', '6', '8' }.Contains(PhoneNumber[1]);

                return;
            }

            if (RechargeMethodType.EqualsCI("Local"))
            {
                CanContinue = IsLocalPhoneNumber(PhoneNumber);
                return;
            }

            if (RechargeMethodType.EqualsCI("International"))
            {
                // International only needs a country with a dial code. Method types other than
                // Local and International keep the result of the generic checks.
                CanContinue = !string.IsNullOrWhiteSpace(Country?.IsdCode);
            }
        }

        private async Task NavigateToOtpCodeAsync(CancellationToken cancellationToken)
        {
            if (!CanContinue)
            {
                return;
            }

            // This is the signed-in user's own number, which the OTP screen needs, not the
            // beneficiary's number.
            var phoneNumber = await _usersService.GetUserPhoneNumberAsync(cancellationToken);
            NavigationService.AddParameter("PhoneNumber", phoneNumber);
            
            // Direct transfer passes the name and the formatted account number as separate
            // parameters, while recharge passes one MobileRechargePostBeneficiaryDetails object.
            // OTPReason tells the OTP screen which kind to add.
            if (WizardFlow == "C3ToC3AddBeneficiary")
            {
                NavigationService.AddParameter("FirstName", Name);
                NavigationService.AddParameter("AccountNumber", GetFormattedPhoneNumberForApiCall());
                NavigationServiceParameters.OTPReason = "DirectTransferBeneficiary";
            }
            else
            {
                // Api call to add Beneficiary needs an adapted countryCode2
                var countryCode2 = RechargeMethodType.EqualsCI("Local") 
                    ? "AE" 
                    : Country?.Code2;

                var beneficiaryToAdd = new MobileRechargePostBeneficiaryDetails
                {
                    FullName = Name,
                    PhoneNumber = GetFormattedPhoneNumberForApiCall(),
                    RechargeType = RechargeMethodType,
                    CountryCode2 = countryCode2
                };

                NavigationService.AddParameter("BeneficiaryToAdd", beneficiaryToAdd);

                NavigationServiceParameters.OTPReason = "MobileRechargeBeneficiary";
            }

            await NavigateToAsync("OtpCode", NavigationLink.Simple);
        }


        private void LogContinueEvent(string errorMessage)
        {
            // Track step completed
            var pageKey = string.Empty;
            // The status is "fail" whenever a non-blank error message was collected in
            // ExecuteContinueCommandAsync; otherwise it is "success".
            var eventResult = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
            var dictionary = new Dictionary<string, string>
            {
                { "Status", eventResult },
                { "Error Message", errorMessage ?? string.Empty }
            };

            if (WizardFlow == "C3ToC3AddBeneficiary")
            {
                pageKey = "c3toc3_details_next";
            }
            else
            {
                // Recharge events also carry the account status from the cached profile. The page
                // key stays empty for method types other than Local and International.
                dictionary["Account Status"] = _userProfile?.EmiratesIdStatus ?? string.Empty;

                if (RechargeMethodType.EqualsCI("Local"))
                {
                    pageKey = "v2_recharge_local_personal_details_next";
                    // Formats the raw field, giving the same UAE format that is sent to the API.
                    var mobileNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(_phoneNumber);
                    dictionary["Mobile Number"] = mobileNumber;
                }
                else if (RechargeMethodType.EqualsCI("International"))
                {
                    pageKey = "v2_recharge_intl_personal_details_next";
                    dictionary["Beneficiary Country"] = Country?.Name ?? string.Empty;
                }
            }

            EventTracker?.Log(pageKey, dictionary);
        }

        private string GetFormattedPhoneNumberForApiCall()
        {
            // Direct transfer and local recharge use UAE formatting. Everything else is formatted
            // with the selected country's dial code, or an empty code when no country is set.
            if (WizardFlow == "C3ToC3AddBeneficiary" || RechargeMethodType.EqualsCI("Local"))
            {
                return PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(PhoneNumber);
            }

            return PhoneNumberHelpers.FormatInternationalPhoneNumberForApiCall(Country?.IsdCode ?? string.Empty, PhoneNumber);
        }

        private async Task ExecuteSelectContactCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                EventTracker?.Log("phonebook", null);

                // Get a phone number from the local phone book
                _selectedContact = await Xamarin.Essentials.Contacts.PickContactAsync();

                if (_selectedContact == null)
                {
                    return; //user canceled
                }

                await Task.Delay(100); //race condition fix

                // A contact whose Phones list is null is treated as having no numbers.
                var countNumbers = _selectedContact.Phones?.Count ?? 0;

                if (countNumbers == 0)
                {
                    await _dialogService.ShowErrorAsync(Errors.InvalidContact_NoPhoneNumber, CancellationToken.None);
                    // Re-evaluates CanContinue after the error dialog, although the fields were
                    // not changed.
                    SetCanContinue();
                    return;
                }
                else if (countNumbers == 1)
                {
                    // With exactly one number, no menu is shown and the number is applied
                    // directly.
                    await DoOnPhoneNumberSelectedAsync(_selectedContact.DisplayName, _selectedContact.Phones.First().PhoneNumber, cancellationToken);
                    return;
                }
                else if (countNumbers > 1)
                {
                    //pop up
                    _multiplePhoneNumbersList = new List<PopupMenuOption>();

                    for (int i = 0; i < countNumbers; i++)
                    {
                        _multiplePhoneNumbersList.Add(new PopupMenuOption { ActionId = i, ActionTitle = _selectedContact.Phones[i].PhoneNumber });
                    }

                    // The cancel id IDialogService.ActionCancel (999) is checked in
                    // OnPopupMenuOptionSelectedAsync. A contact with 1000 or more numbers would
                    // clash with it.
                    _multiplePhoneNumbersList.Add(new PopupMenuOption() { ActionId = IDialogService.ActionCancel, ActionTitle = LocalizationHelpers.GetString("CTA_Cancel"), IsActionCancel = true/* iOS style*/ });

                    // The method returns once the menu is shown. The chosen number arrives later
                    // through OnPopupMenuOptionSelectedAsync.
                    await _dialogService.ShowPopupMenuAsync(_multiplePhoneNumbersList, this);

                    return;
                }
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
            }
        }

        private async Task DoOnPhoneNumberSelectedAsync(string contactName, string phoneNumber, CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                EventTracker?.Log("phonebook_select", null);

                // Contact numbers can hold spaces or other characters, so they are normalized
                // first. A number that cleans to blank is rejected with an error dialog.
                var cleanPhoneNumber = PhoneNumberHelpers.CleanPhoneNumber(phoneNumber);
                if (string.IsNullOrWhiteSpace(cleanPhoneNumber))
                {
                    // People can have shooty number as contact :S
                    await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError("PhoneNumberError"), CancellationToken.None);
                    return;
                }

                // Direct transfer and local recharge accept only UAE numbers. International
                // recharge checks the dial prefix against the supported countries.
                if (WizardFlow == "C3ToC3AddBeneficiary" || RechargeMethodType.EqualsCI("Local"))
                {
                    await ContinueWithLocalContactAsync(contactName, cleanPhoneNumber, cancellationToken);
                    return;
                }
                else  if (RechargeMethodType.EqualsCI("International"))
                {
                    await ContinueWithInternationalContactAsync(contactName, cleanPhoneNumber, cancellationToken);
                }
            }
            catch (Exception ex)
            {
                EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
                // Runs even after an error or an early return, so CanContinue always reflects the
                // fields once contact handling ends.
                SetCanContinue();
            }
        }

        public async Task OnPopupMenuOptionSelectedAsync(int actionId)
        {
            if (actionId == IDialogService.ActionCancel)
            {
                return; //user canceled
            }

            // ActionId is the index used when the menu was built, so this finds the option for the
            // chosen number. Its title is the raw contact number, which
            // DoOnPhoneNumberSelectedAsync cleans.
            var selectedPhoneNumber = _multiplePhoneNumbersList.First(pn => pn.ActionId == actionId);
            var phoneNumber = selectedPhoneNumber?.ActionTitle;

            //cancellable task
            await TaskManager.ExecuteWithCancellationToken
            (
                cancellationToken => DoOnPhoneNumberSelectedAsync(_selectedContact.DisplayName, phoneNumber, cancellationToken)
            );
        }

        private Task ExecuteUpdatePhoneNumberCommandAsync(string phoneNumber)
        {
            // Typed input is stored as is; it goes through the setter so SetCanContinue runs.
            PhoneNumber = phoneNumber;
            return Task.CompletedTask;
        }

        private async Task ContinueWithLocalContactAsync(string contactName, string phoneNumber, CancellationToken cancellationToken)
        {
            // Rejects numbers that IsLocalPhoneNumber does not accept, leaving the form unchanged.
            if (!IsLocalPhoneNumber(phoneNumber))
            {
                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError("InvalidContact"), CancellationToken.None);
                return;
            }

            // Stores the helper's short UAE form with a leading "5"; SetCanContinue then judges
            // the result as a local number.
            PhoneNumber = "5" + PhoneNumberHelpers.FormatUaePhoneNumberShort(phoneNumber);
            Name = contactName;

            // The setters do not raise PropertyChanged, so the bound fields are refreshed here.
            RaisePropertyChanged(nameof(PhoneNumber));
            RaisePropertyChanged(nameof(Name));
        }

        private async Task ContinueWithInternationalContactAsync(string contactName, string phoneNumber, CancellationToken cancellationToken)
        {

            // Numbers without a "00" or "+" prefix are handled here. A UAE number is rejected for
            // international recharge, and any other number is copied into the form as it is.
            if (!IsInternationNonUAEPhoneNumber(phoneNumber))
            {
                if (IsLocalPhoneNumber(phoneNumber))
                {
                    await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError("InvalidMobileNumber"), CancellationToken.None);
                }
                else //user may want to put number manually; so fill the form
                {
                    Name = contactName;
                    PhoneNumber = phoneNumber;

                    RaisePropertyChanged(nameof(PhoneNumber));
                    RaisePropertyChanged(nameof(Name));
                }

                return;
            }

            //we have an international number
            //find out if we have the contry of the PhoneNumber in our current list.
            if (Country == null)
            {
                // Without a selected country the picked international number is dropped with no
                // message.
                return;
            }

            var internationalPhoneNumber = phoneNumber;

            //remove "00" if international format
            if (internationalPhoneNumber.StartsWith("00"))
            {
                // Example: "00447700900123" becomes "447700900123", the same as "+447700900123"
                // after the trim below.
                internationalPhoneNumber = internationalPhoneNumber.Substring(2);
            }

            //remove "+" in international format
            internationalPhoneNumber = internationalPhoneNumber.TrimStart('+');

            var isApiCountry = false;

            if (Country != null)
            {
                // If the current country's dial code prefixes the number, that code is cut off.
                // For example, IsdCode "44" turns "447700900123" into "7700900123".
                if (internationalPhoneNumber.StartsWith(Country.IsdCode))
                {
                    isApiCountry = true;

                    Name = contactName;
                    PhoneNumber = internationalPhoneNumber.Substring(Country.IsdCode.Length);

                    RaisePropertyChanged(nameof(PhoneNumber));
                    RaisePropertyChanged(nameof(Name));
                }
                else
                {
                    //look for the corresponding country
                    if (_countries == null)
                    {
                        // The supported countries are fetched once and reused for later picks.
                        _countries = await _mobileRechargeService.GetMobileRechargeCountriesAsync(cancellationToken);
                    }

                    // Picks the first supported country whose dial code prefixes the number, then
                    // splits off that code the same way as above.
                    var country = _countries.First(c => internationalPhoneNumber.StartsWith(c.IsdCode));

                    isApiCountry = country != null;

                    if (isApiCountry)
                    {
                        Name = contactName;
                        Country = country; //setting the country will SetCanContinue()
                        PhoneNumber = internationalPhoneNumber.Substring(country.IsdCode.Length);

                        RaisePropertyChanged(nameof(PhoneNumber));
                        RaisePropertyChanged(nameof(Name));
                    }
                }
            }

            // Shows the same "InvalidMobileNumber" error as for a UAE number picked in
            // international recharge.
            if (!isApiCountry) //the country is not supported by our API
            {
                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError("InvalidMobileNumber"), CancellationToken.None);
            }
        }

        private bool IsLocalPhoneNumber(string phoneNumber)
        {
            phoneNumber = PhoneNumberHelpers.CleanPhoneNumber(phoneNumber);

            // Each check runs on the cleaned number. Any 8-character number counts as local, as do
            // the "+971" and "00971" prefixes of any length, "971" with 12 characters, "05" with
            // 10, and "5" with 9.
            return phoneNumber.StartsWith("+9715") //+9715...
            || phoneNumber.StartsWith("+971") //+971...
            || phoneNumber.StartsWith("009715") //009715...
            || phoneNumber.StartsWith("00971") //00971...
            || phoneNumber.StartsWith("971") && phoneNumber.Length == 12 // 971XXXXXXXXX
            || phoneNumber.StartsWith("05") && phoneNumber.Length == 10 // 05XXXXXXXX
            || phoneNumber.StartsWith("5") && phoneNumber.Length == 9 // 5XXXXXXXX
            || phoneNumber.Length == 8; // XXXXXXXX
        }

        private bool IsInternationNonUAEPhoneNumber(string phoneNumber)
        {
            phoneNumber = PhoneNumberHelpers.CleanPhoneNumber(phoneNumber);

            // True only for numbers that start with "00" or "+" and do not carry the UAE prefixes:
            // "+447700900123" is international, "+971501234567" is not.
            return (phoneNumber.StartsWith("00") || phoneNumber.StartsWith('+'))
            && !(phoneNumber.StartsWith("+9715")
            || phoneNumber.StartsWith("+971")
            || phoneNumber.StartsWith("009715")
            || phoneNumber.StartsWith("00971"));
        }

        private Task ExecuteUpdateNameCommandAsync(string name)
        {
            Name = name;
            return Task.CompletedTask; //bypass this as it is a local value
        }

        /// <summary>
        /// Called after the server reports "BeneficiaryAlreadyExists" in recharge flows. It looks
        /// for the saved beneficiary with the same formatted number in the "Beneficiaries"
        /// parameter and opens its recharge screens.
        /// </summary>
        private async Task CheckAndRedirectToRechargeAmountAsync()
        {
            MobileRechargeBeneficiary beneficiary = null;
            var phoneNumber = GetFormattedPhoneNumberForApiCall();
            var beneficiaries = NavigationService.GetParameter<List<MobileRechargeBeneficiary>>("Beneficiaries");

            if (beneficiaries == null)
            {
                ErrorMessage = LocalizationHelpers.GetError("BeneficiaryAlreadyExists");
                return;
            }

            foreach (var t in beneficiaries)
            {
                // The loop stops at the first entry that either has the same name but a different
                // number, which shows the error and leaves beneficiary null, or has the same
                // number, which selects it. Entries matching neither are skipped.
                if (!t.PhoneNumber.Equals(phoneNumber) && t.FullName.Equals(Name))
                {
                    ErrorMessage = LocalizationHelpers.GetError("BeneficiaryAlreadyExists");
                    break;
                }

                if (!t.PhoneNumber.Equals(phoneNumber))
                {
                    continue;
                }

                beneficiary = t;
                break;
            }

            // No saved entry has this number, so only the "already exists" message is shown.
            if (beneficiary is null)
            {
                ErrorMessage = LocalizationHelpers.GetError("BeneficiaryAlreadyExists");
                return;
            }

            var eventParameters = new Dictionary<string, string>
            {
                ["RechargeType"] = beneficiary.RechargeType
            };

            EventTracker.Log("recharge_add_existing_beneficiary", eventParameters);
            // The matched beneficiary is handed to the next screen as "SelectedBeneficiary".
            NavigationService.AddParameter("SelectedBeneficiary", beneficiary);

            // Only "Local" and "International" navigate; any other type just stores the parameter
            // and stays on this screen.
            switch (beneficiary.RechargeType)
            {
                case "Local":
                    await NavigateToAsync("LocalRechargeMain", NavigationLink.Simple);
                    break;

                case "International":
                    await NavigateToAsync("InternationalRechargeSelectProduct", NavigationLink.Simple);
                    break;
            }
        }
    }
}
