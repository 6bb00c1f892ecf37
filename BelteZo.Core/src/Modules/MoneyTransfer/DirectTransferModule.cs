/*
 * Registers the view models used by the direct transfer flow with the container, each with scoped
 * registration. Besides the transfer screens, this includes the OTP, mobile recharge beneficiary
 * details and dashboard card view models.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Core.Modules.MainMenu;
using BelteZo.Core.Modules.MobileRecharge.Beneficiaries;
using BelteZo.Core.Modules.MoneyTransfer.DirectTransfer;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class DirectTransferModule : ModuleBase
    {
        /// <summary>
        /// Called with the app's container. All seven registrations go through RegisterScope.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<DirectTransferMainViewModel>();
            container.RegisterScope<DirectTransferBeneficiariesViewModel>();
            container.RegisterScope<DirectTransferDetailsViewModel>();
            container.RegisterScope<DirectTransferAmountViewModel>();
            container.RegisterScope<OTPCodeViewModel>();
            container.RegisterScope<MobileRechargeBeneficiaryDetailsViewModel>();
            container.RegisterScope<DirectTransferCardViewModel>();
        }
    }
}
