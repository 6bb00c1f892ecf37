/*
 * Backs a screen that offers to show the ATM card PIN now or later. Each of its two async commands
 * raises the busy counter, logs an analytics event, runs the users service's ATM card prompt and
 * then navigates. The later path goes to Dashboard. The now path reads the cached user profile and
 * picks one of four routes: a retry screen while a PIN block is still in force, the requirements
 * screen or a generic error for a valid identification, a congratulations screen while the ID is
 * being validated, and the ID update sign-up flow otherwise.
 */
using System;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.ViewModels;
using BelteZo.Core.Services.Users;
using BelteZo.Core.Helpers;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.Dashboard
{
    public class SeeAtmPinNowViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;

        public SeeAtmPinNowViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;

            SeeLaterAsyncCommand = Command.Async(ExecuteSeeLaterCommandAsync);

            SeePinAsyncCommand = Command.Async(ExecuteSeePinCommandAsync);
        }

        private async Task ExecuteSeeLaterCommandAsync()
        {
            try
            {
                // The finally block pairs this increment with a decrement, so the busy state is
                // cleared even if the prompt or the navigation throws.
                IncrementBusyCounter();

                EventTracker?.Log("atmpin_loginscreen_seelater");

                // take care of Card Pin Checked
                await TaskManager.ExecuteWithCancellationToken(_usersService.PromptAtmCardAsync);

                await NavigateToAsync("Dashboard");
            }
            finally
            {
                DecrementBusyCounter();
            }

        }

        private async Task ExecuteSeePinCommandAsync()
        {
            try
            {
                IncrementBusyCounter();

                EventTracker?.Log("atmpin_loginscreen_seenow");

                // take care of Card Pin Checked
                await TaskManager.ExecuteWithCancellationToken(_usersService.PromptAtmCardAsync);

                // Added before any branch navigates, so whichever PIN reveal or error screen
                // follows receives Dashboard as its destination.
                NavigationService.AddParameter("Destination", "Dashboard");

                var userProfile = await TaskManager.ExecuteWithCancellationToken(_usersService.GetUserProfileFromCacheAsync);
                
                // The order of the checks matters: an active block wins over everything else. For
                // example, a block ending one hour after the current UTC time leads to
                // PinRevealTryAgain, while a null or past end date falls through to the
                // identification checks.
                if (userProfile.AtmPinBlockEndDate is DateTime endDate && endDate.Ticks > DateTime.UtcNow.Ticks)
                {
                    await NavigateToAsync("PinRevealTryAgain");
                }
                else if (IdentificationHelpers.IsIdentificationValid(userProfile))
                {
                    // A valid identification alone is not enough; an unverified profile gets the
                    // generic error instead of the requirements screen.
                    if (!userProfile.IsVerified)
                    {
                        await TaskManager.ExecuteWithCancellationToken(ct => ErrorHandler.HandleErrorAsync("Generic", ct));
                    }
                    else
                    {
                        await NavigateToAsync("PinRevealRequirements");
                    }
                }
                else if (IdentificationHelpers.IsUserIdValidating(userProfile))
                {
                    await NavigateToAsync("PinRevealCongratulations");
                }
                else
                {
                    await StartUpdateIdFlowAsync();
                }
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// The wizard, finish destination and update mode are set before navigating, so
        /// PrepareSignUp starts the ID update flow and returns to Dashboard when it finishes.
        /// </summary>
        private async Task StartUpdateIdFlowAsync()
        {
            NavigationServiceParameters.WizardFlow = "PinRevealUpdateEmiratesId";
            NavigationServiceParameters.KYC.FinishDestinationKey = "Dashboard";
            NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Update;
            await NavigateToAsync("PrepareSignUp");
        }

        public override string NavigationKey => "SeeAtmPinNow";

        #region Commands

        public IAsyncCommand SeePinAsyncCommand { get; }
        public IAsyncCommand SeeLaterAsyncCommand { get; }

        #endregion
    }
}
