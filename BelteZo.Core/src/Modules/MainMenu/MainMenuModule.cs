/*
 * Registers six view models with the container through RegisterScope when this module's view-model
 * registration runs, drawing them from the money transfer, mobile recharge, bill payments, NOL and
 * salary advance namespaces alongside the dashboard.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.BillPayments;
using BelteZo.Core.Modules.MobileRecharge;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Core.Modules.NOL;
using BelteZo.Core.Modules.SalaryAdvance;

namespace BelteZo.Core.Modules.MainMenu
{
    public class MainMenuModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<DashboardViewModel>();
            container.RegisterScope<MobileRechargeMainViewModel>();
            container.RegisterScope<MoneyTransferMainViewModel>();
            container.RegisterScope<SalaryAdvanceEligibilityCheckViewModel>();
            container.RegisterScope<BillPaymentsMainViewModel>();
            container.RegisterScope<NolRechargeMainViewModel>();
        }
    }
}
