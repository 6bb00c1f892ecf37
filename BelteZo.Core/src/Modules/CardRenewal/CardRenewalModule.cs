/*
 * Registers the card-renewal waiting screen's view model with the container as a scoped
 * registration, so this module can resolve it.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.CardRenewal
{
    #region Modules
    public class CardRenewalModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<ProcessingNewCardActivationViewModel>();
        }
    }
    #endregion
}
