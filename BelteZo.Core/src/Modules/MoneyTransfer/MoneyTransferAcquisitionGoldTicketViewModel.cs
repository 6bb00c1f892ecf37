/*
 * Shows a gold incentive ticket in the money transfer flow. On start it logs a screen-load event,
 * fetches the incentive details from the money transfer service and publishes them through a
 * property change. Load failures are reported to the event tracker rather than thrown, and the
 * busy counter is released in every case. Continuing selects the beneficiaries tab, navigates to
 * the money transfer main screen and logs a continue event tagged with the gold coin ticket reward
 * type.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.Consts;
using static BelteZo.Models.NavigationServiceParameters.MoneyTransfer;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Localization;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferAcquisitionGoldTicketViewModel : ViewModelBase
    {
        /// <summary>
        /// Stays null until loading succeeds. The auto-property raises no change notification
        /// itself, so StartAsync raises one after assigning it.
        /// </summary>
        public GoldIncentiveDetails GoldIncentiveDetails { get; set; }
        private IMoneyTransferService _moneyTransferService;

        protected override string GetTitle() => LocalizationHelpers.GetString("Your_Ticket");
        public override string NavigationKey => "MoneyTransferAcquisitionGoldTicket";

        public MoneyTransferAcquisitionGoldTicketViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IMoneyTransferService moneyTransferService) : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Incremented before the first await so the screen counts as busy for the whole
                // load. It is matched by the decrement in finally.
                IncrementBusyCounter();
                await base.StartAsync(cancellationToken);

                Dictionary<string, string> properties = new() {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title }
            };
                EventTracker?.Log("v3_mt_screen_load", properties);

                GoldIncentiveDetails = await _moneyTransferService.GetGoldIncentiveDetailsAsync(cancellationToken);
                RaisePropertyChanged(nameof(GoldIncentiveDetails));
            }
            catch (Exception ex)
            {
                await (EventTracker?.ErrorAsync(ex));
            }
            finally
            {
                DecrementBusyCounter();
                // Set in finally, so continuing is enabled even when loading the details failed.
                CanContinue = true;
            }
        }

        /// <summary>
        /// The back command does nothing on this screen.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync() => Task.CompletedTask;

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Written through the statically imported navigation parameters before navigating.
            International_SelectedTopTab = MoneyTransferMainTabs.Beneficiaries;
            await NavigateToAsync("MoneyTransferMain", NavigationLink.Root);

            Dictionary<string, string> properties = new() {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title },
                { "RewardType", Strings.GoldCoinTicket }
            };
            EventTracker?.Log("v3_mt_continue_button_submit", properties);
        }
    }
}
