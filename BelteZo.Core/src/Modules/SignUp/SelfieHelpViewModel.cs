/*
 * Shows the selfie help screen with a localized toolbar title and Continue enabled from the start;
 * pressing Continue returns to the previous screen rather than moving forward.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.SignUp
{
    public class SelfieHelpViewModel : ViewModelBase
    {
        public override string NavigationKey => "SelfieHelp";
        public SelfieHelpViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            CanContinue = true;
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("Camera_Help_Toolbar_Title");
        }

        /// <summary>
        /// Continue is routed to the go-back command, so the help screen never moves the flow
        /// forward itself.
        /// </summary>
        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            return ExecuteGoBackCommandAsync();
        }
    }
}
