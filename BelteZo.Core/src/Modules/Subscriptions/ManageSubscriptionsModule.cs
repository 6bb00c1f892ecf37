/*
 * Registers the view models for the subscription screens with the container through RegisterScope,
 * including those for the security SMS subscription, awareness, migration video and migration
 * confirmation steps, whenever this module's view models are set up.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.Subscriptions
{
    public class ManageSubscriptionsModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<SubscriptionsViewModel>();
            container.RegisterScope<SubscriptionDetailsViewModel>();
            container.RegisterScope<SecuritySMSSubscriptionViewModel>();
            container.RegisterScope<SecuritySMSAwarenessViewModel>();
            container.RegisterScope<SecuritySMSMigrationVideoViewModel>();
            container.RegisterScope<SecuritySMSMigrationConfirmationViewModel>();
        }
    }
}
