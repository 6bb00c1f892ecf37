/*
 * Shows the recharge products of a Nol card chosen on an earlier screen and passes the picked
 * product on to the recharge summary. StartAsync reads the card from navigation parameters. It
 * also records the largest enabled product amount and whether the card's provider code matches a
 * fixed literal. The select command uses both values to block disabled products with a dialog.
 * Going back returns to the main recharge screen with its Nol tab selected.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.BillPayments;
using BelteZo.Models.Consts;
using System;
using System.Threading;
using System.Threading.Tasks;
using static BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Core.Modules.NOL
{
    public class NolRechargeAmountSelectionViewModel : ViewModelBase
    {
        private decimal _maxAmount;
        private bool _isNolTopup;
        private Biller _nolRechargeBeneficiary;
        private readonly IDialogService _dialogService;
        public Biller NolRechargeBeneficiary
        {
            get => _nolRechargeBeneficiary;
            private set => Set(ref _nolRechargeBeneficiary, value);
        }

        public IAsyncCommand<BillPaymentProduct> SelectPackageAsyncCommand { get; }

        public NolRechargeAmountSelectionViewModel(IDialogService dialogService, ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            SelectPackageAsyncCommand = Command<BillPaymentProduct>.Async(ExecuteSelectPackageCommandAsync);
        }

        public override string NavigationKey => "NolRechargeAmountSelection";

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("Nol_Title");
        }

        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            // The card is read only when not yet set, so a restart keeps the card already loaded.
            if (_nolRechargeBeneficiary == null)
                _nolRechargeBeneficiary = NavigationService.GetParameter<Biller>("NolPaymentSelectedCard");

            EventTracker?.Log("nol_amount_select_open");

            // Keeps the largest amount among enabled products. For enabled 50 and 100 and a
            // disabled 200, _maxAmount becomes 100. The field starts at 0 and is only ever raised.
            if (NolRechargeBeneficiary?.Products?.Count > 0)
            {
                foreach (var item in _nolRechargeBeneficiary.Products)
                {
                    if (item?.ProductEnabled == true)
                    {
                        _maxAmount = Math.Max(_maxAmount, item.ProductAmount.Amount);
                    }
                }

                // Compared case-insensitively against the same literal used as FieldCode when
                // adding a new card. This is computed only when the card has products.
                _isNolTopup = NolRechargeBeneficiary?.ProviderCode.EqualsCI("784000000000014") == true;

            }

            // The card was assigned through the field, bypassing Set, so the change is announced
            // here.
            RaisePropertyChanged(nameof(NolRechargeBeneficiary));

            return Task.CompletedTask;
        }

        private async Task ExecuteSelectPackageCommandAsync(BillPaymentProduct nolRechargeProduct)
        {
            EventTracker?.Log("nol_amount_select");
            // Only an explicitly disabled product from this provider is blocked; a null product,
            // or one whose ProductEnabled is null, passes through. The dialog message shows
            // _maxAmount, for example 100.
            if (_isNolTopup && nolRechargeProduct?.ProductEnabled == false)
            {
                await _dialogService.ShowAsync(
                   string.Format(LocalizationHelpers.GetString("BillPayments_TopUpLimitWithoutEmiratesID"), _maxAmount),
                   LocalizationHelpers.GetString("CTA_OkGotIt"), CancellationToken.None);
                return;
            }

            NavigationService.AddParameter(NavigationKey, nolRechargeProduct);
            await NavigateToAsync("NolRechargeSummary", NavigationLink.Simple);
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            NavigationServiceParameters.Nol.SelectedTopTab = NolRechargeMainTabs.Nol;
            await NavigateToAsync("NolRechargeMain", NavigationLink.Simple);
        }
    }
}
