/*
 * Registers the dashboard screen's view model with the dependency container, along with the view
 * models of the cards, carousel, country selection, contact-us and transaction screens it is built
 * from, each through a call to RegisterScope. The module holds no state, and its only override,
 * RegisterViewModels, does nothing but these registrations.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.Dashboard.Cards;
using BelteZo.Core.Modules.Dashboard.Cards.Carousel;
using BelteZo.Core.Modules.MainMenu;
using BelteZo.Core.Modules.Transactions;

namespace BelteZo.Core.Modules.Dashboard
{
    public class DashboardModule : ModuleBase
    {
        /// <summary>
        /// Every type goes through the same argument-less RegisterScope call, so adding a card view
        /// model takes one more line of the same form, and a type left out is not registered by
        /// this module.
        /// </summary>
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<DashboardViewModel>();

            // Cards
            container.RegisterScope<CardBalanceCardViewModel>();
            container.RegisterScope<RechargeCardViewModel>();
            container.RegisterScope<MoneyTransferCardViewModel>();
            container.RegisterScope<RecentTransfersCardViewModel>();
            container.RegisterScope<SmsServicesCardViewModel>();
            container.RegisterScope<TipsCardViewModel>();

            // Carousel
            container.RegisterScope<CarouselViewModel>();

            // Country Selection
            container.RegisterScope<CountrySelectionViewModel>();

            // Contact us
            container.RegisterScope<ContactUsCardViewModel>();
            // The transaction and later card view models sit under the contact-us heading but are
            // registered in exactly the same way; the headings only group lines.
            container.RegisterScope<TransactionsViewModel>();
            container.RegisterScope<LoyaltyCardViewModel>();
            container.RegisterScope<DirectTransferCardViewModel>();
            container.RegisterScope<BillPaymentsCardViewModel>();

            container.RegisterScope<ILOECardViewModel>();
            container.RegisterScope<MoneyTransferChargeViewModel>();
            container.RegisterScope<QuickActionsCardViewModel>();
            container.RegisterScope<MoneyTransferChargePhillipinesViewModel>();
            container.RegisterScope<MoneyTransferProgressBarBannerViewModel>();
            container.RegisterScope<RepeatTransfersViewModel>();
            container.RegisterScope<ExpiringCardRenewalViewModel>();
            container.RegisterScope<CardRenewalFAQViewModel>();
            container.RegisterScope<FreeTransferExpiryCardViewModel>();
            container.RegisterScope<GoldIncentiveCardViewModel>();
            container.RegisterScope<SocialProofingCardViewModel>();
        }
    }
}
