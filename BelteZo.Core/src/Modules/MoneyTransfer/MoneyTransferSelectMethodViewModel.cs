/*
 * Lists the transfer methods available for a chosen destination corridor and records the user's
 * pick for the later beneficiary steps. StartAsync reads the corridor from the SelectedCountry
 * navigation parameter, copies its methods into TransferTypes and stores a remote-config flag in
 * the shared MoneyTransfer parameters. A reload fills Country instead, falling back to the
 * corridor that matches the user's nationality. Selecting a method writes its type and provider
 * details into those shared parameters, logs analytics and opens BeneficiaryDetails. The user
 * profile is fetched from cache only while it is still null, then reused.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using System.Collections.Generic;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Helpers;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferSelectMethodViewModel : ViewModelBase
    {
        private readonly IPlatformService _platformService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IUsersService _usersService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        /// <summary>
        /// Cached user profile, loaded lazily by whichever of StartAsync, the reload or the
        /// change-country command runs first. It may stay null, and the code that reads it checks
        /// for null.
        /// </summary>
        private UserProfile _userProfile;
        /// <summary>
        /// Filled by StartAsync straight from the navigation parameter. It is assigned through the
        /// field, so no SelectedCountry change notification is raised, but LogSelectTransferType
        /// still reads it for analytics.
        /// </summary>
        private Corridor _selectedCountry;
        private IList<MoneyTransferCorridorMethod> _transferTypes;
        /// <summary>
        /// Filled by LoadCountryDetailsAsync, which can fall back to a corridor matched on
        /// nationality. The Country change notification is raised in that method's finally block.
        /// </summary>
        private Corridor _country;

        public override string NavigationKey => "MoneyTransferSelectMethod";

        public Corridor SelectedCountry
        {
            get => _selectedCountry;
            private set => Set(ref _selectedCountry, value);
        }

        public IList<MoneyTransferCorridorMethod> TransferTypes
        {
            get => _transferTypes;
            set => Set(ref _transferTypes, value);
        }

        public Corridor Country
        {
            get => _country;
            private set => Set(ref _country, value);
        }

        /// <summary>
        /// Reads 0 until the profile is loaded.
        /// </summary>
        public int MTInternationalBeneficiaryCount => _userProfile?.MTInternationalBeneficiaryCount ?? 0;

        public IAsyncCommand<MoneyTransferCorridorMethod> SelectMethodAsyncCommand { get; }
        public IAsyncCommand<MoneyTransferCorridorMethod> NavigateToPickUpLocationsAsyncCommand { get; }
        public IAsyncCommand ChangeCountryAsyncCommand { get; }
        public IAsyncCommand<string> NavigateToVideoHelpPageAsyncCommand { get; }

        public MoneyTransferSelectMethodViewModel(
            ITaskManagerFactory taskManagerFactory,
            IMoneyTransferService moneyTransferService,
            INavigationService navigationService,
            IPlatformService platformService,
            IUsersService usersService,
            IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _platformService = platformService;
            _usersService = usersService;
            _moneyTransferService = moneyTransferService;
            _remoteConfigurationService = remoteConfigurationService;

            NavigateToPickUpLocationsAsyncCommand = Command<MoneyTransferCorridorMethod>.Async(ExecuteNavigateToPickUpLocationsCommandAsync);
            SelectMethodAsyncCommand = Command<MoneyTransferCorridorMethod>.Async(ExecuteSelectMethodCommandAsync);
            // Only the change-country command is given a can-execute check.
            ChangeCountryAsyncCommand = Command.Async(ExecuteChangeCountryCommandAsync, DefaultCanExecuteAsync);
            NavigateToVideoHelpPageAsyncCommand = Command<string>.Async(ExecuteNavigateToVideoHelpPageCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                // The base start runs first, then the screen-load event, then the data. Any
                // exception from these steps, including the remote-config read, is passed to
                // EventTracker.ErrorAsync and does not propagate.
                await base.StartAsync(cancellationToken);

                var trackAnalytics = new Dictionary<string, string>
                {
                    { "ScreenName", NavigationKey },
                    { "Screen Title", Title }
                };

                EventTracker?.Log("v3_mt_screen_load", trackAnalytics);

                if (_userProfile == null)
                {
                    _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                }

                _selectedCountry = NavigationService.GetParameter<Corridor>("SelectedCountry");
                SetupTransferMethods(_selectedCountry);

                // The boolean goes into the shared MoneyTransfer parameters, not onto this view
                // model, with false passed as the fallback value.
                var remoteConfigKey = FirebaseRemoteConfiguration.GetKey("enable_remove_beneficiary_step", true);
                Models.NavigationServiceParameters.MoneyTransfer.IsRemoveBeneficiaryStepEnabled = await _remoteConfigurationService.GetBooleanAsync(remoteConfigKey, false);
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
        }

        private void SetupTransferMethods(Corridor country)
        {
            // Each call builds a fresh list, so a null corridor or one with no methods leaves
            // TransferTypes empty and drops the previous corridor's methods. The view is notified
            // by hand because the field is set directly.
            _transferTypes = new List<MoneyTransferCorridorMethod>();

            if (country != null && country.MoneyTransferMethods.Any())
            {
                foreach (var item in country.MoneyTransferMethods)
                {
                    _transferTypes.Add(item);
                }
            }

            RaisePropertyChanged(nameof(TransferTypes));
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("AddBeneficiary");

        protected override async Task ExecuteReloadAsync(CancellationToken cancellationToken)
        {
            try
            {
                await LoadCountryDetailsAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                // Reload failures go to the base ErrorHandler, whereas StartAsync reports its
                // failures to EventTracker.
                await base.ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            if (Models.NavigationServiceParameters.MoneyTransfer.IsMTStoriesEnabled)
            {
                // With the stories flag on, back skips the navigation stack. A profile with 2
                // international beneficiaries goes to MoneyTransferMain, while 0 or a null profile
                // goes to Dashboard, because null > 0 is false. Destination is reset to
                // International in both cases.
                var nextPage = _userProfile?.MTInternationalBeneficiaryCount > 0 ? "MoneyTransferMain" : "Dashboard";
                Models.NavigationServiceParameters.MoneyTransfer.Destination = Models.Consts.MoneyTransferDestination.International;
                await NavigateToAsync(nextPage, NavigationLink.Simple);
            }
            else
            {
                await base.ExecuteGoBackCommandAsync();
            }
        }

        private async Task LoadCountryDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                _country = NavigationService.GetParameter<Corridor>("SelectedCountry");

                if (_userProfile == null)
                {
                    _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                }

                // The corridor list is fetched only when no corridor came through navigation and a
                // profile exists, because the fallback compares the profile's Nationality with
                // each corridor's Code3.
                if (_country == null && _userProfile != null)
                {
                    var corridors = await _moneyTransferService.GetMoneyTransferCorridorsAsync(cancellationToken);

                    // First returns null when no corridor matches, as does a null corridor list.
                    // The country then stays null and TransferTypes is left empty; no error is
                    // reported.
                    var defaultCountry = corridors?.First(c => c.Code3 == _userProfile.Nationality);

                    if (defaultCountry != null)
                    {
                        _country = defaultCountry;
                    }
                }

                SetupTransferMethods(_country);
            }
            catch (Exception ex)
            {
                await base.ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                RaisePropertyChanged(nameof(Country));
            }
        }

        private async Task ExecuteChangeCountryCommandAsync()
        {
            // TaskManager supplies the cancellation token that the overload below needs for the
            // profile fetch.
            await TaskManager.ExecuteWithCancellationToken(async cancellationToken => await ExecuteChangeCountryCommandAsync(cancellationToken));
        }

        private async Task ExecuteChangeCountryCommandAsync(CancellationToken cancellationToken)
        {
            // Returns without doing anything while the view model is busy, so a tap during loading
            // does not open the modal.
            if (IsBusy)
            {
                return;
            }

            if (_userProfile == null)
            {
                _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            }

            var analyticsParameters = new Dictionary<string, string>
            {
                { "Nationality", _userProfile?.Nationality ?? string.Empty },
                { "default country selected", Country?.Name ?? string.Empty},
            };

            EventTracker?.Log("v2_transfer_country_removal_option", analyticsParameters);

            // Before the modal opens, this screen's key is stored as both the dismiss destination
            // and the selection origin, and the transfer type and change-country flag are set in
            // the shared parameters.
            NavigationService.AddParameter("SelectCountryDismissModalDestination", NavigationKey);
            Models.NavigationServiceParameters.CountrySelectionOrigin = NavigationKey;
            Models.NavigationServiceParameters.SelectCountryTransferType = "MoneyTransferBeneficiary";
            Models.NavigationServiceParameters.IsMoneyTransferChangeCountryEvent = true;

            await NavigateToAsync("MoneyTransferCountrySelection", NavigationLink.Modal);
        }

        private async Task ExecuteSelectMethodCommandAsync(MoneyTransferCorridorMethod methodType)
        {
            LogSelectTransferType(methodType);

            // Any bank or branch picked under an earlier method is dropped so it does not carry
            // over into the newly selected one.
            NavigationService.DeleteParameter("SelectedBank");
            NavigationService.DeleteParameter("MoneyTransferSearchBankBranch");
            Models.NavigationServiceParameters.MoneyTransfer.Method = methodType.MoneyTransferMethodType;
            Models.NavigationServiceParameters.MoneyTransfer.TransferMethod = methodType;

            // The type check ignores case, so 'wallet' and 'WALLET' both store the provider logo
            // and name in the wallet-specific fields. Other types store only the provider name, in
            // a separate field.
            if (StringsHelpers.EqualsCI("WALLET", methodType.MoneyTransferMethodType))
            {
                Models.NavigationServiceParameters.MoneyTransfer.SelectedWalletProviderLogo = methodType?.ProviderDetails?.ProviderLogoUrl;
                Models.NavigationServiceParameters.MoneyTransfer.SelectedWalletProviderName = methodType?.ProviderDetails?.ProviderName;
            }
            else
            {
                Models.NavigationServiceParameters.MoneyTransfer.SelectedProviderName = methodType?.ProviderDetails?.ProviderName;
            }

            // The country for this event is read again from the navigation parameter, not from
            // SelectedCountry.
            var country = NavigationService.GetParameter<Corridor>("SelectedCountry");

            var analyticParameters = new Dictionary<string, string>()
            {
                { "Beneficiary Country", country?.Name ?? string.Empty },
            };

            EventTracker.Log("transfer_select_country", analyticParameters);

            await NavigateToAsync("BeneficiaryDetails", NavigationLink.Simple);
        }

        private void LogSelectTransferType(MoneyTransferCorridorMethod methodType)
        {
            var analyticParameters = new Dictionary<string, string>
            {
                { "Beneficiary Country", SelectedCountry?.Name ?? string.Empty },
                { "Transfer Type", methodType?.MoneyTransferMethodType ?? string.Empty },
                { "MarketingPlatformName", BelteZo.Base.Services.Helpers.Globals.MarketingPlatformName },
            };

            // The same dictionary is reused: the first event gets three entries, then ScreenName,
            // Screen Title and Source are added, so the second event carries six.
            EventTracker?.Log("transfer_select_method", analyticParameters);
            analyticParameters.Add("ScreenName", NavigationKey);
            analyticParameters.Add("Screen Title", Title);

            analyticParameters.Add("Source", methodType?.Title);
            EventTracker?.Log("v3_mt_list_item_selected", analyticParameters);

            // An extra session event is logged only for users whose nationality equals IND,
            // compared without regard to case.
            if (_userProfile != null && StringsHelpers.EqualsCI(_userProfile.Nationality, "IND"))
            {
                EventTracker?.Log("uxcam_record_mt_ind_session");
            }
        }

        private async Task ExecuteNavigateToPickUpLocationsCommandAsync(MoneyTransferCorridorMethod moneyTransferMethod)
        {
            var isCashPickUp = "CASHPICKUP".Equals(moneyTransferMethod.MoneyTransferMethodType, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Hands off to the shared helper, passing this screen's key along.
        /// </summary>
        private async Task ExecuteNavigateToVideoHelpPageCommandAsync(string identifier)
        {
            await MoneyTransferHelpers.ExecuteNavigateToVideoHelpPageCommandAsync(identifier, NavigationKey);
        }
    }
}
