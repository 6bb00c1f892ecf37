/*
 * Top-level leave-requests screen that gives a localized title and sends the back action to the
 * profile screen instead of the default back behaviour.
 */
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.HR.LeaveManagement
{
    public class LeaveRequestsMainViewModel : ViewModelBase
    {
        public override string NavigationKey => "LeaveRequestsMain";

        public LeaveRequestsMainViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("LeaveRequests_Leaves");
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            // Back always goes to the profile screen, whatever screen came before.
            await NavigateToAsync("Profile");
        }
    }
}
