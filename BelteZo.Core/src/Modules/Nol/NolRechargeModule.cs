/*
 * Registers each view model of the NOL recharge flow with the dependency container through
 * RegisterScope. This covers card entry, beneficiaries, amount selection, summary, status, video
 * tips and history.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Core.Modules.Nol;

namespace BelteZo.Core.Modules.NOL
{
    public class NolRechargeModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<NolRechargeMainViewModel>();
            container.RegisterScope<NolRechargeBeneficiariesViewModel>();
            container.RegisterScope<EnterNewNolCardDetailsViewModel>();
            container.RegisterScope<NolRechargeSummaryViewModel>();
            container.RegisterScope<NolRechargeAmountSelectionViewModel>();
            container.RegisterScope<NolRechargeHistoryViewModel>();
            container.RegisterScope<NolVideoTipsViewModel>();
            container.RegisterScope<NolRechargeStatusViewModel>();
        }
    }
}
