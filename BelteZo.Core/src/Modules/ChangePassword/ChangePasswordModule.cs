/*
 * Registers the phone number, OTP code, new password and congratulations view models with the
 * container through RegisterScope.
 */
using BelteZo.Base.Modules;
using BelteZo.Base.Bootstrap;

namespace BelteZo.Core.Modules.ChangePassword
{
    public class ChangePasswordModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<PhoneNumberViewModel>();
            container.RegisterScope<OTPCodeViewModel>();
            container.RegisterScope<NewPasswordViewModel>();
            container.RegisterScope<CongratulationsViewModel>();
        }
    }
}
