/*
 * Registers the new-password screen and its help-video screen as scoped view models for the
 * password-reset flow.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.Base.Validators;
using BelteZo.Core.Modules.MainMenu;

namespace BelteZo.Core.Modules
{
    public class ResetPasswordModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<NewPasswordViewModel>();
            container.RegisterScope<NewPasswordHelpVideoViewModel>();
        }
    }
}
