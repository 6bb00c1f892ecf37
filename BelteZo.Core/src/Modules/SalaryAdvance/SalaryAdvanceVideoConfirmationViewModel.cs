/*
 * Backs the confirmation screen that follows the salary advance video. It offers three answers,
 * and each logs an SA_VideoConf event before moving on: No returns to the dashboard, Play again
 * uses the base back behaviour, and Yes opens the terms and conditions. Continue is enabled as
 * soon as the screen starts.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceVideoConfirmationViewModel : ViewModelBase
    {
        public IAsyncCommand NavigateToDashboardCommand;
        public IAsyncCommand NavigateBackCommand;

        public override string NavigationKey => "SalaryAdvanceVideoConfirmation";

        public SalaryAdvanceVideoConfirmationViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService
            )
            : base(taskManagerFactory, navigationService)
        {

        }
        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            CanContinue = true;
            // The dashboard command is created only when StartAsync runs, so a binding that reads
            // it earlier sees null.
            NavigateToDashboardCommand = Command.Async(NavigateToDashboardCommandAsync);
            return base.StartAsync(cancellationToken);
        }

        private async Task NavigateToDashboardCommandAsync()
        {
            await TaskManager.ExecuteWithCancellationToken(async (ct) => await ExecuteNavigateToDashboardCommandAsync(ct));
        }

        private async Task ExecuteNavigateToDashboardCommandAsync(CancellationToken cancellationToken)
        {

            // Each event carries a single key-value pair that names the answer chosen.
            var eventParams = new Dictionary<string, string>
            {
                { "No", "No" }
            };
            LogEvents(eventParams);
            // Passes the default navigation link value, not the root link that the unavailable
            // screen uses for the same destination.
            await NavigateToAsync("Dashboard", default(NavigationLink));
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            var eventParams = new Dictionary<string, string>
            {
                { "Play again", "PlayAgain" }
            };
            LogEvents(eventParams);
            return base.ExecuteGoBackCommandAsync();
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("SalaryAdvance");

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var eventParams = new Dictionary<string, string>
            {
                { "Yes", "Yes" }
            };
            LogEvents(eventParams);

            // Yes leads on to the terms and conditions.
            await NavigateToAsync("SalaryAdvanceTermsAndConditions", NavigationLink.Simple);
        }

        /// <summary>
        /// Nothing is logged when no event tracker is set.
        /// </summary>
        public void LogEvents(Dictionary<string, string> eventParams)
        {
            EventTracker?.Log("SA_VideoConf", eventParams);
        }

    }
}
