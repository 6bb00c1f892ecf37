/*
 * Registers with the container the view models that the mobile number change flow uses, grouped by
 * the comments below into card, old password, phone number, one-time code and congratulations
 * screens, with types taken from the ChangePassword and SignUp namespaces.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.ChangePassword;
using BelteZo.Core.Modules.SignUp;

namespace BelteZo.Core.Modules.Profile
{
    public class ChangeMobileNumberModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            //Cards Screen
            container.RegisterScope<SelectCardTypeViewModel>();
            container.RegisterScope<CardNumberV2ViewModel>();

            //Old Password Screen
            container.RegisterScope<OldPasswordViewModel>();

            //PhoneNumber Screen
            container.RegisterScope<PhoneNumberViewModel>();

            //OTPCode Screen
            container.RegisterScope<OTPCodeViewModel>();

            //Congratulations Screen
            container.RegisterScope<CongratulationsViewModel>();
        }
    }
}
