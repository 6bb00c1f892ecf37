/*
 * Registers the view models of the money transfer screens with the dependency container. Every
 * registration goes through RegisterScope, with one call per view model type. The calls cover the
 * main, beneficiary, rate, bank search, loyalty status, referral and video screens. Nothing else
 * is configured here, so a new screen in this flow needs its own RegisterScope call in this
 * method.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.MainMenu;
using BelteZo.Core.Modules.MoneyTransfer.BankSearch;


namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferModule : ModuleBase
    {
        /// <summary>
        /// The override only adds registrations and reads nothing back from the container.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<MoneyTransferMainViewModel>();
            container.RegisterScope<MoneyTransferMainViewModel>();
            container.RegisterScope<MoneyTransferBeneficiariesViewModel>();
            container.RegisterScope<MoneyTransferHistoryViewModel>();
            container.RegisterScope<MoneyTransferRatesViewModel>();
            container.RegisterScope<MoneyTransferDetailsViewModel>();
            container.RegisterScope<MoneyTransferSummaryViewModel>();
            container.RegisterScope<MoneyTransferInfoViewModel>();

            container.RegisterScope<MoneyTransferBeneficiaryPersonalDetailsViewModel>();
            container.RegisterScope<MoneyTransferBeneficiaryBankDetailsViewModel>();
            container.RegisterScope<MoneyTransferBeneficiaryBankAccountViewModel>();

            // OTPCodeViewModel has no MoneyTransfer prefix but is registered together with this
            // module's screens.
            container.RegisterScope<OTPCodeViewModel>();
            container.RegisterScope<MoneyTransferReasonsViewModel>();

            container.RegisterScope<MoneyTransferBeneficiaryReviewViewModel>();
            container.RegisterScope<MoneyTransferSelectRateViewModel>();
            container.RegisterScope<MoneyTransferSelectMethodViewModel>();
            container.RegisterScope<MoneyTransferRateSendMoneyViewModel>();

            // These two bank search view models come from the BankSearch namespace imported above.
            container.RegisterScope<MoneyTransferSearchBankViewModel>();
            container.RegisterScope<MoneyTransferSearchBankBranchViewModel>();
            // The loyalty status screen navigates forward with the key
            // MoneyTransferReferralProgram. The referral program view model is registered on the
            // next line.
            container.RegisterScope<MoneyTransferLoyaltyStatusViewModel>();
            container.RegisterScope<MoneyTransferReferralProgramViewModel>();

            container.RegisterScope<MoneyTransferBeneficiarySelectOptionViewModel>();
            container.RegisterScope<MoneyTransferCorridorSelectionViewModel>();
            container.RegisterScope<MoneyTransferBeneficiaryDetailsViewModel>();

            container.RegisterScope<MoneyTransferFraudWarningViewModel>();
            container.RegisterScope<MoneyTransferCashPickupInfoViewModel>();
            container.RegisterScope<MoneyTransferStoriesVideoViewModel>();
            container.RegisterScope<MoneyTransferFreeTransferVideoViewModel>();
            container.RegisterScope<MoneyTransferSpinWheelViewModel>();
            container.RegisterScope<MoneyTransferGoldTicketViewModel>();
            container.RegisterScope<MoneyTransferGoldIncentiveVideoViewModel>();
            container.RegisterScope<MoneyTransferAcquisitionGoldTicketViewModel>();
            container.RegisterScope<MoneyTransferSelectOptionViewModel>();
            container.RegisterScope<MoneyTransferRateComparisonViewModel>();
            container.RegisterScope<MoneyTransferRateComparisonVideoViewModel>();
        }
    }
}
