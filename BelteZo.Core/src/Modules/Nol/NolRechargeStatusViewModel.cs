/*
 * Backs a recharge status screen. Once the base start has run, it enables the continue button.
 * Continue navigates to the Dashboard as a Root link, and the back command is overridden so that
 * it does nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;

namespace BelteZo.Core.Modules.Nol
{
    public class NolRechargeStatusViewModel : ViewModelBase
    {
        public override string NavigationKey
        {
            get { return "NolRechargeStatus"; }
        }

        public NolRechargeStatusViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Enable the button to close the screen
            CanContinue = true;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            await NavigateToAsync("Dashboard", NavigationLink.Root);
        }

        /// <summary>
        /// This override does nothing, so the back command has no effect on this screen; continue
        /// is the only way to leave it.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            // Ignore
            return Task.CompletedTask;
        }
    }
}
