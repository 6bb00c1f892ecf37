/*
 * Registers OnlinePurchaseLimitsViewModel, the spend-policies view model, with the container using
 * RegisterScope.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.SpendPolicies
{
    public class SpendPoliciesModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<OnlinePurchaseLimitsViewModel>();
        }
    }
}
