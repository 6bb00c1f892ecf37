/*
 * Registers the biometric login permission and device confirmation view models with the container
 * through RegisterScope.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.BiometricLogin
{
    public class BiometricLoginModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<BiometricLoginPermissionViewModel>();
            container.RegisterScope<BiometricLoginDeviceConfirmationViewModel>();
        }
    }
}
