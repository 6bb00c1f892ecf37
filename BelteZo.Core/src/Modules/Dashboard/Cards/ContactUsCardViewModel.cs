/*
 * Backs a stateless dashboard tile: the constructor wires a single async command, and running it
 * records an analytics event and then navigates to the contact screen with a simple link.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    /// <summary>
    /// Dashboard card that opens customer contact; it loads nothing on start.
    /// </summary>
    public class ContactUsCardViewModel : ViewModelBase
    {
        #region Commands

        public IAsyncCommand StartWhatsAppChatAsyncCommand { get; }

        #endregion

        public override string NavigationKey => "DashboardCardsContactUs";

        public ContactUsCardViewModel(
                ITaskManagerFactory taskManagerFactory,
                INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            StartWhatsAppChatAsyncCommand =
                Command.Async(ExecuteStartWhatsAppChatCommandAsync);
        }

        #region Lifecycle

        /// <summary>
        /// Does not call base.StartAsync, so whatever the base class does on start is skipped for
        /// this card.
        /// </summary>
        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            return Task.CompletedTask;
        }

        #endregion

        #region WhatsApp

        /// <summary>
        /// Logs the WhatsApp tap before opening the contact screen.
        /// </summary>
        Task ExecuteStartWhatsAppChatCommandAsync()
        {
            EventTracker?.Log("v2_dashboard_whatsapp");
            // Returns the navigation task instead of awaiting it, so the command finishes only
            // when navigation does.
            return NavigateToAsync("ContactUs", NavigationLink.Simple);
        }

        #endregion
    }
}
