/*
 * View model for the direct transfer main screen. It logs an open event when started, takes its
 * title from a localized string, and sends the back action to the Dashboard rather than the
 * previous screen.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.MainMenu
{
    public class DirectTransferMainViewModel : ViewModelBase
    {
        public override string NavigationKey => "DirectTransferMain";

        public DirectTransferMainViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
        }

        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            // The open event is logged before the base start logic runs.
            EventTracker?.Log("c3toc3_screen_open");
            return base.StartAsync(cancellationToken);
        }

        protected override string GetTitle()
            => LocalizationHelpers.GetString("MoneyTransfer_Type_C3_Title");

        protected override Task ExecuteGoBackCommandAsync()
        {
            return NavigateToAsync("Dashboard");
        }
    }
}
