/*
 * Placeholder screen for users not subscribed to leave management: it carries no state or commands
 * and only supplies its navigation key and the leave-requests title through the base view model.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.HR;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.HR.LeaveManagement
{
    public class LeaveRequestNotSubscribedUserViewModel: ViewModelBase
    {
        public LeaveRequestNotSubscribedUserViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IHRService leaveRequestsService) : base(taskManagerFactory, navigationService)
        {
        }

        public override string NavigationKey => "NotSubscibedUser";

        protected override string GetTitle() => Strings.LeaveRequests_Leaves;
    }
}
