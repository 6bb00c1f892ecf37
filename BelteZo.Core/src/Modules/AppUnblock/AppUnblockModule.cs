/*
 * Registers the six view models of the app-unblock wizard steps with the container through
 * RegisterScope.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.AppUnblock
{
    public class AppUnblockModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<PhoneNumberViewModel>();
            container.RegisterScope<OTPCodeViewModel>();
            container.RegisterScope<CardNumberV2ViewModel>();
            container.RegisterScope<CardSecurityCodeViewModel>();
            container.RegisterScope<EnterAtmPinViewModel>();
            container.RegisterScope<AppUnblockMaxAttemptsViewModel>();
        }
    }
}
