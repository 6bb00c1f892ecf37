/*
 * Registers the mobile recharge view models with the app's dependency container, so each screen of
 * the recharge feature can be built from it when navigated to. The module hooks into the base
 * module system by overriding one registration method, and each view model type is registered once
 * through the container's scoped registration.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.MobileRecharge.AutomaticRechargeDeactivation;
using BelteZo.Core.Modules.MobileRecharge.AutomaticRechargesDeactivation;
using BelteZo.Core.Modules.MobileRecharge.Beneficiaries;
using BelteZo.Core.Modules.MobileRecharge.InternationalCallingCards;
using BelteZo.Core.Modules.MobileRecharge.InternationalRecharge;
using BelteZo.Core.Modules.MobileRecharge.LocalRecharge;

namespace BelteZo.Core.Modules.MobileRecharge
{
    public class MobileRechargeModule : ModuleBase
    {
        /// <summary>
        /// Every type passes through RegisterScope with no arguments, so constructor dependencies
        /// such as services and navigation must be resolvable from the same container.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            //Recharge Dashboard
            container.RegisterScope<MobileRechargeMainViewModel>();
            container.RegisterScope<MobileRechargeBeneficiariesViewModel>();
            container.RegisterScope<MobileRechargeHistoryViewModel>();
            container.RegisterScope<MobileRechargeStatusViewModel>();

            //Recharge Beneficiaries
            container.RegisterScope<MobileRechargeBeneficiaryDetailsViewModel>();

            //Local Recharge
            container.RegisterScope<OTPCodeViewModel>();
            // The local recharge flow is split across a main screen and separate bundle and credit
            // selection screens, each registered on its own.
            container.RegisterScope<LocalRechargeMainViewModel>();
            container.RegisterScope<LocalRechargeSelectBundleViewModel>();
            container.RegisterScope<LocalRechargeSelectCreditViewModel>();

            //International Recharge
            container.RegisterScope<InternationalRechargeSelectProductViewModel>();
            // The registrations from here to the end also cover calling cards, summaries,
            // beneficiaries, auto renewal and videos, not only international recharge.
            container.RegisterScope<MobileRechargeSummaryViewModel>();
            container.RegisterScope<InternationalCallingCardSelectOperatorViewModel>();
            container.RegisterScope<InternationalCallingCardSelectAmountViewModel>();
            container.RegisterScope<InternationalCallingCardActivationInfoViewModel>();
            container.RegisterScope<MobileRechargeCongratulationsViewModel>();
            container.RegisterScope<MobileRechargeOperatorSelectionViewModel>();
            container.RegisterScope<MobileRechargeBeneficiariesV2ViewModel>();
            container.RegisterScope<MobileRechargeAutoRenewalVideoViewModel>();
            container.RegisterScope<RatesExperimentLoginVideoViewModel>();
            container.RegisterScope<MobileRechargeAutoRenewalBundlesViewModel>();
            container.RegisterScope<MobileRechargeDeactivateBundleVideoViewModel>();
        }
    }
}
