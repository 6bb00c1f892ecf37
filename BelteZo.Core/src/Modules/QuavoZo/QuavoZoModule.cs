/*
 * Registers the QuavoZo screen view models with the dependency container, each under scoped
 * lifetime, so they can be resolved from it by type.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.QuavoZo
{
    public class QuavoZoModule : ModuleBase
    {
        /// <summary>
        /// Each view model is registered with scoped lifetime. LuckyDrawWinnerQuavoZoViewModel
        /// appears twice; the container's handling of a repeated registration decides which
        /// applies.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            // A new QuavoZo view model needs its own RegisterScope line here, or it is missing
            // from this module's registrations.
            container.RegisterScope<ValuePropsQuavoZoViewModel>();
            container.RegisterScope<VideoHelperQuavoZoViewModel>();
            container.RegisterScope<LifeInsuranceCardViewModel>();
            container.RegisterScope<OnBoardingQuavoZoViewModel>();
            container.RegisterScope<LuckyDrawCardViewModel>();
            container.RegisterScope<LuckyDrawWinnerQuavoZoViewModel>();           
            container.RegisterScope<LifeInsuranceAddNomineeQuavoZoViewModel>();
            container.RegisterScope<LifeInsuranceRelationshipPickerQuavoZoViewModel>();           
            container.RegisterScope<LifeInsuranceResultStatusQuavoZoViewModel>();
            container.RegisterScope<UnsubscribeVideoHelperQuavoZoViewModel>();           
            container.RegisterScope<UnsubscribeStatusQuavoZoViewModel>();
            container.RegisterScope<LuckyDrawWinnerQuavoZoViewModel>();           
            container.RegisterScope<GenericVideoScreenQuavoZoViewModel>();
            container.RegisterScope<NomineePolicyDetailsQuavoZoViewModel>();
        }
    }
}
