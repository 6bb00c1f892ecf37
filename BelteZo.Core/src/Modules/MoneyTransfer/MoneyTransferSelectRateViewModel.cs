/*
 * Rate-selection screen of the money-transfer flow. Its shared behaviour comes from
 * MoneyTransferRatesViewModelBase; this class adds only its navigation key, its localized title
 * and a screen-load analytics event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferSelectRateViewModel : MoneyTransferRatesViewModelBase
    {
        public override string NavigationKey => "MoneyTransferSelectRate";

        public MoneyTransferSelectRateViewModel(
            ITaskManagerFactory taskManagerFactory,
            IMoneyTransferService moneyTransferService,
            IUsersService usersService,
            INavigationService navigationService,
            IDialogService dialogService) : base(taskManagerFactory, moneyTransferService, usersService, navigationService, dialogService)
        {
        }

        protected override string GetTitle() => LocalizationHelpers.GetString("MoneyTransfer");

        /// <summary>
        /// The load event, tagged with this screen's key and title, is logged before the base start
        /// runs, so it is sent even if the base start later fails.
        /// </summary>
        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            var trackAnalytics = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title }
            };

            EventTracker?.Log("v3_mt_screen_load", trackAnalytics);

            return base.StartAsync(cancellationToken);
        }
    }
}
