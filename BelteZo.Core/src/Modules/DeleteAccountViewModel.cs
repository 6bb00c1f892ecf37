/*
 * Backs the delete-account screen. Its one command logs an event and opens a WhatsApp chat with a
 * fixed number through the platform service. Its back action can jump to a stored destination
 * instead of the usual previous screen.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Login;
using BelteZo.Localization;
using System;
using System.Threading.Tasks;
using BelteZo.Models.Navigation;

namespace BelteZo.Core.Modules
{
    public class DeleteAccountViewModel : ViewModelBase
    {
        private readonly ILoginService _loginService;
        private readonly IPlatformService _whatsappService;
        private string? _destination;

        public IAsyncCommand StartWhatsAppChatAsyncCommand { get; }

        public DeleteAccountViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IPlatformService whatsappService,
            ILoginService loginService)
            : base(taskManagerFactory, navigationService)
        {
            _whatsappService = whatsappService;
            _loginService = loginService;
            StartWhatsAppChatAsyncCommand = Command.Async(ExecuteStartWhatsAppChatCommandAsync, null);
        }

        public override string? NavigationKey => NavigationKeys.DeleteAccount;

        protected override string? GetTitle() => Strings.DeleteAccount;

        private Task ExecuteStartWhatsAppChatCommandAsync()
        {
            // The log call is skipped when EventTracker is null, and the chat still opens.
            EventTracker?.Log("Deleteaccount_whatsapp", null);
            return _whatsappService.StartWhatsAppChatAsync("+971500000000");
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            // When ContactUs_BackDestination holds a non-blank key, back navigates to it as a root
            // link and then removes the parameter, so the next back press uses the base behaviour.
            // A missing or whitespace value goes straight to the base.
            _destination = NavigationService.GetParameter("ContactUs_BackDestination");
            if (!string.IsNullOrWhiteSpace(_destination))
            {
                await NavigateToAsync(_destination, NavigationLink.Root);
                NavigationService.DeleteParameter("ContactUs_BackDestination");
            }
            else
                await base.ExecuteGoBackCommandAsync();
            
        }
    }
}
