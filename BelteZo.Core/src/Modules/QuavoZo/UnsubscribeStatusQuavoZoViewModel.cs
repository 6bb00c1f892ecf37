/*
 * Backs the page shown after a QuavoZo unsubscribe succeeds. On start it logs the page-open event
 * and enables continue, with no data to load.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class UnsubscribeStatusQuavoZoViewModel : ViewModelBase
    {
        public override string NavigationKey => "UnsubscribeStatusQuavoZo";
        public UnsubscribeStatusQuavoZoViewModel(ITaskManagerFactory taskManagerFactory,
                                               INavigationService navigationService) :
                                               base(taskManagerFactory, navigationService)
        {
        }
        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("Quavozo_unsubscribe_cancellation_success_page_open");
            // Set unconditionally, so continue can be used as soon as the page starts.
            CanContinue = true;
            return Task.CompletedTask;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Continue and back lead to the same place, the dashboard as a new root.
            await NavigateToAsync("Dashboard", NavigationLink.Root);

        }
        protected override Task ExecuteGoBackCommandAsync()
        {
            return NavigateToAsync("Dashboard", NavigationLink.Root);
        }
    }
}
