/*
 * Confirmation screen shown after a statement request. Continue is enabled once start completes
 * and is turned off while the busy counter is raised. Both Continue and Back lead to Dashboard as
 * a root navigation.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using Newtonsoft.Json;
using BelteZo.Core.Services.Login;

namespace BelteZo.Core.Modules.Transactions
{
    public class StatementPurchasedViewModel : ViewModelBase
    {
        public override string NavigationKey => "StatementPurchased";

        public StatementPurchasedViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            CanContinue = true;
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // NavigationLink.Root is used here instead of a push, unlike the other screens.
            return NavigateToAsync("Dashboard", NavigationLink.Root);
        }

        /// <summary>
        /// Overridden so that Back reaches the same destination as Continue instead of following
        /// the base back behaviour.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return NavigateToAsync("Dashboard", NavigationLink.Root);
        }

        protected override void IncrementBusyCounter()
        {
            base.IncrementBusyCounter();
            CanContinue = !IsBusy;
        }

        protected override void DecrementBusyCounter()
        {
            base.DecrementBusyCounter();
            CanContinue = !IsBusy;
        }
    }
}
