/*
 * Backs the onboarding screen. At start it reads the cached user profile to decide whether the
 * NoLoyalty experiment applies, and continuing replaces the navigation stack with
 * IntroductivePage. The experiment check looks up the MoneyTransfer feature group and then the
 * NoLoyalty experiment within it, and treats group code B as enabled. Any failure while reading is
 * reported to the event tracker instead of stopping the screen from starting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;

namespace BelteZo.Core.Modules.SignUp
{
    public class OnboardingViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;

        /// <summary>
        /// Assigned directly rather than through Set, and only in StartAsync, so it is false until
        /// the profile check has finished.
        /// </summary>
        public bool IsNoLoyaltyEnabled { get; private set; }

        public override string NavigationKey => "Onboarding";

        public OnboardingViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;

            // Enabled in the constructor, so continue works even before StartAsync or the profile
            // read completes.
            CanContinue = true;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            try
            {
                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                // First returns null when the list holds no MoneyTransfer group or a matching
                // experiment is missing, and the null-conditional reads then leave
                // IsNoLoyaltyEnabled false, as for a null list; nothing is thrown.
                var moneyTransferGroup = userProfile?.ExperimentGroups?.First(group => group.FeatureName.EqualsCI("MoneyTransfer"));
                var noLoyaltyExperiment = moneyTransferGroup?.Experiments?.First(experiment => experiment.Name.EqualsCI("NoLoyalty"));

                // The `is true` test turns a null chain into false. For example, GroupCode "B"
                // gives true, "A" gives false, and a missing experiment gives false.
                IsNoLoyaltyEnabled = noLoyaltyExperiment?.GroupCode.EqualsCI("B") is true;
            }
            catch (Exception exception)
            {
                // The tracker is copied to a local before the null check, and the exception is not
                // rethrown, so the flag keeps its previous value.
                var eventTracker = EventTracker;
                if (eventTracker != null)
                {
                    await eventTracker.ErrorAsync(exception);
                }
            }
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("v2_signup_go_to_login", null);
            // Root navigation makes IntroductivePage the new base of the stack, so back does not
            // return to onboarding.
            return NavigateToAsync("IntroductivePage", NavigationLink.Root);
        }
    }
}
