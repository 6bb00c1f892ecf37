/*
 * Registers the view models of the payslip list, document preview and not-subscribed screens with
 * the container through RegisterScope.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.HR.Payslips
{
    public class PayslipsModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<AllPayslipsViewModel>();
            container.RegisterScope<DocumentPreviewViewModel>();
            container.RegisterScope<PayslipsNotSubscribedViewModel>();
        }
    }
}
