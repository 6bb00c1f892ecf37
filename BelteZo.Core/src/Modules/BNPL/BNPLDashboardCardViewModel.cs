/*
 * Dashboard banner card whose one command sends the user into the BNPL flow. The bound
 * parameterless handler passes the token-taking overload to the task manager, which runs it with a
 * cancellation token. If the shared market parameters already hold a market order, the user goes
 * to the successful-order screen; otherwise the user goes to the product list. A busy counter
 * blocks overlapping runs, and failures go to the error handler.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;

namespace BelteZo.Core.Modules.BNPL
{
    public class BNPLDashboardCardViewModel : ViewModelBase
    {
        public override string NavigationKey => "DashboardCardsBNPL";

        public IAsyncCommand ShowProductsListAsyncCommand { get; }

        public BNPLDashboardCardViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            ShowProductsListAsyncCommand = Command.Async(ExecuteShowProductListCommandAsync);
        }

        private async Task ExecuteShowProductListCommandAsync()
        {
            await TaskManager.ExecuteWithCancellationToken(ExecuteShowProductListCommandAsync);
        }

        private async Task ExecuteShowProductListCommandAsync(CancellationToken cancellationToken)
        {
            // A tap while busy returns here, before the try, so neither the click event nor the
            // counter change happens.
            if (IsBusy)
            {
                return;
            }

            try
            {
                IncrementBusyCounter();
                if (NavigationServiceParameters.Market.MarketOrder is null)
                {
                    await NavigateToAsync("BNPLProductList", NavigationLink.Simple);
                }
                else
                {
                    NavigationServiceParameters.Market.IsNewMarketOrder = false;
                    await NavigateToAsync("BNPLOrderSuccessful", NavigationLink.Simple);
                }
            }
            catch (System.Exception e)
            {
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                // Logged in finally, so the click is tracked whether navigation succeeded or
                // threw.
                EventTracker.Log("bnpl_dashboard_banner_clicked");
                DecrementBusyCounter();
            }
        }
    }
}
