/*
 * Shows the order confirmation screen and decides where leaving it goes. When the shared new-order
 * flag is set, both continue and back return to the dashboard as the navigation root; otherwise
 * the base back navigation runs.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.BNPL
{
    public class BNPLOrderSuccessfulViewModel : ViewModelBase
    {
        public override string NavigationKey => "BNPLOrderSuccessful";

        public BNPLOrderSuccessfulViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker.Log("bnpl_orderconfirmation_open");

            await base.StartAsync(cancellationToken);

            // Set only after the base start has finished, so continue stays disabled until then.
            CanContinue = true;
        }

        /// <summary>
        /// Continue and back share one route, so both honour the new-order check.
        /// </summary>
        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
            => ExecuteGoBackCommandAsync();

        protected override Task ExecuteGoBackCommandAsync()
        {
            // The delivery form sets this flag in every save, whether it succeeds or fails.
            if (NavigationServiceParameters.Market.IsNewMarketOrder)
            {
                return NavigateToAsync("Dashboard", NavigationLink.Root);
            }

            return base.ExecuteGoBackCommandAsync();
        }
    }
}
