/*
 * Lists the bill payment providers for a category in a country and lets the user open one of them.
 * Each reload reads the country and category from navigation parameters. It fetches a name-sorted
 * list from the bill payments service only on the first load or when either value has changed.
 * Picking a provider that has sub-providers replaces the list on the same screen with those
 * sub-providers. The main list is kept so that back or a country change can restore it. Picking
 * any other entry passes a provider to the biller detail screen.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;
using BelteZo.Core.Services.BillPayments;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Core.Modules.BillPayments;

public class SelectProviderViewModel : ViewModelBase
{
    private readonly IBillPaymentsService _billPaymentsService;
    private Category? _category;
    private Country? _country;
    private IReadOnlyList<BillPaymentProvider>? _providers;
    /// <summary>
    /// While true, the list holds sub-providers of _selectedProvider, and back restores
    /// _previousProviders instead of leaving the screen. The three drill-down fields are set and
    /// cleared together.
    /// </summary>
    private bool _isSelectingSubProvider = false;
    private BillPaymentProvider? _selectedProvider = null;
    private IReadOnlyList<BillPaymentProvider>? _previousProviders = null;

    public IAsyncCommand<BillPaymentProvider> SelectProviderAsyncCommand;
    public IAsyncCommand ChangeCountryAsyncCommand { get; }

    public Country? Country
    {
        get => _country;
        private set => Set(ref _country, value);
    }

    public IReadOnlyList<BillPaymentProvider>? Providers
    {
        get => _providers;
        private set => Set(ref _providers, value);
    }

    public string? CategoryName => _category?.CategoryName;
    public override string NavigationKey => "SelectProvider";

    public SelectProviderViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IBillPaymentsService billPaymentsService)
        : base(taskManagerFactory, navigationService)
    {
        _billPaymentsService = billPaymentsService;

        SelectProviderAsyncCommand = Command<BillPaymentProvider>.Async(ExecuteSelectProviderCommandAsync);
        ChangeCountryAsyncCommand = Command.Async(ExecuteChangeCountryCommandAsync);
    }

    protected override string GetTitle()
    {
        return LocalizationHelpers.GetString("BillPayments_SelectCategory_Title");
    }

    protected override Task ExecuteGoBackCommandAsync()
    {
        // Back from the sub-provider list returns to the main list and stays on this screen.
        if (_isSelectingSubProvider)
        {
            // resetta lo stato
            _selectedProvider = null;
            _isSelectingSubProvider = false;

            // ripristina la lista normale dei principali salvata
            _providers = _previousProviders;
            _previousProviders = null;

            // notifica UI
            RaisePropertyChanged(nameof(Providers));
            return Task.CompletedTask;
        }
        else
        {
            // Only from the main list does back go through the base navigation.
            return base.ExecuteGoBackCommandAsync();
        }
    }

    protected override async Task ExecuteReloadAsync(CancellationToken cancellationToken)
    {
        try
        {
            // First load: both parameters are taken as they are and the list is fetched.
            if (Country is null || _category is null)
            {
                _category = NavigationService.GetParameter<Category>("SelectedCategory");
                RaisePropertyChanged(nameof(CategoryName));

                // Otteniamo il paese
                Country = NavigationService.GetParameter<Country>("BillPaymentsSelectedCountry");
                await LoadProvidersAsync(Country?.Code2, _category?.CategoryId, cancellationToken);
            }
            else
            {
                var paramCountry = NavigationService.GetParameter<Country>("BillPaymentsSelectedCountry");
                var paramCategory = NavigationService.GetParameter<Category>("SelectedCategory");
                // Later reloads fetch again only if the country code, compared with
                // StringsHelpers.EqualsCI, or the category id differs from what is shown. The same
                // values keep the current list.
                if (!StringsHelpers.EqualsCI(Country?.Code2, paramCountry.Code2)
                    || _category?.CategoryId != paramCategory.CategoryId)
                {
                    _category = paramCategory;
                    RaisePropertyChanged(nameof(CategoryName));
                    Country = paramCountry;
                    await LoadProvidersAsync(Country?.Code2, _category?.CategoryId, cancellationToken);
                }
            }
        }
        catch (Exception ex)
        {
            // Any failure in reading parameters or loading is passed to ErrorHandler.
            await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
        }
    }

    private async Task LoadProvidersAsync(string? countryCode, int? categoryId, CancellationToken cancellationToken)
    {
        // If the country code is blank or the category is missing, the list is left as it is. No
        // busy state and no change notification follow.
        if (string.IsNullOrWhiteSpace(countryCode) || categoryId == null)
            return;

        if (_providers.Any())
            _providers = null;

        try
        {
            IncrementBusyCounter();
            // The busy counter goes up before the call and comes down in finally, so it stays
            // balanced even when the call throws.
            var providers = await _billPaymentsService.GetProvidersAsync(countryCode, categoryId.Value, cancellationToken);
            // An empty result assigns nothing, so Providers stays as it was cleared above.
            if (providers.Any())
            {
                var sortedProviders = providers.ToList();
                // Null names sort as empty strings. For example, "Zeta", null and "Alfa" come out
                // as null, "Alfa", "Zeta". string.CompareTo compares by the current culture.
                sortedProviders.Sort((x, y) => (x.Name ?? string.Empty).CompareTo(y.Name ?? string.Empty));

                _providers = sortedProviders;
            }
        }
        catch (Exception ex)
        {
            // Load failures are logged only; no error is shown to the user.
            await EventTracker.ErrorAsync(ex);
        }
        finally
        {
            DecrementBusyCounter();
            // The notification runs in finally, so the UI gets the new or cleared list even after
            // a failure.
            RaisePropertyChanged(nameof(Providers));
        }
    }

    private async Task ExecuteSelectProviderCommandAsync(BillPaymentProvider provider)
    {
        try
        {
            IncrementBusyCounter();

            // The analytics event carries the tapped entry's name, or an empty string when it has
            // none.
            var evidences = new Dictionary<string, string>
            {
                { "Biller", provider?.Name ?? string.Empty }
            };

            EventTracker?.Log("bills_biller", evidences);

            // In sub-provider mode the tapped entry is a sub-provider. Its id goes to the shared
            // navigation parameters, while the parent provider is passed as SelectedProvider.
            if (_isSelectingSubProvider)
            {
                // siamo nella schermata dei subprovider
                NavigationServiceParameters.BillPayments.SelectedSubProviderId = provider!.Id;
                NavigationService.AddParameter("SelectedProvider", _selectedProvider);
                await NavigateToAsync("BillerDetail", NavigationLink.Simple);
            }
            else if (provider!.SubProviders?.Any() == true)
            {
                // mostriamo la lista dei subprovider
                _selectedProvider = provider;
                // Kept so that back and a country change can put the main list back without
                // another fetch.
                _previousProviders = _providers;   // 🔹 salviamo la lista normale
                _isSelectingSubProvider = true;

                // Each sub-provider becomes a new BillPaymentProvider with only Id, Name and logo
                // set. While in this mode, a tap on one follows the sub-provider branch above.
                var list = new List<BillPaymentProvider>();
                foreach (var sp in _selectedProvider.SubProviders)
                {
                    list.Add(new BillPaymentProvider
                    {
                        Id = sp.Id,
                        Name = sp.Name,
                        ProviderLogoUrl = _selectedProvider.ProviderLogoUrl //Ogni subProvider eredita il logo del provider principale
                    });
                }
                // The field is written directly and the change is raised by hand, as in the other
                // list swaps.
                _providers = list;
                RaisePropertyChanged(nameof(Providers));
            }
            else
            {
                // altri provider normali
                NavigationService.AddParameter("SelectedProvider", provider);
                await NavigateToAsync("BillerDetail", NavigationLink.Simple);
            }
        }
        catch (Exception ex)
        {
            // Failures, navigation ones included, are logged only.
            await EventTracker.ErrorAsync(ex);
        }
        finally
        {
            DecrementBusyCounter();
        }
    }


    private async Task ExecuteChangeCountryCommandAsync()
    {
        // Ignored while a load or a selection is in progress.
        if (IsBusy)
            return;

        // Se siamo nella schermata dei subprovider, resetta tutto
        if (_isSelectingSubProvider)
        {
            _selectedProvider = null;
            _isSelectingSubProvider = false;
            // The main list is restored, and the reload after a new country is picked fetches a
            // fresh list.
            _providers = _previousProviders;
            _previousProviders = null;
            RaisePropertyChanged(nameof(Providers));
        }

        // Passo il nome della View da dove viene fatto il cambio del country
        NavigationService.AddParameter("SelectCountryDismissModalDestination", NavigationKey);
        // Salviamo il nome View da dove stato eseguito la cambio country
        NavigationServiceParameters.CountrySelectionOrigin = NavigationKey;
        // Tipo della country selection
        NavigationServiceParameters.SelectCountryTransferType = "BillPayment";
        // Opened as a modal. A later reload that finds a different country parameter fetches a new
        // list.
        await NavigateToAsync("CountrySelection", NavigationLink.Modal);
    }
}
