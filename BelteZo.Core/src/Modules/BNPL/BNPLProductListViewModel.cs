/*
 * Phone list screen of the BNPL flow. On start it logs the screen open, clears the
 * no-delivery-address order and shows the products already held in the shared market parameters.
 * Choosing a product stores it as the selected product in those same parameters and opens the
 * order summary, so the choice travels through shared state rather than as a navigation argument.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.BNPL;

namespace BelteZo.Core.Modules.BNPL
{
    public class BNPLProductListViewModel : ViewModelBase
    {
        private IReadOnlyList<BNPLProduct> _products;

        public IReadOnlyList<BNPLProduct> Products
        {
            get => _products;
            private set => Set(ref _products, value);
        }

        public IAsyncCommand<BNPLProduct> SelectProductAsyncCommand;

        public override string NavigationKey => "BNPLProductList";

        public BNPLProductListViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            SelectProductAsyncCommand = Command<BNPLProduct>.Async(ExecuteSelectProductCommandAsync);
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("BNPL_BuyPhones");

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker.Log("bnpl_mobilelist_screen_open");
            await base.StartAsync(cancellationToken);

            // Cleared on every start, so an order left in the shared parameters by an earlier pass
            // through the flow does not carry into a new selection.
            NavigationServiceParameters.Market.MarketOrderNoDeliveryAddress = null;
            Products = NavigationServiceParameters.Market.MarketProducts;
        }

        private async Task ExecuteSelectProductCommandAsync(BNPLProduct product)
        {
            EventTracker.Log("bnpl_mobilelist_phone_select_click");
            NavigationServiceParameters.Market.SelectedMarketProduct = product;

            await NavigateToAsync("BNPLOrderSummary", NavigationLink.Simple);
        }
    }
}
