/*
 * Adapts the shared money transfer rates screen for the main menu. The constructor passes all five
 * services straight to the base class, and this subclass adds only a navigation key, a localized
 * title and a back action that returns to the dashboard.
 */
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;

namespace BelteZo.Core.Modules.MainMenu
{
    public class MoneyTransferRatesViewModel : MoneyTransferRatesViewModelBase
    {
        public override string NavigationKey => "MoneyTransferRates";

        public MoneyTransferRatesViewModel(
            ITaskManagerFactory taskManagerFactory,
            IMoneyTransferService moneyTransferService,
            IUsersService usersService,
            INavigationService navigationService,
            IDialogService dialogService) : base(taskManagerFactory, moneyTransferService, usersService, navigationService, dialogService)
        {        
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("MainMenu_Rates");
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Back always goes to the fixed "Dashboard" key with the Root link, not to whichever
            // screen opened these rates.
            return NavigateToAsync("Dashboard", NavigationLink.Root);
        }
    }
}
