/*
 * Backs a money-transfer screen where the user enters a beneficiary's personal details. StartAsync
 * reads the selected country from navigation parameters and loads the cached user profile. On
 * Android it also reads the user's cash-pickup experiment group. It then builds the input fields:
 * either a single full-name field (experiment users sending to NP) or the set from
 * InputDetailsFactory. Each edit re-runs the validator to set CanContinue. Continue copies the
 * fields into navigation parameters, makes sure a country is known, and for the experiment case
 * splits and checks the full name before moving on to BeneficiaryDetails. Changing country opens a
 * modal country picker after setting shared NavigationServiceParameters flags.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Text.RegularExpressions;

using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;

using Xamarin.Essentials;

using static BelteZo.Localization.Strings;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    /// <summary>
    /// The view model passes itself to every InputDetail it builds and to InputDetailsFactory.Get;
    /// as the listener, its OnValueChanged re-evaluates CanContinue.
    /// </summary>
    public class MoneyTransferBeneficiaryPersonalDetailsViewModel : ViewModelBase, IInputDetailValueChangedListener
    {
        /// <summary>
        /// The minimum goes into the full-name field's MinLength, and IsFullNameValid reads it back
        /// from there as the minimum for both the first and last name. The maximum bounds the whole
        /// field.
        /// </summary>
        private const int LENGTH_MIN_FULL_NAME = 3;
        private const int LENGTH_MAX_FULL_NAME = 101;

        /// <summary>
        /// Built here rather than injected; SetCanContinue runs every detail through its CheckRule.
        /// </summary>
        private readonly IValidator _inputDetailsValidator;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;

        /// <summary>
        /// Loaded only while null, so later runs of StartAsync reuse the first profile fetched from
        /// cache.
        /// </summary>
        private UserProfile _userProfile;

        private List<InputDetail> _details;
        private Country _country;

        public MoneyTransferBeneficiaryPersonalDetailsViewModel(
            ITaskManagerFactory taskManagerFactory,
            IMoneyTransferService moneyTransferService,
            IUsersService usersService,
            INavigationService navigationService,
            IDialogService dialogService)
            : base(taskManagerFactory, navigationService)
        {
            _inputDetailsValidator = new InputFieldValidator();
            _moneyTransferService = moneyTransferService;
            _usersService = usersService;
            _dialogService = dialogService;

            ChangeCountryAsyncCommand = Command.Async(ExecuteChangeCountryCommandAsync, DefaultCanExecuteAsync);
        }

        public IAsyncCommand ChangeCountryAsyncCommand { get; }

        /// <summary>
        /// Assigning through the setter also recomputes CanContinue. LoadCountryDetailsAsync writes
        /// the backing field directly and raises the change notifications itself in its finally
        /// block.
        /// </summary>
        public List<InputDetail> Details
        {
            get => _details;
            set
            {
                Set(ref _details, value);
                SetCanContinue();
            }
        }

        public Country Country
        {
            get => _country;
            private set => Set(ref _country, value);
        }

        public bool IsInCashpickupExperiment { get; private set; }

        public string ValidationText { get; private set; }

        public override string NavigationKey => "MoneyTransferBeneficiaryPersonalDetails";

        /// <summary>
        /// After the list is dropped, any further SetCanContinue call sees null Details and sets
        /// CanContinue to false.
        /// </summary>
        public override void Cleanup()
        {
            _details = null;

            base.Cleanup();
        }

        public void OnValueChanged(InputDetail detail) => SetCanContinue();

        protected override string GetTitle() => LocalizationHelpers.GetString("AddBeneficiary");

        /// <summary>
        /// Order matters here: the country and the profile must be known before the experiment flag
        /// is read. The flag must be set before the fields are chosen. Details must be assigned
        /// before the navigation helper receives it.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var trackingData = new Dictionary<string, string> { { "ScreenName", NavigationKey }, { "Screen Title", Title } };
            EventTracker?.Log("v3_mt_screen_load", trackingData);

            // May be null; the later Code2 fallbacks then pass an empty string, so the factory
            // gets "" and the experiment branch cannot match.
            _country = NavigationService.GetParameter<Country>("SelectedCountry");

            if (_userProfile == null)
            {
                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            }

            // On other platforms IsInCashpickupExperiment stays false, because it is set only
            // here.
            if (Globals.DevicePlatform == DevicePlatform.Android)
            {
                var moneyTransferExperimentGroup = _userProfile?.ExperimentGroups?.First(group => group.FeatureName.EqualsCI("MoneyTransfer"));
                var cashPickupExperiment = moneyTransferExperimentGroup?.Experiments?.First(experiment => experiment.Name.EqualsCI("CashPickup_PersonalDetails"));
                // Membership means group code "A", compared case-insensitively; a null profile,
                // group list, experiment list or experiment gives false.
                IsInCashpickupExperiment = cashPickupExperiment?.GroupCode.EqualsCI("A") ?? false;
            }

            // Example: with the flag true and Code2 "np" or "NP", one full-name field is built;
            // Code2 "IN", or the flag false, uses the factory list.
            if (IsInCashpickupExperiment && StringsHelpers.EqualsCI(_country?.Code2 ?? string.Empty, "NP"))
            {
                Details = GetInputDetailsForCashPickupExperiment();
            }
            else
            {
                Details = InputDetailsFactory.Get(this, NavigationKey, _country?.Code2 ?? string.Empty);
            }

            // Gets the newly built list; ExecuteContinueCommandAsync later hands the same Details
            // to AddInputDetailsToNavigationParameters.
            NavigationHelpersCore.DeleteInputDetailsFromNavigationParameters(NavigationService, Details);

            // The flag is cleared on start and on going back; only the change-country command sets
            // it to true.
            NavigationServiceParameters.IsMoneyTransferChangeCountryEvent = false;

            SetCanContinue();
        }

        /// <summary>
        /// Clears the change-country flag before the base navigation runs, so the previous screen
        /// does not see it set.
        /// </summary>
        protected override async Task ExecuteGoBackCommandAsync()
        {
            NavigationServiceParameters.IsMoneyTransferChangeCountryEvent = false;

            await base.ExecuteGoBackCommandAsync();
        }

        private Task ExecuteChangeCountryCommandAsync() =>
            TaskManager.ExecuteWithCancellationToken(ct => ExecuteChangeCountryCommandAsync(ct));

        /// <summary>
        /// The IsBusy check keeps a second tap from opening another picker while one command is
        /// running.
        /// </summary>
        private async Task ExecuteChangeCountryCommandAsync(CancellationToken cancellationToken)
        {
            if (IsBusy) return;

            var trackingData = new Dictionary<string, string>
            {
                { "Nationality", _userProfile?.Nationality ?? string.Empty },
                { "default country selected", Country?.Name ?? string.Empty }
            };
            EventTracker?.Log("v2_transfer_country_removal_option", trackingData);

            // The picker gets this screen's key both as its dismiss destination and as the
            // selection origin, with the transfer type set to beneficiary.
            NavigationService.AddParameter("SelectCountryDismissModalDestination", NavigationKey);
            NavigationServiceParameters.CountrySelectionOrigin = NavigationKey;
            NavigationServiceParameters.SelectCountryTransferType = "MoneyTransferBeneficiary";
            NavigationServiceParameters.IsMoneyTransferChangeCountryEvent = true;

            await NavigateToAsync("CountrySelection", NavigationLink.Modal);
        }

        /// <summary>
        /// Rebuilds the fields the same way StartAsync does, then fills a missing country from the
        /// money-transfer country list when the profile is known. Errors go to ErrorHandler. The
        /// finally block raises Country and Details notifications on both paths, so bindings
        /// refresh even after a failure.
        /// </summary>
        private async Task LoadCountryDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                _country = NavigationService.GetParameter<Country>("SelectedCountry");

                var country2 = _country?.Code2 ?? string.Empty;

                if (IsInCashpickupExperiment && StringsHelpers.EqualsCI(country2, "NP"))
                {
                    _details = GetInputDetailsForCashPickupExperiment();
                }
                else
                {
                    _details = InputDetailsFactory.Get(this, NavigationKey, country2);
                }

                NavigationHelpersCore.DeleteInputDetailsFromNavigationParameters(NavigationService, Details);

                if (_country == null && _userProfile != null)
                {
                    var countries = await _moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken);
                    // The match compares each country's Code3 with the profile's Nationality using
                    // ordinal, case-sensitive string equality.
                    var currentCountry = countries?.First(c => c.Code3 == _userProfile.Nationality);

                    if (currentCountry != null)
                    {
                        _country = currentCountry;
                    }
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                RaisePropertyChanged(nameof(Country));
                RaisePropertyChanged(nameof(Details));
            }
        }

        /// <summary>
        /// The fields are stored in navigation parameters before any check, so they are already
        /// there even when this method returns early.
        /// </summary>
        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            NavigationHelpersCore.AddInputDetailsToNavigationParameters(NavigationService, Details);

            var creditType = NavigationServiceParameters.MoneyTransfer.Method;

            // Falls back to the navigation parameter; if that is also missing, a generic error is
            // shown and the method returns without navigating.
            if (_country == null)
            {
                _country = NavigationService.GetParameter<Country>("SelectedCountry");

                if (_country == null)
                {
                    await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, null, true);
                    return;
                }
            }

            var country2 = _country?.Code2 ?? string.Empty;

            // Only this branch checks the name; IsFullNameValid shows its own dialog on failure
            // and stores the name parts on success.
            if (IsInCashpickupExperiment && country2.Equals("NP"))
            {
                var fullName = Details.First(null);

                var isFullNameValid = await IsFullNameValid(fullName);

                if (!isFullNameValid) return;
            }

            // No name or error is passed, so both tracked events report status "success".
            LogContinueEvent(_country?.Name);

            await NavigateToAsync("BeneficiaryDetails", NavigationLink.Simple);
        }

        /// <summary>
        /// A null country, or any Code2 other than "IN" (case-insensitive), leads to
        /// MoneyTransferSearchBank.
        /// </summary>
        private Task ContinueWithBankTransferDetailsAsync()
        {
            var countryKey = NavigationService.GetParameter<Country>("SelectedCountry");
            return countryKey != null && StringsHelpers.EqualsCI(countryKey.Code2, "IN")
                ? NavigateToAsync("MoneyTransferBeneficiarySelectOption", NavigationLink.Simple)
                : NavigateToAsync("MoneyTransferSearchBank", NavigationLink.Simple);
        }

        /// <summary>
        /// A null or blank Code2 shows a generic error instead of navigating; "IN" leads to the
        /// bank details screen and anything else to bank search.
        /// </summary>
        private async Task ContinueWithBankTransferDetailsAsync(Country country, CancellationToken cancellationToken)
        {
            var countryCode = country?.Code2;

            if (string.IsNullOrWhiteSpace(countryCode))
            {
                await ErrorHandler.HandleErrorAsync("Generic", cancellationToken, null, true);
                return;
            }

            if (StringsHelpers.EqualsCI(countryCode, "IN"))
            {
                await NavigateToAsync("MoneyTransferBeneficiaryBankDetails", NavigationLink.Simple);
            }
            else
            {
                await NavigateToAsync("MoneyTransferSearchBank", NavigationLink.Simple);
            }
        }

        /// <summary>
        /// Null Details gives false, a missing validator gives true, and otherwise every detail
        /// must pass CheckRule. An empty list therefore gives true.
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
                CanContinue = true;
                return;
            }

            foreach (var detail in Details)
            {
                //if we even find one input value where the validation fails, we need to return false
                if (!_inputDetailsValidator.CheckRule(detail))
                {
                    CanContinue = false;
                    return;
                }
            }

            CanContinue = true;
        }

        /// <summary>
        /// Sends two events with the same country, name and error values; the second adds the
        /// screen name, title and an outcome.
        /// </summary>
        private void LogContinueEvent(string countryName, string beneficiciaryName = null, string errorMessage = null)
        {
            var trackingData = new Dictionary<string, string>
            {
                { "Country Selected", countryName ?? string.Empty },
                { "Beneficiary Name", beneficiciaryName ?? string.Empty },
                { "Error Message", errorMessage ?? string.Empty }
            };
            EventTracker?.Log("v2_transfer_personal_details_next", trackingData);

            // Example: errorMessage null or "  " gives "success"; any visible message gives
            // "fail".
            var status = string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
            trackingData = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title },
                { "Country Selected", countryName ?? string.Empty },
                { "Beneficiary Name", beneficiciaryName ?? string.Empty },
                { "Error Message", errorMessage ?? string.Empty },
                { "Status", status ?? string.Empty }
            };
            EventTracker?.Log("v3_mt_continue_button_submit", trackingData);
        }

        /// <summary>
        /// A single mandatory letters-only field of 3 to 101 characters, focused on display, tagged
        /// with the current country's Code2 (or "" when the country is null).
        /// </summary>
        private List<InputDetail> GetInputDetailsForCashPickupExperiment()
        {
            return new List<InputDetail>
            {
                new InputDetail(this)
                {
                    Type = "FullName",
                    IsMandatory = true,
                    MinLength = LENGTH_MIN_FULL_NAME,
                    MaxLength = LENGTH_MAX_FULL_NAME,
                    DigitType = InputFieldDigitType.Alpha,
                    CountryCode2 = _country?.Code2 ?? string.Empty,
                    RequestFocus = true
                }
            };
        }

        /// <summary>
        /// Collapses each run of whitespace to one space, trims, and splits on spaces. Example: "
        /// Ram  Bahadur Thapa " becomes first "Ram", middle "Bahadur", last "Thapa". A null detail
        /// is logged without an error message and fails without a dialog. Every later failure logs
        /// the message and shows it in a dialog before returning false.
        /// </summary>
        private async Task<bool> IsFullNameValid(InputDetail detail)
        {
            if (detail == null)
            {
                LogContinueEvent(_country?.Name);
                return false;
            }

            var trimmedName = Regex.Replace(detail.Value, @"\s+", " ").Trim();
            var splitNames = trimmedName?.Split(" ");

            if (splitNames == null)
            {
                LogContinueEvent(_country?.Name);
                return false;
            }

            var count = splitNames.Length;

            //if the full name does not contain first and last names minimally
            if (count <= 1)
            {
                var errorMessage = LocalizationHelpers.GetString("MT_PersonalDetails_FullNameValidation");
                LogContinueEvent(_country?.Name, trimmedName, errorMessage);
                await _dialogService.ShowAsync(errorMessage, CTA_OkGotIt, CancellationToken.None);
                return false;
            }

            var middleName = string.Empty;
            var firstName = splitNames[0];
            var lastName = splitNames[count - 1];

            //if a middle name exists, we add it to a string object
            for (var index = 1; index < count - 1; index++)
            {
                middleName = !string.IsNullOrWhiteSpace(middleName) ? $"{middleName} {splitNames[index]}" : splitNames[index] ?? "";
            }

            //if the first or last names have less than 3 characters each
            if (firstName.Length < detail.MinLength || lastName.Length < detail.MinLength)
            {
                var errorMessage = LocalizationHelpers.GetString("MT_PersonalDetails_MinChars_Validation_Message");
                LogContinueEvent(_country?.Name, trimmedName, errorMessage);
                await _dialogService.ShowAsync(errorMessage, CTA_OkGotIt, CancellationToken.None);
                return false;
            }

            //if first name has more than 25 characters
            if (firstName.Length > 25)
            {
                var errorMessage = LocalizationHelpers.GetString("MT_PersonalDetails_FirstName_MaxChars_Validation_Message");
                LogContinueEvent(_country?.Name, trimmedName, errorMessage);
                await _dialogService.ShowAsync(errorMessage, CTA_OkGotIt, CancellationToken.None);
                return false;
            }

            //if last name has more than 50 characters
            if (lastName.Length > 50)
            {
                var errorMessage = LocalizationHelpers.GetString("MT_PersonalDetails_LastName_MaxChars_Validation_Message");
                LogContinueEvent(_country?.Name, trimmedName, errorMessage);
                await _dialogService.ShowAsync(errorMessage, CTA_OkGotIt, CancellationToken.None);
                return false;
            }

            //if middle name has more than 24 characters
            if (!string.IsNullOrWhiteSpace(middleName) && middleName.Length > 24)
            {
                var errorMessage = LocalizationHelpers.GetString("MT_PersonalDetails_MiddleName_MaxChars_Validation_Message");
                LogContinueEvent(_country?.Name, trimmedName, errorMessage);
                await _dialogService.ShowAsync(errorMessage, CTA_OkGotIt, CancellationToken.None);
                return false;
            }

            // Stored only once every rule passes; the middle name is stored as an empty string
            // when there are only two parts.
            NavigationService.AddParameter("FirstName", firstName);
            NavigationService.AddParameter("LastName", lastName);
            NavigationService.AddParameter("MiddleName", middleName);

            return true;
        }
    }
}
