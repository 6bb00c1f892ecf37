/*
 * Screen model that sends the user into the PIN-reveal flow or back out to a screen chosen by the
 * caller. Start turns Continue on straight away because the screen has no input to check. Continue
 * logs an event and writes the wizard flow name into the shared navigation parameters, plus the
 * card plastic type when a cached profile exists. It then pushes CardNumberV2. Close logs a
 * different event and navigates to whatever key the caller stored under the "Destination"
 * parameter.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using System;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Core.Modules
{
    public class PinRevealRequirementsViewModel : BelteZo.Base.ViewModels.ViewModelBase
    {
        private readonly BelteZo.Core.Services.Users.IUsersService _usersService;

        public override string NavigationKey => "PinRevealRequirements";
        public BelteZo.Base.Commands.IAsyncCommand CloseAsyncCommand { get; }

        public PinRevealRequirementsViewModel(
            BelteZo.Base.Utilities.ITaskManagerFactory taskManagerFactory,
            BelteZo.Base.ViewServices.Navigation.INavigationService navigationService, IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            CloseAsyncCommand = Command.Async(ExecuteCloseCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // Set after the base start finishes, so the button becomes usable only once the base
            // setup has run.
            CanContinue = true;

        }

        protected override string GetTitle() => null;

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            {
                EventTracker?.Log("atmpin_carddetails_next");
                // Written before the navigation below, so CardNumberV2 can read the flow name from
                // the shared parameters when it starts.
                NavigationServiceParameters.WizardFlow = "PinReveal";
                // Reads the profile from the cache rather than the server; the plastic type is
                // set only when a profile is present.
                var profile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                if (profile != null)
                {
                    NavigationServiceParameters.CardPlasticType = profile.CardPlasticType;
                }
                await NavigateToAsync("CardNumberV2", NavigationLink.Simple);
            }
        }

        private async Task ExecuteCloseCommandAsync()
        {
            EventTracker?.Log("atmpin_carddetails_close");

            // The value is read at close time and handed to NavigateToAsync as it is, so the
            // opening screen must have stored a valid navigation key under this name.
            var destination = NavigationService.GetParameter("Destination");
            await NavigateToAsync(destination, NavigationLink.Simple);
        }
    }
}
