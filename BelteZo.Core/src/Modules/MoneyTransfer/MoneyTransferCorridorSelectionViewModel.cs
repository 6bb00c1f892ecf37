/*
 * Loads the money-transfer corridors, splits them into a popular list and an alphabetical list of
 * the rest, and lets the user pick one to continue the transfer flow. StartAsync reads the return
 * destination from navigation parameters, builds the search command and fills both lists from
 * IMoneyTransferService. Search rebuilds the filtered lists from the two full lists. Selecting a
 * corridor stores it as the "SelectedCountry" parameter, then either dismisses the modal back to
 * the stored destination or pushes the method-selection screen. Going back and selecting both
 * depend on shared flags in NavigationServiceParameters, so StartAsync must run before either.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Base.Utilities;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Modules.MoneyTransfer;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferCorridorSelectionViewModel : ViewModelBase
    {
        #region - Services -

        private readonly IUsersService _usersService;
        private readonly IMoneyTransferService _moneyTransferService;

        #endregion

        #region - Private variables -

        /// <summary>
        /// Modal destination read in StartAsync from the "SelectCountryDismissModalDestination"
        /// parameter; both back navigation and selection dismiss to this key.
        /// </summary>
        private string _destinationKey;
        /// <summary>
        /// Unfiltered service result, kept after the lists are built so selection can look up the
        /// user's nationality among the corridors.
        /// </summary>
        private IReadOnlyList<Corridor> _moneyTransferCountries;
        private IList<CorridorCellViewModel> _popularCountries;
        private IList<CorridorCellViewModel> _allCountries;
        /// <summary>
        /// The filtered lists are created once and then replaced on each non-blank search, so a
        /// blank search keeps the previous results.
        /// </summary>
        private IList<CorridorCellViewModel> _popularFilteredCountries;
        private IList<CorridorCellViewModel> _allFilteredCountries;

        #endregion

        #region - Properties with RaisePropertyChanged -

        public IList<CorridorCellViewModel> PopularCountries
        {
            get => _popularCountries;
            private set => Set(ref _popularCountries, value, false, nameof(PopularCountries));
        }

        public IList<CorridorCellViewModel> AllCountries
        {
            get => _allCountries;
            private set => Set(ref _allCountries, value, false, nameof(AllCountries));
        }

        public IList<CorridorCellViewModel> PopularFilteredCountries
        {
            get => _popularFilteredCountries;
            private set => Set(ref _popularFilteredCountries, value, false, nameof(PopularFilteredCountries));
        }

        public IList<CorridorCellViewModel> AllFilteredCountries
        {
            get => _allFilteredCountries;
            private set => Set(ref _allFilteredCountries, value, false, nameof(AllFilteredCountries));
        }

        #endregion

        #region - Commands -

        public IAsyncCommand<Corridor> SelectCountryAsyncCommand { get; }

        /// <summary>
        /// Assigned in StartAsync rather than the constructor, so it is null until the screen has
        /// started.
        /// </summary>
        public IAsyncCommand<string> SearchAsyncCommand;

        #endregion

        #region - Constructors -

        public MoneyTransferCorridorSelectionViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IMoneyTransferService moneyTransferService, IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            _usersService = usersService;
            SelectCountryAsyncCommand = Command<Corridor>.Async(SelectCountryAsync);
        }

        #endregion

        #region - Overrides -

        protected override string GetTitle() => LocalizationHelpers.GetString("MoneyTransfer");

        public override string NavigationKey => "MoneyTransferCountrySelection";

        /// <summary>
        /// Logs the screen load, resets the lists, reads the destination key, creates the search
        /// command and fetches corridors. Errors go to ErrorHandler, and the finally block still
        /// notifies the bindings and releases the busy counter.
        /// </summary>
        protected async override Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            try
            {
                IncrementBusyCounter();
                EventTracker?.Log("v3_mt_screen_load", new Dictionary<string, string>{
                    { "ScreenName", NavigationKey },
                    { "Screen Title", Title }
                });
                // Clearing the backing fields makes every start rebuild the lists; without this
                // the ??= in GetMoneyTransferCountriesAsync would append to old entries and create
                // duplicates.
                _allCountries = null;
                _popularCountries = null;

                if (_popularFilteredCountries is null)
                {
                    _popularFilteredCountries = new List<CorridorCellViewModel>();
                }

                if (_allFilteredCountries is null)
                {
                    _allFilteredCountries = new List<CorridorCellViewModel>();
                }

                _destinationKey = NavigationService.GetParameter("SelectCountryDismissModalDestination");

                SearchAsyncCommand = Command<string>.Async(ExecuteSearchCommandAsync);

                await GetMoneyTransferCountriesAsync(cancellationToken);
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                // The fields were written directly, so the bindings are only told here, once, even
                // when loading failed.
                RaisePropertyChanged(nameof(Title));
                RaisePropertyChanged(nameof(PopularCountries));
                RaisePropertyChanged(nameof(AllCountries));
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Case-insensitive substring match on corridor names. Searching "in" keeps both "India"
        /// and "Argentina". Matches are wrapped in new cells instead of reusing the existing ones.
        /// </summary>
        private Task ExecuteSearchCommandAsync(string searchedCountry)
        {
            // Only a non-blank search term rebuilds the filtered lists; null or whitespace leaves
            // them as they were.
            if (string.IsNullOrWhiteSpace(searchedCountry).Equals(false))
            {
                _popularFilteredCountries = new List<CorridorCellViewModel>();
                _allFilteredCountries = new List<CorridorCellViewModel>();

                if (PopularCountries.Any())
                {
                    foreach (var popularCountry in PopularCountries)
                    {
                        // Popular and remaining corridors are filtered separately, so each list
                        // keeps its own order.
                        if (popularCountry.Country.Name.ToLower().Contains(searchedCountry.ToLower()))
                        {
                            _popularFilteredCountries.Add(ToCellViewModel(popularCountry.Country, CountryIdentifier.Currency));
                        }
                    }
                }

                if (AllCountries.Any())
                {
                    foreach (var country in AllCountries)
                    {
                        if (country.Country.Name.ToLower().Contains(searchedCountry.ToLower()))
                        {
                            _allFilteredCountries.Add(ToCellViewModel(country.Country, CountryIdentifier.Currency));
                        }
                    }
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Popular corridors keep the service order; the rest are sorted by Name. Given Peru, India
        /// (popular) and Chile, the result is popular [India] and all [Chile, Peru].
        /// </summary>
        private async Task GetMoneyTransferCountriesAsync(CancellationToken cancellationToken)
        {
            _moneyTransferCountries = await _moneyTransferService.GetMoneyTransferCorridorsAsync(cancellationToken);

            if (_moneyTransferCountries is null)
            {
                return;
            }

            foreach (var country in _moneyTransferCountries)
            {
                if (country?.IsPopular.Equals(true) is true)
                {
                    // A list is only created when a matching corridor exists, so a list with no
                    // entries stays null rather than empty.
                    _popularCountries ??= new List<CorridorCellViewModel>();
                    _popularCountries.Add(ToCellViewModel(country, CountryIdentifier.Currency));
                }
            }

            // Sorts a copy, so the stored service list keeps its original order for the
            // nationality lookup.
            var orderedCountries = _moneyTransferCountries.ToList();
            orderedCountries.Sort((x,y) => x.Name.CompareTo(y.Name));
            foreach (var country in orderedCountries)
            {
                // Popular corridors are left out here, so each corridor appears in exactly one of
                // the two lists.
                if (country.IsPopular.Equals(false))
                {
                    _allCountries ??= new List<CorridorCellViewModel>();
                    _allCountries.Add(ToCellViewModel(country, CountryIdentifier.Currency));
                }
            }
        }

        /// <summary>
        /// Returns null for a null corridor; otherwise wraps it with the given identifier, which
        /// every caller here passes as Currency.
        /// </summary>
        private static CorridorCellViewModel ToCellViewModel(Corridor country, CountryIdentifier countryIdentifier)
        {
            if (country is null)
            {
                return null;
            }

            return new CorridorCellViewModel
            {
                Country = country,
                Identifier = countryIdentifier
            };
        }

        #endregion

        #region - Methods -

        /// <summary>
        /// Command entry point; TaskManager supplies the cancellation token to the overload that
        /// does the work.
        /// </summary>
        private Task SelectCountryAsync(Corridor country) => TaskManager.ExecuteWithCancellationToken(ct => SelectCountryAsync(country, ct));

        #endregion

        #region - Overrides -

        /// <summary>
        /// Every branch clears the change-country flag before leaving so it cannot affect the next
        /// visit.
        /// </summary>
        protected async override Task ExecuteGoBackCommandAsync()
        {
            if (NavigationServiceParameters.SelectCountryTransferType == "MoneyTransferBeneficiary")
            {
                // In the beneficiary flow, the modal is dismissed only when it returns to method
                // selection during a change-country event; any other case uses the normal back
                // navigation.
                if ((_destinationKey == "MoneyTransferSelectMethod" && NavigationServiceParameters.IsMoneyTransferChangeCountryEvent) is false)
                {
                    NavigationServiceParameters.IsMoneyTransferChangeCountryEvent = false;
                    await base.ExecuteGoBackCommandAsync();
                }
                else
                {
                    NavigationServiceParameters.IsMoneyTransferChangeCountryEvent = false;
                    await NavigationService.DismissModalAsync(_destinationKey);
                }
            }
            else
            {
                // For any other transfer type, back always dismisses to the stored destination.
                NavigationServiceParameters.IsMoneyTransferChangeCountryEvent = false;
                await NavigationService.DismissModalAsync(_destinationKey);
            }
        }

        #endregion

        #region - Private methods -

        /// <summary>
        /// Validates the corridor, clears a stale bank search, applies the beneficiary nationality
        /// rules, then stores the corridor and navigates according to where the selection started.
        /// The finally block logs the selection even after a null corridor or an error.
        /// </summary>
        private async Task SelectCountryAsync(Corridor corridor, CancellationToken cancellationToken)
        {
            try
            {
                // A null corridor reports a generic error and stops; the finally block still logs
                // it with an empty country name.
                if (corridor == null)
                {
                    await ErrorHandler.HandleErrorAsync("Generic", cancellationToken);
                    return;
                }

                // A bank chosen for an earlier corridor is removed so it is not carried over to
                // the new selection.
                var bankSearch = NavigationService.GetParameter<Models.MoneyTransfer.MoneyTransferBankSearch.MoneyTransferBank>("MoneyTransferSearchBank");
                if (bankSearch is not null)
                {
                    NavigationService.DeleteParameter("MoneyTransferSearchBank");
                }

                // Only the beneficiary flow checks nationality; other flows go straight to the
                // shared navigation below.
                if (NavigationServiceParameters.SelectCountryTransferType.EqualsCI("MoneyTransferBeneficiary"))
                {
                    var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                    // Finds the corridor whose three-letter code equals the user's nationality;
                    // the name stays null when no profile or corridor list is available.
                    string nationalityCountryName = _moneyTransferCountries?.First(c => c.Code3 == userProfile?.Nationality)?.Name;

                    // Takes a shortcut straight to method selection only when a profile exists
                    // without a nationality name, the screen was not opened from the beneficiaries
                    // list, and no change-country event is running.
                    if (userProfile is not null
                        && nationalityCountryName is null
                        && _destinationKey != "MoneyTransferBeneficiaries"
                        && NavigationServiceParameters.IsMoneyTransferChangeCountryEvent is false)
                    {
                        EventTracker.Log("transfer_select_country", new Dictionary<string, string>
                        {
                            { "Beneficiary Country", corridor?.Name??string.Empty }
                        });

                        NavigationService.AddParameter("SelectedCountry", corridor);
                        await NavigateToAsync("MoneyTransferSelectMethod");
                        return;
                    }
                    else
                    {
                        // Otherwise the selection is logged with the nationality, and execution
                        // falls through to the shared navigation.
                        var dictionary = new Dictionary<string, string>
                        {
                            { "Nationality", userProfile?.Nationality??string.Empty },
                            { "new country selected", corridor?.Name??string.Empty }
                        };
                        EventTracker?.Log("v2_transfer_country_removal_selection", dictionary);
                    }
                }

                // Every path that reaches this point stores the corridor before navigating, so the
                // next screen can read "SelectedCountry".
                NavigationService.AddParameter("SelectedCountry", corridor);
                var countrySelectionOrigin = NavigationServiceParameters.CountrySelectionOrigin;
                // Selections that started from method selection or the dashboard card return by
                // dismissing the modal; any other origin opens method selection.
                switch (countrySelectionOrigin)
                {
                    case "MoneyTransferSelectMethod":
                    case "DashboardCardsMoneyTransfer":
                        await NavigationService.DismissModalAsync(_destinationKey);
                        break;
                    default:
                        await NavigateToAsync("MoneyTransferSelectMethod");
                        break;
                }
            }
            catch (Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                // Runs on every exit, so each tap is recorded once whether it navigated, was
                // rejected or failed.
                var dictionary = new Dictionary<string, string>
                {
                    { "ScreenName", NavigationKey },
                    { "Screen Title", Title },
                    { "Beneficiary Country", corridor?.Name??string.Empty }
                };
                EventTracker?.Log("v3_mt_list_item_selected", dictionary);
            }
        }

        #endregion
    }
}
