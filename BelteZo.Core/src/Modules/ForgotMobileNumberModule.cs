/*
 * Registers six view models with the container through RegisterScope, so they can be resolved when
 * this module is loaded.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.ChangePassword;
using BelteZo.Core.Modules.SignUp;

namespace BelteZo.Core.Modules
{
    public class ForgotMobileNumberModule : ModuleBase
    {
        /// <summary>
        /// Includes card, old password, phone number, OTP and congratulations screens.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<SelectCardTypeViewModel>();
            container.RegisterScope<CardNumberV2ViewModel>();
            container.RegisterScope<OldPasswordViewModel>();
            container.RegisterScope<PhoneNumberViewModel>();
            container.RegisterScope<OTPCodeViewModel>();
            container.RegisterScope<CongratulationsViewModel>();
        }
    }
}
