/*
 * Lists the mobile recharge operators for one country and hands the chosen operator on to the
 * beneficiary details step. StartAsync picks a default country (the user's nationality, then a
 * fixed fallback, then the first available country), loads that country's operators by its
 * two-letter code, and then drops any stale SelectedOperatorCode parameter. Changing the country
 * opens a modal country picker. OnModalResultAsync reads the picked country back and reloads
 * operators only when the code actually changed. The user profile and country list are kept in
 * fields, so a restart of the screen reuses them instead of fetching them again.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Core.Modules.MobileRecharge.InternationalRecharge
{
    public class MobileRechargeOperatorSelectionViewModel : ViewModelBase
    {
        private IReadOnlyList<MobileRechargeOperator> _operators;
        private Country _country;
        private readonly IMobileRechargeService _mobileRechargeService;
        private UserProfile _userProfile;
        private readonly IUsersService _usersService;
        private IReadOnlyList<Country> _countries;

        public IReadOnlyList<MobileRechargeOperator> Operators
        {
            get => _operators;
            private set => Set(ref _operators, value);
        }

        public Country Country
        {
            get => _country;
            private set => Set(ref _country, value);
        }

        public IAsyncCommand<MobileRechargeOperator> SelectOperatorAsyncCommand { get; }
        public IAsyncCommand ChangeCountryAsyncCommand { get; }

        public override string NavigationKey => "MobileRechargeOperatorSelection";

        public MobileRechargeOperatorSelectionViewModel(ITaskManagerFactory taskManagerFactory,
                                                        INavigationService navigationService,
                                                        IMobileRechargeService mobileRechargeService,
                                                        IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _usersService = usersService;

            SelectOperatorAsyncCommand = Command<MobileRechargeOperator>.Async(ExecuteSelectOperatorAsyncCommand);
            ChangeCountryAsyncCommand = Command.Async(ExecuteChangeCountryCommandAsync);
        }

        /// <summary>
        /// Ignores a missing country or a blank Code2. For example, if the current country is AE
        /// and the picker returns AE, nothing happens; if it returns IN, the field is replaced, the
        /// operators are reloaded for IN, and then the Country change is raised.
        /// </summary>
        public async Task OnModalResultAsync()
        {
            var result = NavigationService.GetParameter<Country>("SelectedCountry");

            var code2 = result?.Code2;

            if (!string.IsNullOrWhiteSpace(code2))
            {
                var previousCountryCode = Country?.Code2 ?? string.Empty;

                if (previousCountryCode != code2)
                {
                    // Assigned to the field directly so the operator load below already sees the
                    // new code; the Country notification is raised only after the reload.
                    _country = result;

                    await TaskManager.ExecuteWithCancellationToken(GetMobileRechargeOperatorsAsync);

                    RaisePropertyChanged(nameof(Country));
                }
            }
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("International_Recharge");
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            await InitCountryAsync(cancellationToken);

            await GetMobileRechargeOperatorsAsync(cancellationToken);

            NavigationService.DeleteParameter("SelectedOperatorCode");
        }

        private async Task ExecuteChangeCountryCommandAsync()
        {
            // Prevents opening the picker while the screen is loading.
            if (IsBusy)
                return;

            // Country changes are allowed only for the "International" method type, compared
            // case-sensitively, and never in the beneficiary wizard flow named here.
            if (NavigationServiceParameters.WizardFlow == "C3ToC3AddBeneficiary"
                || NavigationServiceParameters.MobileRecharge.MethodType != "International")
            {
                return;
            }

            NavigationService.AddParameter("SelectCountryDismissModalDestination", NavigationKey);

            NavigationServiceParameters.SelectCountryTransferType = "MobileRecharge";
            NavigationServiceParameters.CountrySelectionOrigin = NavigationKey;

            await NavigateToAsync("CountrySelection", NavigationLink.Modal);
        }

        private async Task ExecuteSelectOperatorAsyncCommand(MobileRechargeOperator @operator)
        {
            // If the operator is null, the code and regex parameters are stored as null and an
            // empty name is logged.
            NavigationService.AddParameter("SelectedCountry", Country);
            NavigationService.AddParameter("SelectedOperatorCode", @operator?.OperatorCode);
            NavigationService.AddParameter("PhoneNumberValidationRegex",
                @operator?.PhoneNumberValidationRegex);

            EventTracker.Log("v2_recharge_operator_select",
                new Dictionary<string, string>
                {
                    { "Operator", @operator?.Name ?? string.Empty }
                });

            await NavigateToAsync("MobileRechargeBeneficiaryDetails", NavigationLink.Simple);
        }

        /// <summary>
        /// On failure Operators becomes null instead of keeping the old list. The finally block
        /// raises the change in both the success and failure cases, so the view always refreshes.
        /// </summary>
        private async Task GetMobileRechargeOperatorsAsync(CancellationToken cancellationToken)
        {
            try
            {
                _operators = await _mobileRechargeService.GetMobileRechargeOperatorsAsync(_country?.Code2, cancellationToken);
            }
            catch (Exception exception)
            {
                _operators = null;

                EventTracker?.ErrorAsync(exception);
            }
            finally
            {
                RaisePropertyChanged(nameof(Operators));
            }
        }

        private async Task InitCountryAsync(CancellationToken cancellationToken)
        {
            // Cleared first so a country from an earlier start cannot survive a failed lookup.
            _country = null;

            try
            {
                IncrementBusyCounter();

                // These ??= assignments fetch only while the field is null; a null result from a
                // service is fetched again on the next start.
                _userProfile ??= await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                _countries ??= await _mobileRechargeService.GetMobileRechargeCountriesAsync(cancellationToken);
                // Matches the profile nationality against each country's three-letter Code3,
                // case-insensitively, skipping null entries.
                _country = EnumerableHelpers.First(_countries, c => c != null && StringsHelpers.EqualsCI(c.Code3, _userProfile?.Nationality));
            }
            catch (Exception exception)
            {
                _country = null;

                await EventTracker?.ErrorAsync(exception);
            }
            finally
            {
                // Runs after both success and failure. When no country matched the nationality, it
                // tries Code3 "IND", then the first entry with no filter. Country is raised only
                // after this choice, so the view sees one final value.
                _country ??= EnumerableHelpers.First(_countries, c => c != null && StringsHelpers.EqualsCI(c.Code3, "IND"))
                             ?? EnumerableHelpers.First(_countries, null);

                RaisePropertyChanged(nameof(Country));

                DecrementBusyCounter();
            }

        }
    }
}
