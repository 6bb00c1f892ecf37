/*
 * Registers the view models of the ILOE screens with the container through RegisterScope, so that
 * navigation and injection can resolve them. The screens cover premium choice, video, terms,
 * summary, policy status and details, payment processing and status, and the older-policy details
 * screen.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.ILOE
{
    public class ILOEModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<ILOESelectPremiumViewModel>();
            container.RegisterScope<ILOEVideoViewModel>();
            container.RegisterScope<ILOETermsAndConditionsViewModel>();
            container.RegisterScope<ILOESummaryViewModel>();
            container.RegisterScope<ILOEPolicyStatusViewModel>();
            container.RegisterScope<ILOEPolicyDetailsViewModel>();
            container.RegisterScope<ILOEProcessingPaymentViewModel>();
            container.RegisterScope<ILOEPaymentStatusViewModel>();
            // The older-policy screen is registered alongside the current flow's screens, so it
            // resolves through the same container.
            container.RegisterScope<ILOEOldPolicyDetailsViewModel>();
        }
    }
}
