/*
 * Loads the countries for a country picker, asking whichever service matches the static
 * NavigationServiceParameters.SelectCountryTransferType, and hands the picked country back through
 * navigation parameters. StartAsync clears both lists and fills them through one of three loaders
 * that write the backing fields directly. Its finally block then raises change notifications for
 * the title and both lists, so the view refreshes once even after an error. A pick arrives through
 * SelectCountryAsyncCommand, which stores the country as a navigation parameter and then either
 * opens another screen or dismisses the modal to the destination key captured at start. Go-back
 * and selection both read that key and the shared IsMoneyTransferChangeCountryEvent flag.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Core.Services.MobileRecharge;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules
{
    public class CountrySelectionViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IMoneyTransferService _moneyTransferService;
        private readonly IMobileRechargeService _mobileRechargeService;
        private readonly IBillPaymentsService _billPaymentsService;
        /// <summary>
        /// Assigned only by the money transfer loader, and kept so that SelectCountryAsync can look
        /// up the user's nationality in the same list.
        /// </summary>
        private IReadOnlyList<Country>? _moneyTransferCountries;
        /// <summary>
        /// Read from navigation parameters in StartAsync, which is the only place it is set. It is
        /// passed to DismissModalAsync and compared in the go-back and selection branches.
        /// </summary>
        private string? _destinationKey;

        private IList<CountryCellViewModel>? _popularCountries;
        public IList<CountryCellViewModel>? PopularCountries
        {
            get => _popularCountries;
            private set => Set(ref _popularCountries, value);
        }

        private IList<CountryCellViewModel>? _allCountries;
        public IList<CountryCellViewModel>? AllCountries
        {
            get => _allCountries;
            private set => Set(ref _allCountries, value);
        }

        protected override string? GetTitle()
        {
            // Mobile recharge and any unrecognised type fall to the default, so the title is null.
            switch (NavigationServiceParameters.SelectCountryTransferType)
            {
                case "MoneyTransfer":
                case "MoneyTransferBeneficiary":
                    return LocalizationHelpers.GetString("MoneyTransfer");
                case "BillPayment":
                    return LocalizationHelpers.GetString(nameof(Strings.BillPayments_SelectCountry_Title));
                default:
                    return null;
            }
        }

        public override string NavigationKey => "CountrySelection";

        public CountrySelectionViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService,
            IMoneyTransferService moneyTransferService, IMobileRechargeService mobileRechargeService,
            IBillPaymentsService billPaymentsService, IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _mobileRechargeService = mobileRechargeService;
            _usersService = usersService;
            _billPaymentsService = billPaymentsService;

            SelectCountryAsyncCommand = Command<Country?>.Async(SelectCountryAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            try
            {
                IncrementBusyCounter();

                // The backing fields are set directly, so no change notification fires partway
                // through loading. If the transfer type matches no case, both lists stay null.
                _allCountries = null;
                _popularCountries = null;
                _destinationKey = NavigationService.GetParameter(NavigationServiceParameters.SelectCountryDismissModalDestination);

                switch (NavigationServiceParameters.SelectCountryTransferType)
                {
                    case "MoneyTransfer":
                    case "MoneyTransferBeneficiary":
                        await GetMoneyTransferCountriesAsync(cancellationToken);
                        break;
                    case "MobileRecharge":
                        await GetMobileRechargeCountriesAsync(cancellationToken);
                        break;
                    case "BillPayment":
                        await GetBillPaymentCountriesAsync(cancellationToken);
                        break;
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                // Runs even when a loader threw, so the view shows whatever had been filled before
                // the failure, and the busy counter is released after the increment above.
                RaisePropertyChanged(nameof(Title));
                RaisePropertyChanged(nameof(PopularCountries));
                RaisePropertyChanged(nameof(AllCountries));
                DecrementBusyCounter();
            }
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            // There are three exits. A bill payments main destination, matched with EqualsCI,
            // navigates straight there and leaves the change-country flag untouched. A beneficiary
            // selection steps back normally, unless the destination is the method screen, compared
            // with ==, during a change-country event. Everything else dismisses the modal; for
            // example, the beneficiary type with that destination and the flag set skips the
            // middle branch.
            if (_destinationKey.EqualsCI(NavigationKeys.BillPaymentsMain))
            {
                await NavigateToAsync(NavigationKeys.BillPaymentsMain, NavigationLink.Simple);
            }
            else if (NavigationServiceParameters.SelectCountryTransferType == "MoneyTransferBeneficiary"
                && !(_destinationKey == NavigationKeys.MoneyTransferSelectMethod && NavigationServiceParameters.IsMoneyTransferChangeCountryEvent))
            {
                // Both non-bill exits clear the flag, so a later visit starts without a pending
                // change-country event.
                NavigationServiceParameters.IsMoneyTransferChangeCountryEvent = false;
                await base.ExecuteGoBackCommandAsync();
            }
            else
            {
                NavigationServiceParameters.IsMoneyTransferChangeCountryEvent = false;
                await NavigationService.DismissModalAsync(_destinationKey);
            }
        }

        private async Task GetMobileRechargeCountriesAsync(CancellationToken cancellationToken)
        {
            // Every country becomes a cell tagged ISD. The list is then split on IsPopular:
            // popular cells keep the service's order and the rest are sorted by name.
            var countries = (await _mobileRechargeService.GetMobileRechargeCountriesAsync(cancellationToken))
                ?.Convert(c => ToCellViewModel(c, CountryIdentifier.ISD))?.AsReadOnly();
            _allCountries = countries?.Where(c => !c.Country.IsPopular)?.ToList();
            _popularCountries = countries?.Where(c => c.Country.IsPopular)?.ToList();
            // The sort runs on a copy that then replaces the field. string.CompareTo orders the
            // names using the current culture.
            var countryList = _allCountries?.ToList();
            countryList?.Sort((x, y) => x.Country.Name.CompareTo(y.Country.Name));
            _allCountries = countryList;
        }

        private async Task GetBillPaymentCountriesAsync(CancellationToken cancellationToken)
        {
            var countries = await _billPaymentsService.GetBillPaymentCountriesAsync(cancellationToken);
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
            Country? uaeCountry = null;
            Country? userCountry = null;

            if (countries.Any())
            {
                var countryList = countries.ToList();
                // The countries are sorted by name before the split, so AllCountries comes out
                // alphabetical without a second sort.
                countryList.Sort((x, y) => x.Name.CompareTo(y.Name));
                foreach (var item in countryList)
                {
                    if (item == null) continue;

                    // The nationality is checked before the UAE code. If the nationality is itself
                    // the UAE code, that country lands only in userCountry and PopularCountries
                    // holds one entry. If two items match the nationality, the later one in name
                    // order wins and the earlier one appears in neither list.
                    if (item.Code3.EqualsCI(userProfile!.Nationality))
                    {
                        userCountry = item;
                    }
                    else if (item.Code3.EqualsCI(BelteZo.Core.Helpers.CountryHelper.UAE.Code3))
                    {
                        uaeCountry = item;
                    }
                    else
                    {
                        _allCountries ??= new List<CountryCellViewModel>();
                        _allCountries.Add(ToCellViewModel(item, CountryIdentifier.BillPayment));
                    }
                }

                // The UAE entry is added before the user's own country, so with any other
                // nationality PopularCountries reads UAE, then the user's country. An empty result
                // leaves both lists null.
                if (uaeCountry != null)
                {
                    _popularCountries ??= new List<CountryCellViewModel>();
                    _popularCountries.Add(ToCellViewModel(uaeCountry, CountryIdentifier.BillPayment));
                }

                if (userCountry != null)
                {
                    _popularCountries ??= new List<CountryCellViewModel>();
                    _popularCountries.Add(ToCellViewModel(userCountry, CountryIdentifier.BillPayment));
                }
            }
        }

        private async Task GetMoneyTransferCountriesAsync(CancellationToken cancellationToken)
        {
            _moneyTransferCountries = await _moneyTransferService.GetMoneyTransferCountriesAsync(cancellationToken);
            // Only popular countries become cells, tagged Currency, and entries that are null fail
            // the IsPopular check. AllCountries stays null for money transfers.
            _popularCountries = _moneyTransferCountries?.Where(cty => cty?.IsPopular == true)?.Convert(c => ToCellViewModel(c, CountryIdentifier.Currency))?.ToList();
        }

        private static CountryCellViewModel? ToCellViewModel(Country? country, CountryIdentifier countryIdentifier)
        {
            // A null country yields a null cell rather than an empty one.
            if (country == null) return null;

            return new CountryCellViewModel
            {
                Country = country,
                Identifier = countryIdentifier
            };
        }

        public IAsyncCommand<Country?> SelectCountryAsyncCommand { get; }

        /// <summary>
        /// The command passes only the country, so this overload runs the selection under a
        /// cancellation token supplied by TaskManager.
        /// </summary>
        private Task SelectCountryAsync(Country? country)
            => TaskManager.ExecuteWithCancellationToken(ct => SelectCountryAsync(country, ct));

        private async Task SelectCountryAsync(Country? country, CancellationToken cancellationToken)
        {
            try
            {
                // A null pick reports a generic error without a dialog and leaves navigation
                // unchanged.
                if (country == null)
                {
                    await ErrorHandler.HandleErrorAsync(nameof(Errors.Generic), cancellationToken, showDialog: false);
                    return;
                }

                // Any bank stored under MoneyTransferSearchBank is removed once a country is
                // picked, so screens opened afterwards no longer find it.
                var bank = NavigationService.GetParameter<MoneyTransferBank?>("MoneyTransferSearchBank");
                if (bank != null)
                {
                    NavigationService.DeleteParameter("MoneyTransferSearchBank");
                }

                // Bill payments also store the country under their own key, then fall through to
                // the shared SelectedCountry step below.
                if (NavigationServiceParameters.SelectCountryTransferType.EqualsCI("BillPayment"))
                {
                    var eventParams = new Dictionary<string, string>() { { "Country", country?.Name ?? string.Empty } };
                    EventTracker?.Log("bills_country", eventParams);

                    NavigationService.AddParameter(NavigationServiceParameters.BillPayments.BillPaymentsSelectedCountry, country);

                }
                else if (NavigationServiceParameters.SelectCountryTransferType
                    .EqualsCI("MoneyTransferBeneficiary"))
                {
                    var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    // First returns null when no country matches the nationality, and so does a
                    // null list; the name is then null, which the check below acts on.
                    string? selectedNationality = _moneyTransferCountries?.First(c => c.Code3 == userProfile?.Nationality)?.Name;
                    // The early route to the method-selection screen needs four things: a cached
                    // profile, no matching nationality name, a destination other than the
                    // beneficiaries list, and no change-country event. It returns before the modal
                    // could be dismissed.
                    if (userProfile != null
                        && selectedNationality == null
                        && _destinationKey != NavigationKeys.MoneyTransferBeneficiaries
                        && !NavigationServiceParameters.IsMoneyTransferChangeCountryEvent)
                    {
                        var parameters = new Dictionary<string, string>()
                    {
                        { "Beneficiary Country", country?.Name ?? string.Empty },
                    };

                        EventTracker.Log("transfer_select_country", parameters);
                        NavigationService.AddParameter(NavigationServiceParameters.SelectedCountry, country);
                        await NavigateToAsync(NavigationKeys.MoneyTransferSelectMethod, NavigationLink.Simple);
                        return;
                    }

                    // Any other beneficiary pick only logs this event, then falls through to the
                    // shared storing and dismissal.
                    var eventParams = new Dictionary<string, string>()
                    {
                        { "Nationality", userProfile?.Nationality ?? string.Empty },
                        { "new country selected", country?.Name ?? string.Empty },
                    };

                    EventTracker?.Log("v2_transfer_country_removal_selection", eventParams);
                }

                // Each path that reaches here stores the country under SelectedCountry. Picks that
                // started from the all-bills or bill-status screens go on to the biller category
                // screen; all others dismiss the modal to the captured destination key.
                NavigationService.AddParameter(NavigationServiceParameters.SelectedCountry, country);
                if (NavigationServiceParameters.CountrySelectionOrigin == NavigationKeys.BillPaymentsAllBills ||
                    NavigationServiceParameters.CountrySelectionOrigin == NavigationKeys.BillPaymentsStatus)
                {
                    await NavigateToAsync(NavigationKeys.SelectBillerCategory, NavigationLink.Simple);
                }
                else
                {
                    await NavigationService.DismissModalAsync(_destinationKey);
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
        }
    }
}
