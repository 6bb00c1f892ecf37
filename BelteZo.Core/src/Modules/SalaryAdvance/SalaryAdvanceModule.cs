/*
 * Registers the view models of the salary advance flow with the container, covering the dashboard
 * card, the eligibility check and its outcomes, amount, summary, OTP, video, terms and AECB
 * screens.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.Dashboard.Cards;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceModule : ModuleBase
    {
        /// <summary>
        /// All thirteen types are registered the same way, through RegisterScope.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<SalaryAdvanceCardViewModel>();
            container.RegisterScope<SalaryAdvanceEligibilityCheckViewModel>();
            container.RegisterScope<SalaryAdvanceEligibilityCheckResultViewModel>();
            container.RegisterScope<SalaryAdvanceAmountViewModel>();
            container.RegisterScope<SalaryAdvanceRequirementsViewModel>();
            container.RegisterScope<SalaryAdvanceSummaryViewModel>();
            container.RegisterScope<SalaryAdvanceCongratulationsViewModel>();
            container.RegisterScope<OTPCodeViewModel>();
            container.RegisterScope<SalaryAdvanceUnavailableViewModel>();
            container.RegisterScope<SalaryAdvanceVideoViewModel>();
            container.RegisterScope<SalaryAdvanceTermsAndConditionViewModel>();
            container.RegisterScope<SalaryAdvanceAECBViewModel>();
            container.RegisterScope<SalaryAdvanceVideoConfirmationViewModel>();
        }
    }
}
