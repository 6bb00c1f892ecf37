/*
 * Backs a screen that, on start, loads the cached user profile into a bindable property. Its close
 * command navigates to a destination passed by the caller, or to the Dashboard if none is given.
 * Its call command opens a WhatsApp chat with a fixed number. Both commands log an analytics event
 * before they act.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Models.Api;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.PinReveal
{
    public class PinRevealCongratulationsViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly IPlatformService _platformService;
        /// <summary>
        /// Null until StartAsync has read the profile from the users service cache.
        /// </summary>
        private UserProfile _userProfile;

        public UserProfile UserProfile
        {
            get { return _userProfile; }
            private set { Set(ref _userProfile, value); }
        }

        public override string NavigationKey
        {
            get { return "PinRevealCongratulations"; }
        }

        public IAsyncCommand CloseAsyncCommand { get; }
        public IAsyncCommand CallAsyncCommand { get; }

        public PinRevealCongratulationsViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService, 
            IPlatformService platformService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
            _platformService = platformService;

            CloseAsyncCommand = Command.Async(ExecuteCloseCommandAsync);
            CallAsyncCommand = Command.Async(ExecuteCallCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // This runs after the base start; the property setter raises the change notification,
            // so bound fields refresh when the profile arrives.
            UserProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
        }

        private async Task ExecuteCloseCommandAsync()
        {
            // Log the event
            EventTracker?.Log("atmpin_kyc_manualverification_close");

            // Navigate
            var destination = NavigationService.GetParameter("Destination");
            var page = !string.IsNullOrWhiteSpace(destination)
                ? destination // If destination was set, we use it
                : "Dashboard"; // Otherwise we use the default

            // Navigates with a Root link, whereas PinNumberViewModel closes with a Simple link.
            await NavigateToAsync(page, NavigationLink.Root);
        }
        
        private async Task ExecuteCallCommandAsync()
        {
            // Log the event
            EventTracker?.Log("atmpin_kyc_manualverification_call");

            // Call WhatsApp
            try
            {
                // Number from the designer
                const string number = "+971500000000";

                // Any exception from opening the chat is sent to EventTracker.ErrorAsync instead
                // of propagating out of the command.
                await _platformService.StartWhatsAppChatAsync(number);
            }
            catch (System.Exception e)
            {
                await EventTracker?.ErrorAsync(e);
            }
        }
    }
}
