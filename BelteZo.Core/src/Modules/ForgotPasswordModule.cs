/*
 * Registers four view models with the container through RegisterScope: phone number, OTP code, new
 * password and congratulations.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules
{
    public class ForgotPasswordModule : ModuleBase
    {
        /// <summary>
        /// Needs no card or old password screens.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<PhoneNumberViewModel>();
            container.RegisterScope<OTPCodeViewModel>();
            container.RegisterScope<NewPasswordViewModel>();
            container.RegisterScope<CongratulationsViewModel>();
        }
    }
}
