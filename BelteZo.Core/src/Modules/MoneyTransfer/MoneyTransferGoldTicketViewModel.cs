/*
 * Shows the gold coin ticket reward screen. On start it logs a screen-load event, fetches
 * WinGoldFakeDoor data from the money transfer service and publishes it to the view. Back does
 * nothing, so continue is the way off this screen: it returns to the money transfer main screen as
 * the new root, with the History tab selected.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.ViewModels;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferGoldTicketViewModel : ViewModelBase
    {
        private IMoneyTransferService _moneyTransferService;

        /// <summary>
        /// Null until the service call in StartAsync finishes, and still null if that call throws.
        /// </summary>
        public WinGoldFakeDoor WinGoldFakeDoor { get; set; }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("GoldCoinTicket");
        }

        public override string NavigationKey => "MoneyTransferGoldTicket";

        public MoneyTransferGoldTicketViewModel(ITaskManagerFactory taskManagerFactory,
                                                INavigationService navigationService,
                                                IMoneyTransferService moneyTransferService) : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                var dict = new Dictionary<string, string>
                {
                    { "ScreenName", NavigationKey },
                    { "Screen Title", Title }
                };
                // The load event is logged before base.StartAsync runs, so Title is read in
                // whatever state it has at that point.
                EventTracker?.Log("v3_mt_screen_load", dict);

                await base.StartAsync(cancellationToken);

                this.WinGoldFakeDoor = await _moneyTransferService.GetWinGoldFakeDoorDataAsync(cancellationToken);
                RaisePropertyChanged(nameof(WinGoldFakeDoor));
            }
            catch (System.Exception ex)
            {
                // A failed fetch is only reported to the tracker. The screen stays open without
                // data.
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // Set in finally so continue is enabled whether the fetch succeeded or failed.
                CanContinue = true;
            }
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Overridden to do nothing, so the back command leaves the user on this screen.
            return Task.CompletedTask;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // The tab must be chosen before navigating so the main screen opens on the history
            // list. The continue event is logged only after navigation completes.
            NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
            await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);

            var dict = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title },
                { "RewardType", Strings.GoldCoinTicket }
            };
            EventTracker?.Log("v3_mt_continue_button_submit", dict);
        }
    }
}
