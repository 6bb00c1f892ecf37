/*
 * Lists a biller's payment products and handles choosing one. On start it takes the biller from a
 * navigation parameter, finds the largest amount among enabled products, and flags whether the
 * provider code equals one fixed code. Picking a product either shows a limit dialog or stores the
 * product under this view's navigation key and opens the bill summary. Both branches log the same
 * analytics event, differing only in status and error text.
 */
namespace BelteZo.Core.Modules.BillPayments;

using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;
using static BelteZo.Models.NavigationServiceParameters;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;

using System.Threading;
using System.Threading.Tasks;
using System;
using System.Collections.Generic;
using BelteZo.Models;
using BelteZo.Models.Consts;

public class BillPaymentsPackagesViewModel : ViewModelBase
{
    #region Fields

    /// <summary>
    /// Largest enabled product amount, shown in the limit dialog; it starts at zero and is only
    /// ever raised.
    /// </summary>
    private decimal _maxAmount;
    private bool _isNolTopup;
    /// <summary>
    /// Written directly in StartAsync, which bypasses Set, so the change is raised by hand at the
    /// end of StartAsync.
    /// </summary>
    private Biller _biller;
    private readonly IDialogService _dialogService;

    #endregion

    #region Properties

    public Biller Biller
    {
        get => _biller;
        private set => Set(ref _biller, value);
    }

    #endregion

    #region Commands

    public IAsyncCommand<BillPaymentProduct> SelectPackageAsyncCommand { get; }

    #endregion

    #region Constructors

    public BillPaymentsPackagesViewModel(IDialogService dialogService, ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
    {
        _dialogService = dialogService;
        SelectPackageAsyncCommand = Command<BillPaymentProduct>.Async(ExecuteSelectPackageCommandAsync);
    }

    #endregion

    #region NavigationProperties

    public override string NavigationKey => "BillPaymentsPackages";

    #endregion

    #region Methods

    protected override string GetTitle()
    {
        return LocalizationHelpers.GetString("BillPayments");
    }

    protected override Task StartAsync(CancellationToken cancellationToken)
    {
        // A biller already loaded is kept, so a second start does not read the parameter again.
        if (_biller is null)
        {
            _biller = NavigationService.GetParameter<Biller>("BillPaymentSelectedBiller");
        }

        if (Biller?.Products?.Any() == true)
        {
            // For example, enabled products of 50 and 100 plus a disabled one of 200 give a
            // maximum of 100.
            foreach (var item in _biller.Products)
            {
                if (item?.ProductEnabled == true)
                    _maxAmount = Math.Max(_maxAmount, item.ProductAmount.Amount);
            }

            // This is only set when products exist; otherwise the flag stays false and every pick
            // goes to the summary.
            _isNolTopup = Biller?.ProviderCode?.EqualsCI("784000000000014") == true;
        }

        RaisePropertyChanged(nameof(Biller));
        return Task.CompletedTask;
    }

    private async Task ExecuteSelectPackageCommandAsync(BillPaymentProduct billPaymentProduct)
    {
        // Disabled products are blocked only for the flagged biller; for any other biller they go
        // on to the summary like enabled ones.
        if (_isNolTopup && !billPaymentProduct.ProductEnabled)
        {
            var data = new Dictionary<string, string>()
                {
                    { "Status", "fail" },
                    { "Error Message", LocalizationHelpers.GetString("BillPayments_TopUpLimitWithoutEmiratesID")},
                    { "Amount", billPaymentProduct.ProductAmount?.Amount.ToString()}
                };

            EventTracker?.Log("bills_amount_select", data);

            // The localized text receives the maximum enabled amount as its first format argument.
            await _dialogService.ShowAsync(string.Format(LocalizationHelpers.GetString("BillPayments_TopUpLimitWithoutEmiratesID"), _maxAmount), LocalizationHelpers.GetString("CTA_OkGotIt"), CancellationToken.None);
        }
        else
        {
            var data = new Dictionary<string, string>()
                {
                    { "Status", "success" },
                    { "Error Message", string.Empty },
                    { "Amount", billPaymentProduct.ProductAmount?.Amount.ToString()}
                };

            EventTracker?.Log("bills_amount_select", data);

            NavigationService.AddParameter(NavigationKey, billPaymentProduct);
            await NavigateToAsync("BillSummary", NavigationLink.Simple);
        }
    }

    protected override async Task ExecuteGoBackCommandAsync()
    {
        // The static tab choice is set before navigating so the main screen opens on all bills.
        BelteZo.Models.NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.AllBills;
        await NavigateToAsync("BillPaymentsMain", NavigationLink.Simple);
    }

    #endregion
}
