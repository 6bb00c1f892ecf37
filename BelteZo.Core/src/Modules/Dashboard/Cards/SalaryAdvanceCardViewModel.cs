/*
 * Backs a dashboard card whose single command starts a salary-advance flow. The command logs an
 * event and then runs through the task manager to get a cancellation token. It reads the user
 * profile from cache and checks the remote flag "enable_salary_advance". The flag decides whether
 * the salary-advance eligibility helper or the EWA eligibility helper runs, and both are given the
 * profile, this card's navigation key and the navigation service. StartAsync loads nothing.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Users;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class SalaryAdvanceCardViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        public override string NavigationKey => "DashboardCardsEWA";

        public IAsyncCommand TakeLoanAsyncCommand { get; }

        public SalaryAdvanceCardViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService,
            IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _remoteConfigurationService = remoteConfigurationService;

            TakeLoanAsyncCommand = Command.Async(ExecuteTakeLoanCommandAsync);
        }

        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        private Task ExecuteTakeLoanCommandAsync()
        {
            // Logged before the task manager runs, so the event is recorded even if the work is
            // later cancelled.
            EventTracker.Log("dashboard_ewa");

            // The method group picks the overload that takes a CancellationToken.
            return TaskManager.ExecuteWithCancellationToken(ExecuteTakeLoanCommandAsync);
        }

        private async Task ExecuteTakeLoanCommandAsync(CancellationToken cancellationToken)
        {
           // Fetched before the flag check because both branches need the profile.
           var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            var key = BelteZo.Base.Services.Helpers.FirebaseRemoteConfiguration.GetKey("enable_salary_advance", true);
            // The service is asked with true as its fallback value.
            if (await _remoteConfigurationService?.GetBooleanAsync(key, true)) //Salary Advance key
            {
                await SalaryAdvanceHelpers.CheckForSalaryAdvanceEligibilityAsync(userProfile, NavigationKey,
                    NavigationService);
            }
            else
            {
                await EWAHelpers.CheckForEWAEligibilityAsync(userProfile, NavigationKey, NavigationService);
            }
        }

    }
}
