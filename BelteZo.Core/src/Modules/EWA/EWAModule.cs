/*
 * Registers the nine EWA view models with the container, each through RegisterScope.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;

namespace BelteZo.Core.Modules.EWA
{
    public class EWAModule : ModuleBase
    {
        /// <summary>
        /// The requirement cell view model, whose constructor takes an index and text, is
        /// registered alongside the screen view models.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<EWAEligibilityCheckViewModel>();
            container.RegisterScope<EWAEligibilityCheckResultViewModel>();
            container.RegisterScope<EWAAmountViewModel>();
            container.RegisterScope<EWACongratulationsViewModel>();
            container.RegisterScope<EWASummaryViewModel>();
            container.RegisterScope<EWAVideoViewModel>();
            container.RegisterScope<EWARequirementsViewModel>();
            container.RegisterScope<EWARequirementCellViewModel>();
            container.RegisterScope<EWATermsAndConditionViewModel>();
        }
    }
}
