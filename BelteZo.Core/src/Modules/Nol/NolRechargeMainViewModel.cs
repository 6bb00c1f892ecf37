/*
 * Main Nol recharge screen; it supplies only its navigation key and localized title.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.NOL
{
    public class NolRechargeMainViewModel : ViewModelBase
    {
        public override string NavigationKey => "NolRechargeMain";

        public NolRechargeMainViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
        }
        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("NolRecharge_Title");
        }      
        /// <summary>
        /// Back does nothing here: the command completes without navigating anywhere.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return Task.CompletedTask;
        }
    }
}
