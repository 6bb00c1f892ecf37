/*
 * Registers the five BNPL view models, from the dashboard card through the order confirmation,
 * with the container through RegisterScope so navigation can resolve them.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.BNPL
{
    public class BNPLModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<BNPLDashboardCardViewModel>();

            container.RegisterScope<BNPLProductListViewModel>();
            container.RegisterScope<BNPLOrderSummaryViewModel>();
            container.RegisterScope<BNPLDeliveryFormViewModel>();
            container.RegisterScope<BNPLOrderSuccessfulViewModel>();
        }
    }
}
