/*
 * Registers the transaction-area view models as scoped container entries. These are the
 * transactions list, statements, soft-copy and purchase-confirmation screens, plus
 * DashboardViewModel from the main-menu namespace.
 */
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Modules;
using BelteZo.Core.Modules.MainMenu;

namespace BelteZo.Core.Modules.Transactions
{
    public class TransactionsModule : ModuleBase
    {
        public override void RegisterViewModels(IContainer container)
        {
            container.RegisterScope<TransactionsViewModel>();
            container.RegisterScope<StatementsViewModel>();
            container.RegisterScope<SoftCopyViewModel>();
            container.RegisterScope<StatementPurchasedViewModel>();
            container.RegisterScope<DashboardViewModel>();
        }
    }
}
