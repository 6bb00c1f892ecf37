/*
 * Drives the mobile recharge beneficiaries screen: on start it loads the cached user profile, the
 * saved beneficiaries, an optional promotion gated by remote configuration, the UAE operators, a
 * default country and that country's operators. Three commands lead the user on. Picking a
 * beneficiary routes to the local or international flow, picking an operator routes by its
 * recharge method, and changing country opens a modal picker whose result OnModalResultAsync reads
 * back. Every route first writes values into NavigationService parameters or into static
 * NavigationServiceParameters fields and only then navigates, so the next screen can read them.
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
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MobileRecharge;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;
using BelteZo.Models.Navigation;
using BelteZo.Base.Monitoring;

namespace BelteZo.Core.Modules.MobileRecharge.Beneficiaries
{
    public class MobileRechargeBeneficiariesV2ViewModel : BelteZo.Base.ViewModels.ViewModelBase
    {
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly Services.Users.IUsersService _userService;
        private readonly BelteZo.Base.Services.Essentials.IRemoteConfigurationService _remoteConfigurationService;

        /// <summary>
        /// Recharge countries, fetched once by InitCountryAsync and reused by later calls to it.
        /// </summary>
        private IReadOnlyList<Country> _countries;
        /// <summary>
        /// Filled only by InitCountryAsync, and only while still null. StartAsync reads the profile
        /// into a local, so the first InitCountryAsync call fetches it from the cache again.
        /// </summary>
        private UserProfile _userProfile;
        /// <summary>
        /// Copied from the cached profile in StartAsync and sent as "Account Status" in the
        /// analytics events, with null sent as an empty string.
        /// </summary>
        private string _emiratesIdStatus;
        /// <summary>
        /// Country, the two operator lists and Beneficiaries raise change notification through Set.
        /// InitCountryAsync, OnModalResultAsync and the operator loaders write the backing fields
        /// directly and raise the change themselves.
        /// </summary>
        private Country _country;
        private IReadOnlyList<MobileRechargeOperator> _internationalRechargeOperators;
        private IReadOnlyList<MobileRechargeOperator> _localRechargeOperators;
        private IReadOnlyList<MobileRechargeBeneficiary> _beneficiaries;

        public Country Country
        {
            get => _country;
            private set => Set(ref _country, value);
        }

        public IReadOnlyList<MobileRechargeOperator> InternationalRechargeOperators
        {
            get => _internationalRechargeOperators;
            private set => Set(ref _internationalRechargeOperators, value);
        }

        public IReadOnlyList<MobileRechargeOperator> LocalRechargeOperators
        {
            get => _localRechargeOperators;
            private set => Set(ref _localRechargeOperators, value);
        }

        public IReadOnlyList<MobileRechargeBeneficiary> Beneficiaries
        {
            get => _beneficiaries;
            private set => Set(ref _beneficiaries, value);
        }

        public IAsyncCommand ChangeCountryAsyncCommand { get; }
        public IAsyncCommand<MobileRechargeBeneficiary> SelectBeneficiaryAsyncCommand { get; }
        public IAsyncCommand<MobileRechargeOperator> SelectMobileRechargeOperatorAsyncCommand { get; }

        /// <summary>
        /// The setter raises no notification. GetMobileRechargePromotionAsync raises it in its
        /// finally block, and the value stays null while the remote flag is off.
        /// </summary>
        public MobileRechargePromotion Promotion { get; private set; }

        public override string NavigationKey => "MobileRechargeBeneficiariesV2";


        public MobileRechargeBeneficiariesV2ViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMobileRechargeService mobileRechargeService, IUsersService usersService,
            BelteZo.Base.Services.Essentials.IRemoteConfigurationService remoteConfigurationsService)
            :
            base(taskManagerFactory, navigationService)
        {
            _mobileRechargeService = mobileRechargeService;
            _userService = usersService;
            _remoteConfigurationService = remoteConfigurationsService;

            SelectBeneficiaryAsyncCommand = Command<MobileRechargeBeneficiary>.Async(ExecuteSelectBeneficiaryCommandAsync);
            SelectMobileRechargeOperatorAsyncCommand = Command<MobileRechargeOperator>.Async(ExecuteSelectMobileRechargeOperatorAsyncCommand);
            ChangeCountryAsyncCommand = Command.Async(ExecuteChangeCountryCommandAsync);
        }

        /// <summary>
        /// Runs after the country picker closes. It only acts when the selected country has a
        /// non-blank Code2 that differs from the current one. For example, current "IN" and picked
        /// "IN" does nothing, while picked "PK" reloads the operators.
        /// </summary>
        public async Task OnModalResultAsync()
        {
            var navigationParameter = NavigationService.GetParameter<Country>(NavigationServiceParameters.SelectedCountry);

            if (navigationParameter is not null &&
               !string.IsNullOrWhiteSpace(navigationParameter.Code2) &&
               (Country?.Code2 ?? string.Empty) != navigationParameter.Code2)
            {
                // The backing field is set and Country is raised only after the operators for the
                // new code have been fetched, so bindings see the country and its operators change
                // together.
                _country = navigationParameter;
                await TaskManager.ExecuteWithCancellationToken(GetInternationalRechargeOperatorsAsync);
                RaisePropertyChanged(nameof(Country));
            }
        }

        /// <summary>
        /// The order matters. InitCountryAsync must finish before
        /// GetInternationalRechargeOperatorsAsync, which reads _country?.Code2 and would otherwise
        /// request operators for a null code.
        /// </summary>
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var userProfile = await _userService.GetUserProfileFromCacheAsync(cancellationToken);

            _emiratesIdStatus = userProfile?.EmiratesIdStatus;

            await GetBeneficiariesAsync(cancellationToken);

            await GetMobileRechargePromotionAsync(cancellationToken);

            await GetLocalRechargeOperatorsAsync(cancellationToken);

            await InitCountryAsync(cancellationToken);
            await GetInternationalRechargeOperatorsAsync(cancellationToken);
        }

        private async Task GetMobileRechargePromotionAsync(CancellationToken cancellationToken)
        {
            try
            {
                // The promotion is fetched only when this remote flag is true, with false passed
                // to GetBooleanAsync as the default.
                var enableBannerRemoteConfigKey = BelteZo.Base.Services.Helpers.FirebaseRemoteConfiguration.GetKey("enable_mobile_recharge_promotion", true);
                var enableBanner = await _remoteConfigurationService.GetBooleanAsync(enableBannerRemoteConfigKey, false);

                if (enableBanner)
                {
                    Promotion = await _mobileRechargeService.GetMobileRechargePromotionAsync(cancellationToken);
                }
            }
            catch (Exception ex)
            {
                // On any failure the error goes to the shared handler and Promotion is cleared, so
                // no stale promotion survives a failed reload.
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);

                Promotion = null;
            }
            finally
            {
                RaisePropertyChanged(nameof(Promotion));

                // The screen-open event is logged in finally, so it fires once per load whether
                // the flag is off or the fetch succeeds or fails. The flag value is "True" only
                // when the promotion has a non-blank image URL.
                var parameters = new Dictionary<string, string>()
                {
                    { "Promotion banner present", (!string.IsNullOrWhiteSpace(Promotion?.PromotionImageUrl)).ToString() }
                };

                EventTracker.Log(EventNames.v2_recharge_beneficiaries_new_screen_open, parameters);
            }
        }

        private async Task GetBeneficiariesAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Paired with DecrementBusyCounter in finally so the counter stays balanced when
                // the fetch throws.
                IncrementBusyCounter();

                // When this call throws, the assignment never happens and Beneficiaries keeps its
                // previous value.
                Beneficiaries = await _mobileRechargeService.GetMobileRechargeBeneficiariesAsync(string.Empty, cancellationToken);
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();

                RaisePropertyChanged(nameof(Beneficiaries));
            }
        }

        /// <summary>
        /// Clears earlier mobile recharge navigation parameters, logs the selection, then
        /// dispatches on RechargeType with an exact, case-sensitive match. Values other than
        /// "Local" and "International" return a completed task and navigate nowhere.
        /// </summary>
        private Task ExecuteSelectBeneficiaryCommandAsync(MobileRechargeBeneficiary beneficiary)
        {
            try
            {
                IncrementBusyCounter();

                NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);

                LogBeneficiarySelectedEvent(beneficiary);

                switch (beneficiary.RechargeType)
                {
                    case "Local":
                        return SelectLocalBeneficiaryAsync(beneficiary);
                    case "International":
                        return SelectInternationalBeneficiaryAsync(beneficiary);
                }

                return Task.CompletedTask;
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Runs the international flow through TaskManager so it gets a cancellation token.
        /// </summary>
        private Task SelectInternationalBeneficiaryAsync(MobileRechargeBeneficiary beneficiary)
        {
            return TaskManager.ExecuteWithCancellationToken(ct => SelectInternationalBeneficiaryAsync(beneficiary, ct));
        }

        /// <summary>
        /// The local flow needs no server call: it passes the beneficiary, sets the static
        /// MethodType to "Local" and opens LocalRechargeMain.
        /// </summary>
        private Task SelectLocalBeneficiaryAsync(MobileRechargeBeneficiary beneficiary)
        {
            NavigationService.AddParameter(NavigationServiceParameters.MobileRecharge.SelectedBeneficiary, beneficiary);

            NavigationServiceParameters.MobileRecharge.MethodType = "Local";

            return NavigateToAsync("LocalRechargeMain", NavigationLink.Simple);
        }

        /// <summary>
        /// Asks the server about the beneficiary's last transaction. If an update is required, it
        /// deletes the stored beneficiary and sends the user to operator selection so it can be
        /// added again. Otherwise it goes straight to product selection.
        /// </summary>
        private async Task SelectInternationalBeneficiaryAsync(MobileRechargeBeneficiary beneficiary, CancellationToken cancellationToken)
        {
            string navigationKey = string.Empty;
            var isBeneficiaryUpdateRequired = false;

            // A null beneficiary ends the flow with no navigation and no parameters set.
            if (beneficiary is null)
            {
                return;
            }

            try
            {
                var beneficiaryStatus = await _mobileRechargeService.GetIntlRechargeLastTransactionStatusAsync(beneficiary.BeneficiaryId, cancellationToken);

                if (beneficiaryStatus is not null)
                {
                    isBeneficiaryUpdateRequired = beneficiaryStatus.IsBeneficiaryUpdateRequired;

                    if (isBeneficiaryUpdateRequired)
                    {
                        await _mobileRechargeService.DeleteMobileRechargeBeneficiaryAsync(beneficiary.BeneficiaryId, cancellationToken);
                    }
                }

                // A null status leaves the flag false, so it leads to product selection.
                navigationKey = isBeneficiaryUpdateRequired ? NavigationKeys.MobileRechargeOperatorSelection : NavigationKeys.InternationalRechargeSelectProduct;
            }
            catch (Exception ex)
            {
                // A failure in the status check or the delete falls back to product selection. The
                // error is only reported to the event tracker, not to the user.
                navigationKey = NavigationKeys.InternationalRechargeSelectProduct;
                isBeneficiaryUpdateRequired = false;

                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                // Runs on every non-null path, so navigation always happens with the method type,
                // the full beneficiary list and the selected beneficiary in place.
                NavigationServiceParameters.MobileRecharge.MethodType = "International";
                NavigationService.AddParameter(NavigationServiceParameters.MobileRecharge.Beneficiaries, Beneficiaries);
                NavigationService.AddParameter(NavigationServiceParameters.MobileRecharge.SelectedBeneficiary, beneficiary);

                await NavigateToAsync(navigationKey, NavigationLink.Simple);
            }
        }

        /// <summary>
        /// Maps a recharge method to its analytics event with case-sensitive matches. Any other
        /// method leaves the event name empty, which is still passed to Log.
        /// </summary>
        private void LogAddBeneficiaryEvent(string method)
        {
            var parameters = new Dictionary<string, string>
            {
                { "Account Status", _emiratesIdStatus ?? string.Empty }
            };

            var @event = string.Empty;
            switch (method)
            {
                case "Local":
                    @event = EventNames.v2_recharge_local_select;
                    break;
                case "International":
                    @event = EventNames.v2_recharge_intl_select;
                    break;
                case "CallingCards":
                    @event = EventNames.v2_recharge_calling_card_select;
                    break;
                case "LocalCallingCards":
                    @event = EventNames.v2_recharge_local_calling_card_select;
                    break;
            }

            EventTracker?.Log(@event, parameters);
        }

        /// <summary>
        /// Builds the shared selection parameters, with nulls sent as empty strings. "Beneficiary
        /// Country" is added only for international beneficiaries.
        /// </summary>
        private void LogBeneficiarySelectedEvent(MobileRechargeBeneficiary beneficiary)
        {
            var parameters = new Dictionary<string, string>
            {
                { "Account Status", _emiratesIdStatus ?? string.Empty },
                { "Mobile Number", beneficiary?.PhoneNumber ?? string.Empty },
                { EventKey.@operator, beneficiary?.ProviderName ?? string.Empty },
                { EventKey.MarketingPlatformName, Globals.MarketingPlatformName }
            };

            var @event = string.Empty;
            switch (beneficiary.RechargeType)
            {
                case "Local":
                    @event = EventNames.v2_recharge_local_benef_select;
                    break;
                case "International":
                    @event = EventNames.v2_recharge_intl_benef_select;
                    parameters.Add("Beneficiary Country", beneficiary?.CountryCode ?? string.Empty);
                    break;
            }

            EventTracker?.Log(@event, parameters);
        }

        /// <summary>
        /// Ignored while busy. Otherwise it records where the picker should return and which flow
        /// opened it, then shows CountrySelection modally. The choice comes back through
        /// OnModalResultAsync.
        /// </summary>
        private async Task ExecuteChangeCountryCommandAsync()
        {
            if (IsBusy)
            {
                return;
            }

            NavigationService.AddParameter(NavigationServiceParameters.SelectCountryDismissModalDestination, "MobileRechargeMain");
            NavigationServiceParameters.SelectCountryTransferType = "MobileRecharge";
            NavigationServiceParameters.CountrySelectionOrigin = "MobileRechargeMain";

            await NavigateToAsync("CountrySelection", NavigationLink.Modal);
        }

        /// <summary>
        /// Resets _country first so a country from an earlier call never survives. It then looks
        /// for the country whose Code3 matches the user's nationality, ignoring case.
        /// </summary>
        private async Task InitCountryAsync(CancellationToken cancellationToken)
        {
            _country = null;

            try
            {
                IncrementBusyCounter();

                if (_userProfile is null)
                {
                    _userProfile = await _userService.GetUserProfileFromCacheAsync(cancellationToken);
                }

                if (_countries is null)
                {
                    _countries = await _mobileRechargeService.GetMobileRechargeCountriesAsync(cancellationToken);
                }

                // First returns null when no country matches the user's nationality, for example
                // when nationality is null. Nothing is thrown; the null country makes the fallback
                // below apply.
                _country = _countries.First(c => c is not null && StringsHelpers.EqualsCI(c.Code3, _userProfile?.Nationality));
            }
            catch (Exception ex)
            {
                // Clearing the country here makes the fallback in finally apply after any failure,
                // including a failed profile or country fetch.
                _country = null;

                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                //Fallback to India in case the country is not found in the available countries for recharge
                _country ??= _countries.First(c => c is not null && StringsHelpers.EqualsCI(c.Code3, "IND"))
                    ?? _countries.First();

                // Country is raised once, after the fallback, whichever path was taken.
                RaisePropertyChanged(nameof(Country));
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Requests operators for the current country's Code2. That code is null when no country
        /// was chosen.
        /// </summary>
        private async Task GetInternationalRechargeOperatorsAsync(CancellationToken cancellationToken)
        {
            try
            {
                _internationalRechargeOperators = await _mobileRechargeService.GetMobileRechargeOperatorsAsync(_country?.Code2, cancellationToken);
                RaisePropertyChanged(nameof(InternationalRechargeOperators));
            }
            catch (Exception ex)
            {
                // On failure the list is emptied and the change is raised, so the view drops the
                // operators of the previous country (it ignores a null list).
                _internationalRechargeOperators = new List<MobileRechargeOperator>();
                RaisePropertyChanged(nameof(InternationalRechargeOperators));

                EventTracker?.ErrorAsync(ex);
            }
        }

        /// <summary>
        /// A null operator is ignored. Otherwise it logs the add event, clears old parameters, and
        /// passes the country, operator code and phone validation regex. It then routes by method
        /// type, ignoring case, so a method outside the four handled values sets parameters but
        /// navigates nowhere.
        /// </summary>
        private async Task ExecuteSelectMobileRechargeOperatorAsyncCommand(MobileRechargeOperator @operator)
        {
            if (@operator is null)
            {
                return;
            }

            LogAddBeneficiaryEvent(@operator.RechargeMethodType);

            NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);

            NavigationService.AddParameter(NavigationServiceParameters.SelectedCountry, Country);
            NavigationService.AddParameter(NavigationServiceParameters.MobileRecharge.SelectedOperatorCode, @operator.OperatorCode);
            NavigationService.AddParameter(NavigationServiceParameters.MobileRecharge.PhoneNumberValidationRegex, @operator.PhoneNumberValidationRegex);

            // The static MethodType is set from the operator here. The LocalCallingCards branch
            // below overwrites it with its literal form.
            NavigationServiceParameters.MobileRecharge.MethodType = @operator.RechargeMethodType;

            var parameters = new Dictionary<string, string>
            {
                { EventKey.@operator, @operator.Name ?? string.Empty }
            };

            EventTracker.Log(EventNames.v2_recharge_operator_select, parameters);

            if (@operator.RechargeMethodType.EqualsCI("Local") || @operator.RechargeMethodType.EqualsCI("International"))
            {
                // Only the Local and International flows receive the beneficiary list, which the
                // details screen gets alongside the operator data.
                NavigationService.AddParameter(NavigationServiceParameters.MobileRecharge.Beneficiaries, Beneficiaries);
                await NavigateToAsync("MobileRechargeBeneficiaryDetails", NavigationLink.Simple);
            }
            else if (@operator.RechargeMethodType.EqualsCI("CallingCards"))
            {
                await NavigateToAsync("InternationalCallingCardSelectOperator", NavigationLink.Simple);
            }
            else if (@operator.RechargeMethodType.EqualsCI("LocalCallingCards"))
            {
                NavigationServiceParameters.MobileRecharge.MethodType = "LocalCallingCards";
                await NavigateToAsync("LocalRechargeMain", NavigationLink.Simple);
            }
        }

        /// <summary>
        /// Local operators always use the UAE code, whatever Country is selected. On failure the
        /// field is set to null without a change notification, unlike the international list, which
        /// is emptied and raised.
        /// </summary>
        private async Task GetLocalRechargeOperatorsAsync(CancellationToken cancellationToken)
        {
            try
            {
                _localRechargeOperators = await _mobileRechargeService.GetMobileRechargeOperatorsAsync(CountryHelper.UAE.Code2, cancellationToken);
                RaisePropertyChanged(nameof(LocalRechargeOperators));
            }
            catch (Exception ex)
            {
                _localRechargeOperators = null;

                EventTracker?.ErrorAsync(ex);
            }
        }
    }
}
