/*
 * Backs a phone-number country picker. On start it loads the supported countries from the QuavoZo
 * service and splits them into two sections, each preceded by a header row: popular countries
 * ordered by DisplayOrder, then all others ordered by name. The full arrangement is kept in
 * _originalCountryPickerViewListItems, while CountryPickerViewListItems holds the rows the view
 * shows. The search command rebuilds the visible list from the original, so results are only
 * meaningful after StartAsync has populated it. Selecting a row stores its ISD code in a shared
 * navigation parameter and navigates back.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.QuavoZo;
using BelteZo.Localization;
using BelteZo.Models.QuavoZo;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class CountryPickerQuavoZoViewModel : ViewModelBase
    {
        public IAsyncCommand<string> SearchAsyncCommand;
        public IAsyncCommand<CountryPickerViewListItem> SelectCountryAsyncCommand;
        public override string NavigationKey => "CountryPickerQuavoZo";
        /// <summary>
        /// Visible rows: a separate copy of the originals after loading, the original list itself
        /// after a blank search, and a new filtered list after a non-blank search.
        /// </summary>
        public List<CountryPickerViewListItem> CountryPickerViewListItems { get; private set; }
        private readonly IQuavoZoService _quavoZoService;
        /// <summary>
        /// Unfiltered header-and-country rows built by PopulateCountryListsAndHeaders; null until
        /// that method has run.
        /// </summary>
        private List<CountryPickerViewListItem> _originalCountryPickerViewListItems;

        public CountryPickerQuavoZoViewModel(ITaskManagerFactory taskManagerFactory,
                                              INavigationService navigationService, IQuavoZoService quavoZoService) : base(taskManagerFactory, navigationService)
        {
            _quavoZoService = quavoZoService;
            SearchAsyncCommand = Command<string>.Async(ExecuteSearchCommandAsync);
            SelectCountryAsyncCommand = Command<CountryPickerViewListItem>.Async(ExecuteSelectCountryCommandAsync);
        }

        private Task ExecuteSelectCountryCommandAsync(CountryPickerViewListItem item)
        {
            EventTracker?.Log("QuavoZo_PhoneNumber_CountryPicker_Screen_country_selected");
            // The chosen ISD code is handed over through a shared static member, not a navigation
            // argument, and must be written before NavigateBackAsync is called.
            BelteZo.Models.NavigationServiceParameters.QuavoZo.AddNomineeFlowSelectedCountryCode = item.PhoneNumberCountryData.IsdCode;
            return NavigationService.NavigateBackAsync();
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                EventTracker?.Log("QuavoZo_PhoneNumber_Country_PickerScreen_open");
                // The busy counter is raised before the fetch and lowered in finally, so the
                // indicator clears whether the request succeeds, throws or is cancelled.
                IncrementBusyCounter();
                var result = await _quavoZoService.GetQuavoZoInsuranceSupportedCountries(cancellationToken);
                PopulateCountryListsAndHeaders(result);
            }

            catch (Exception)
            {
                // Any failure, cancellation included, is swallowed here; if the fetch fails no
                // lists are built, and base.StartAsync still runs afterwards.
                EventTracker?.Log("QuavoZo_PhoneNumber_CountryPicker_Screen_loading_error");
            }
            finally
            {
                EventTracker?.Log("QuavoZo_PhoneNumber_CountryPicker_Screen_loading_success");
                DecrementBusyCounter();
            }
            await base.StartAsync(cancellationToken);
        }

        private void PopulateCountryListsAndHeaders(PhoneNumberCountryResponse countryList)
        {
            _originalCountryPickerViewListItems = new List<CountryPickerViewListItem>();
            CountryPickerViewListItems = new List<CountryPickerViewListItem>();
            var popularHeader = new CountryPickerViewListItem()
            {
                ViewType = CountryPickerViewType.Header,
                Title = LocalizationHelpers.GetString("QuavoZo_country_selector_popular_countries_title")
            };
            var allCountriesHeader = new CountryPickerViewListItem()
            {
                ViewType = CountryPickerViewType.Header,
                Title = LocalizationHelpers.GetString("QuavoZo_country_selector_all_countries_title")
            };
            // Each country lands in exactly one of these two lists according to IsPopular, so no
            // country appears in both sections.
            List<CountryPickerViewListItem> popularList = new List<CountryPickerViewListItem>(), allCountriesList =
                new List<CountryPickerViewListItem>();

            foreach (var countryData in countryList.Data)
            {
                if (countryData.IsPopular)
                {
                    popularList.Add(new CountryPickerViewListItem()
                    {
                        ViewType = CountryPickerViewType.Country,
                        PhoneNumberCountryData = countryData
                    });
                }
                else
                {
                    allCountriesList.Add(new CountryPickerViewListItem()
                    {
                        ViewType = CountryPickerViewType.Country,
                        PhoneNumberCountryData = countryData
                    });
                }
            }
            _originalCountryPickerViewListItems.Clear();
            CountryPickerViewListItems.Clear();

            //popular countries
            if (popularList.Any())
            {
                // The header is added only after the sort succeeds, so if the DisplayOrder
                // comparison throws, the whole popular section, header included, is left out and
                // only the all-countries section remains.
                try
                {
                    popularList.Sort(
                    delegate (CountryPickerViewListItem x, CountryPickerViewListItem y)
                    {
                        return x.PhoneNumberCountryData.DisplayOrder.CompareTo(y.PhoneNumberCountryData.DisplayOrder);
                    });
                    _originalCountryPickerViewListItems.Add(popularHeader);
                    _originalCountryPickerViewListItems.AddRange(popularList);
                }
                catch (Exception e)
                {
                    MonitoringHelpers.LogError(e);
                }
            }

            //all countries
            if (allCountriesList.Any())
            {
                allCountriesList.Sort(
                    delegate (CountryPickerViewListItem x, CountryPickerViewListItem y)
                    {
                        // Ordinal comparison orders by character code, so "Zambia" sorts before
                        // "aland" because 'Z' (90) precedes 'a' (97). A header is added only when
                        // its section is non-empty.
                        return string.Compare(x.PhoneNumberCountryData.Name,
                            y.PhoneNumberCountryData.Name, StringComparison.Ordinal);
                    });
                _originalCountryPickerViewListItems.Add(allCountriesHeader);
                _originalCountryPickerViewListItems.AddRange(allCountriesList);
            }
            // The visible list gets its own copy, so later changes to it leave the original
            // arrangement intact for searches to rebuild from.
            CountryPickerViewListItems.AddRange(_originalCountryPickerViewListItems);
            RaisePropertyChanged(nameof(CountryPickerViewListItems));
            RaisePropertyChanged(nameof(_originalCountryPickerViewListItems));

        }

        private Task ExecuteSearchCommandAsync(string searchedField)
        {
            // A non-blank query builds a new list of country rows whose lowercased name contains
            // the lowercased query, so "AN" matches "Japan". Header rows never appear in results.
            if (string.IsNullOrWhiteSpace(searchedField).Equals(false))
            {
                CountryPickerViewListItems = new List<CountryPickerViewListItem>();
                // Before loading, this fallback empty list makes a search return no rows instead
                // of throwing.
                foreach (var listItem in _originalCountryPickerViewListItems ?? new List<CountryPickerViewListItem>())
                {
                    if (listItem.ViewType == CountryPickerViewType.Country && listItem.PhoneNumberCountryData.Name
                        .ToLower().Contains(searchedField.ToLower()))
                        CountryPickerViewListItems.Add(listItem);
                }
            }
            else
            {
                // A blank or null query restores the full list with headers by pointing at the
                // original list itself. Before loading, this sets the visible list to null.
                CountryPickerViewListItems = _originalCountryPickerViewListItems;
            }
            RaisePropertyChanged(nameof(CountryPickerViewListItems));
            return Task.CompletedTask;
        }
    }
}
