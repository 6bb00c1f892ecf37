/*
 * Backs a contact screen that opens a WhatsApp chat with a fixed number and replaces the default
 * back behaviour. The chat command first logs a tracking event, but only when the current wizard
 * flow is "DeviceBinding". It then passes the number to the platform service. Going back reads the
 * "ContactUs_BackDestination" navigation parameter. "IntroductivePage" logs the user out. Any
 * other non-blank value is navigated to with NavigationLink.Root. A blank or missing value falls
 * back to the base back command.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Login;
using BelteZo.Localization;
using BelteZo.Models;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.ContactUs
{
    public class ContactUsViewModel : ViewModelBase
    {
        private readonly ILoginService _loginService;
        /// <summary>
        /// Typed as IPlatformService; this class uses only its StartWhatsAppChatAsync.
        /// </summary>
        private readonly IPlatformService _whatsappService;
        string _destination;

        public IAsyncCommand StartWhatsAppChatAsyncCommand { get; }

        public override string NavigationKey => "ContactUs";

        public ContactUsViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IPlatformService whatsappService,
            ILoginService loginService)
            : base(taskManagerFactory, navigationService)
        {
            _whatsappService = whatsappService;
            _loginService = loginService;
            StartWhatsAppChatAsyncCommand = Command.Async(ExecuteStartWhatsAppChatCommandAsync);
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("ContactUs");
        }

        private Task ExecuteStartWhatsAppChatCommandAsync()
        {
            LogContinueEvent();
            return _whatsappService.StartWhatsAppChatAsync("+971500000000");
        }

        private void LogContinueEvent()
        {
            if (NavigationServiceParameters.WizardFlow == "DeviceBinding")
            {
                EventTracker?.Log("device_binding_contact_cs_whatsapp");
            }
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            _destination = NavigationService.GetParameter("ContactUs_BackDestination");
            if (_destination == "IntroductivePage")
            {
                await _loginService.LogoutAsync(LogoutReasons.NotSpecified);
                // The parameter is deleted only after the awaited logout or navigation completes,
                // so an exception leaves it in place for the next back press. Once it is deleted,
                // a later back press from this screen takes the base path.
                NavigationService.DeleteParameter("ContactUs_BackDestination");
            }
            else if (!string.IsNullOrWhiteSpace(_destination))
            {
                await NavigateToAsync(_destination, NavigationLink.Root);
                NavigationService.DeleteParameter("ContactUs_BackDestination");
            }
            else
                await base.ExecuteGoBackCommandAsync();
        }
    }
}
