/*
 * Backs the bill payments landing screen. On start it logs a screen-open event, then runs the base
 * start logic. Its title comes from the localized strings, and its back command is replaced with
 * one that does nothing.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.BillPayments
{
    public class BillPaymentsMainViewModel : ViewModelBase
    {
        public override string NavigationKey => "BillPaymentsMain";

        public BillPaymentsMainViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
        }

        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            // If EventTracker is null, no event is logged and startup goes on.
            EventTracker?.Log("bills_screen_open");

            return base.StartAsync(cancellationToken);
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("BillPayments");
        }

        /// <summary>
        /// Completes at once, so back has no effect on this screen.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return Task.CompletedTask;
        }
    }
}
