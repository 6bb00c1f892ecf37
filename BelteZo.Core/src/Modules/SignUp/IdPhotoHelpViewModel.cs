/*
 * Backs a help screen for the ID photo step: its title comes from the camera help strings, its
 * continue action only returns to the previous screen, and its contact command sends the user
 * either to a phone call or to the ContactUs screen. The contact command runs through the task
 * manager, which supplies the cancellation token used to read the cached user profile. The cached
 * profile alone picks the route, so nothing is fetched from the network here.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Core.Modules.SignUp
{
    public class IdPhotoHelpViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IPlatformService _platformService;

        public IAsyncCommand NavigateToContactUsAsyncCommand { get; }

        public override string NavigationKey => "IdPhotoHelp";

        public IdPhotoHelpViewModel(IUsersService usersService, IPlatformService platformService, ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _platformService = platformService;
            // The command is bound to the parameterless overload, which forwards to the
            // token-taking overload of the same name.
            NavigateToContactUsAsyncCommand = Command.Async(NavigateToContactUsAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // CanContinue is set only after the base start completes, so the continue action is
            // enabled once the screen has started.
            CanContinue = true;
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString(nameof(Strings.Camera_Help_Toolbar_Title));
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Continue does not move forward: it returns to whichever screen opened this help.
            return ExecuteGoBackCommandAsync();
        }

        private Task NavigateToContactUsAsync()
        {
            // Passing the method group lets TaskManager provide the CancellationToken, so the
            // profile read can be cancelled with the screen's tasks.
            return TaskManager.ExecuteWithCancellationToken(NavigateToContactUsAsync);
        }

        private async Task NavigateToContactUsAsync(CancellationToken cancellationToken)
        {
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            // A missing cached profile takes the same route as the ExchangeHouseUser role, so the
            // user can still reach someone without a profile.
            if (userProfile is null || userProfile.Role.EqualsCI("ExchangeHouseUser"))
            {
                await _platformService.DialPhoneNumberAsync("+971 5550 00000");
            }
            else
            {
                // ContactUs is pushed on top of the camera help screen, so back returns here.
                await NavigateToAsync("ContactUs", NavigationLink.Simple);
            }
        }
    }
}
