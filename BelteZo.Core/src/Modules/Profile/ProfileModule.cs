/*
 * Registers the profile area view models with the container: email, profile, contact, three
 * beneficiary editing screens, and card block and request screens, with some types taken from the
 * ContactUs, EditBeneficiaries and MainMenu namespaces.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.ContactUs;
using BelteZo.Core.Modules.EditBeneficiaries;
using BelteZo.Core.Modules.MainMenu;

namespace BelteZo.Core.Modules.Profile
{
    public class ProfileModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<EmailViewModel>();
            container.RegisterScope<ProfileViewModel>();
            container.RegisterScope<ContactUsViewModel>();
            container.RegisterScope<EditBeneficiariesViewModel>();
            container.RegisterScope<EditBeneficiariesMoneyTransferViewModel>();
            container.RegisterScope<EditBeneficiariesMobileRechargeViewModel>();
            container.RegisterScope<BlockCardViewModel>();
            container.RegisterScope<RequestCardViewModel>();
        }
    }
}
