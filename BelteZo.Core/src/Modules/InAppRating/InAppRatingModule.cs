/*
 * Registers InAppRatingViewModel with the container as a scoped view model when this module's view
 * models are registered.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.InAppRating;

namespace BelteZo.Core.Modules.InAppRating
{
    public class InAppRatingModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<InAppRatingViewModel>();
        }
    }
}
