/*
 * Registers the five leave-request view models with the container through RegisterScope, so the
 * navigation service can resolve each of them by type.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.HR.LeaveManagement
{
    public class LeaveRequestsModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<LeaveRequestsMainViewModel>();
            container.RegisterScope<LeaveRequestsHistoryViewModel>();
            container.RegisterScope<LeaveRequestsBalanceViewModel>();
            container.RegisterScope<LeaveRequestsNewRequestViewModel>();
            container.RegisterScope<LeaveRequestNotSubscribedUserViewModel>();
        }
    }
}
