/*
 * Registers the eleven bill payment view models with the dependency container, each through
 * RegisterScope, so the framework can resolve them when their pages are opened. The module adds no
 * other services or behaviour of its own.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.BillPayments
{
    public class BillPaymentsModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<BillPaymentsMainViewModel>();
            container.RegisterScope<BillPaymentsAllBillsViewModel>();
            container.RegisterScope<BillPaymentsHistoryViewModel>();
            container.RegisterScope<PaymentDetailViewModel>();
            container.RegisterScope<SelectCategoryViewModel>();
            container.RegisterScope<SelectProviderViewModel>();
            container.RegisterScope<BillerDetailViewModel>();
            container.RegisterScope<BillerReviewViewModel>();
            container.RegisterScope<BillPaymentsSummaryViewModel>();
            container.RegisterScope<BillPaymentsInputAmountViewModel>();
            container.RegisterScope<BillPaymentsPackagesViewModel>();
        }
    }
}
