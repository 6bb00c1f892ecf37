/*
 * Registers the referral program card and invite view models with the container through scoped
 * registration.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.Dashboard.Cards;

namespace BelteZo.Core.Modules.ReferralProgram
{
    public class ReferralProgramModule : ModuleBase
	{
		public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<ReferralProgramCardViewModel>();
            container.RegisterScope<ReferralProgramInviteViewModel>();
        }
    }
}
