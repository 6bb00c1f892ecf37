/*
 * Loads and shows the bill categories of the country passed in the selected-country navigation
 * parameter, and routes on from there. ExecuteReloadAsync reads that parameter on each reload and
 * fetches categories only when the country changed or nothing is loaded yet. Picking a category
 * stores it as the "SelectedCategory" parameter and opens the provider list; the OTP step later
 * reads that parameter for the biller's category id. Changing the country opens the country picker
 * as a modal that is told to come back here. Both commands do nothing while a load keeps the
 * screen busy.
 */
using System;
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

/// <summary>
/// Shows the bill categories of the country chosen for bill payments; a picked category is handed
/// to the provider list, and the country can be changed through the modal country picker.
/// </summary>
public class SelectCategoryViewModel : ViewModelBase
{
    private readonly IBillPaymentsService _billPaymentsService;
    private Country? _country;
    private IReadOnlyList<Category>? _categories;

    public IAsyncCommand<Category> SelectCategoryAsyncCommand { get; }
    public IAsyncCommand ChangeCountryAsyncCommand { get; }

    public Country? Country
    {
        get => _country;
        private set => Set(ref _country, value);
    }

    public IReadOnlyList<Category>? Categories
    {
        get => _categories;
        private set => Set(ref _categories, value);
    }

    public override string NavigationKey => "SelectBillerCategory";

    public SelectCategoryViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IBillPaymentsService billPaymentsService)
        : base(taskManagerFactory, navigationService)
    {
        _billPaymentsService = billPaymentsService;

        SelectCategoryAsyncCommand = Command<Category>.Async(ExecuteSelectCategoryCommandAsync);
        ChangeCountryAsyncCommand = Command.Async(ExecuteChangeCountryCommandAsync);
    }

    protected override string GetTitle()
    {
        return LocalizationHelpers.GetString("BillPayments_SelectCategory_Title");
    }

    /// <summary>
    /// Runs on every resume, so a country picked in the modal reloads the categories; the same
    /// country keeps the list already shown.
    /// </summary>
    protected override async Task ExecuteReloadAsync(CancellationToken cancellationToken)
    {
        var country = NavigationService.GetParameter<Country>(NavigationServiceParameters.BillPayments.BillPaymentsSelectedCountry);
        // Returns with nothing to do when no country was passed, or when categories are loaded and
        // the two codes match case-insensitively; for example, a shown "AE" list and a passed "ae"
        // keep the list. A failed earlier load leaves Categories null, so the same country is
        // fetched again.
        if (country is null || (Categories is not null && StringsHelpers.EqualsCI(Country?.Code2, country.Code2)))
            return;

        // The country is set before the fetch, so the heading shows the new country even if
        // loading its categories fails.
        Country = country;

        try
        {
            IncrementBusyCounter();
            // The field is written rather than the property, so no change is raised in the middle
            // of the load; the finally raises a single notification, which shows either the new
            // list or, after a failure, no list.
            _categories = null;
            _categories = await _billPaymentsService.GetCategoriesAsync(country.Code2, cancellationToken);
        }
        catch (Exception ex)
        {
            await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
        }
        finally
        {
            DecrementBusyCounter();
            RaisePropertyChanged(nameof(Categories));
        }
    }

    private async Task ExecuteSelectCategoryCommandAsync(Category category)
    {
        // A null category or a running load is ignored, so a tap during a reload opens nothing.
        if (category is null || IsBusy)
            return;

        NavigationService.AddParameter("SelectedCategory", category);
        await NavigateToAsync("SelectProvider", NavigationLink.Simple);
    }

    private async Task ExecuteChangeCountryCommandAsync()
    {
        if (IsBusy)
            return;

        // Before navigating, the picker is given the screen to return to when it is dismissed and
        // the flow it serves.
        NavigationService.AddParameter("SelectCountryDismissModalDestination", NavigationKey);
        NavigationServiceParameters.CountrySelectionOrigin = NavigationKey;
        NavigationServiceParameters.SelectCountryTransferType = "BillPayment";
        await NavigateToAsync("CountrySelection", NavigationLink.Modal);
    }
}
