/*
 * A consent-style step in the salary advance flow that shows the salary advance title, enables
 * Continue as soon as it starts, logs the "SA_AECB_Allow" event and moves on to the
 * "SalaryAdvanceSummary" screen.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceAECBViewModel : ViewModelBase
    {
        public override string NavigationKey => "SalaryAdvanceAECB";

        public SalaryAdvanceAECBViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
        }

        protected override Task StartAsync(
            CancellationToken cancellationToken)
        {
            // Continue is enabled before the base start runs because this screen has no input to
            // check.
            CanContinue = true;

            return base.StartAsync(cancellationToken);
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("SalaryAdvance_SalaryAdvance");
        }

        protected override async Task ExecuteContinueCommandAsync(
            CancellationToken cancellationToken)
        {
            // The null-conditional call skips logging when no tracker is set, so navigation still
            // happens.
            EventTracker?.Log("SA_AECB_Allow");
            await NavigateToAsync("SalaryAdvanceSummary", NavigationLink.Simple);
        }
    }
}
