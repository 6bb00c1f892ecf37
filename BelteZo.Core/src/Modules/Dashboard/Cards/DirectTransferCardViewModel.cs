/*
 * Backs the dashboard card that starts a direct transfer. It has nothing to load, and its one
 * command records the transfer destination in the navigation parameters, logs the tap and then
 * navigates.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.Consts;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class DirectTransferCardViewModel : ViewModelBase
    {
        #region Commands

        public IAsyncCommand SendDirectTransferAsyncCommand { get; }

        #endregion

        public override string NavigationKey => "DashboardCardsDirectTransfer";

        public DirectTransferCardViewModel(
                ITaskManagerFactory taskManagerFactory,
                INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            SendDirectTransferAsyncCommand =
                Command.Async(ExecuteSendDirectTransferCommandAsync);
        }

        #region Lifecycle

        /// <summary>
        /// Nothing needs loading, so this completes at once.
        /// </summary>
        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        #endregion

        async Task ExecuteSendDirectTransferCommandAsync()
        {
            // Set before navigating, so the destination is already in place when the transfer flow
            // starts; that navigation uses the Root link rather than Simple.
            NavigationServiceParameters.MoneyTransfer.Destination = MoneyTransferDestination.C3ToC3;

            EventTracker?.Log("dashboard_c3toc3");

            await NavigateToAsync("DirectTransferMain", NavigationLink.Root);
        }
    }
}
