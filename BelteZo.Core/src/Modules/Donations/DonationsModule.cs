/*
 * Registers the donation campaign list and donation amount view models with the container as
 * scoped registrations.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.Donations
{
    public class DonationsModule : ModuleBase
    {

        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<DonationsViewModel>();
            container.RegisterScope<EnterDonationAmountViewModel>();
        }

    }
}
