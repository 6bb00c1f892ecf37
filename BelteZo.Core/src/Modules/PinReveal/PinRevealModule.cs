/*
 * Registers the view models of the PIN reveal flow with the container, including view model types
 * brought in from the Dashboard, Dashboard.Cards and Profile namespaces imported above.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Core.Modules.Dashboard;
using BelteZo.Core.Modules.Profile;

namespace BelteZo.Core.Modules.PinReveal
{
    public class PinRevealModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<PinRevealRequirementsViewModel>();
            container.RegisterScope<AtmPinCardViewModel>();
            container.RegisterScope<SeeAtmPinNowViewModel>();
            container.RegisterScope<PinNumberViewModel>();
            // ChangeMobileNumberModule also registers this type, because each module registers
            // every screen its own flow needs.
            container.RegisterScope<CardNumberV2ViewModel>();
            container.RegisterScope<CardSecurityCodeViewModel>();
            container.RegisterScope<PinRevealCongratulationsViewModel>();
            container.RegisterScope<PinRevealTryAgainViewModel>();
        }
    }
}
