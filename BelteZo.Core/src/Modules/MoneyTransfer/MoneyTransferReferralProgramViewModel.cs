/*
 * Screen shown after a transfer that offers the referral program or a return to the transfer
 * status. Continue opens the referral invite page. Both the check-status command and the back
 * action clear the money-transfer navigation parameters, then open the main screen that matches
 * the shared Destination with its top tab preset.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Core.Helpers;
using BelteZo.Base.Services.Essentials;
using System;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.MoneyTransfer
{
    public class MoneyTransferReferralProgramViewModel : ViewModelBase
    {
        public override string NavigationKey => "MoneyTransferReferralProgram";

        public IAsyncCommand CheckTransferStatusCommand;

        public MoneyTransferReferralProgramViewModel(
            ITaskManagerFactory taskManagerFactory,
            IUsersService usersService,
            INavigationService navigationService,
            IMoneyTransferService moneyTransferService) : base(taskManagerFactory, navigationService)
        {
            CheckTransferStatusCommand = Command.Async(ExecuteCheckTransferStatusCommandAsync);
            // Nothing on this screen gates Continue, so it is enabled from construction onward.
            CanContinue = true;
        }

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

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // This first event is logged before navigating; the screen-name pair below is logged
            // only after NavigateToAsync completes.
            EventTracker?.Log("transfer_success_getAED100");

            await NavigateToAsync("ReferralProgramInvite", NavigationLink.Simple);

            var trackAnalytics = new Dictionary<string, string>
            {
                { "ScreenName", NavigationKey },
                { "Screen Title", Title }
            };

            EventTracker?.Log("v3_mt_continue_button_submit", trackAnalytics);
        }

        /// <summary>
        /// Back takes the same path as the check-status command, so leaving the screen either way
        /// lands on a main transfer screen and not on the previous page.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return ExecuteCheckTransferStatusCommandAsync();
        }

        private async Task ExecuteCheckTransferStatusCommandAsync()
        {
            EventTracker?.Log("transfer_success_checkstatus");

            NavigationHelpersCore.ClearMoneyTransferNavigationParameters(NavigationService);

            // C3ToC3 transfers go to DirectTransferMain with its top tab index set to 1; every
            // other destination goes to MoneyTransferMain on the History tab. The tab values are
            // set before navigating so they are already in place when the target screen opens.
            if (Models.NavigationServiceParameters.MoneyTransfer.Destination == Models.Consts.MoneyTransferDestination.C3ToC3)
            {
                Models.NavigationServiceParameters.MoneyTransfer.C3ToC3_SelectedTopTab = 1;
                await NavigateToAsync("DirectTransferMain", NavigationLink.Simple);
            }
            else
            {
                Models.NavigationServiceParameters.MoneyTransfer.International_SelectedTopTab = MoneyTransferMainTabs.History;
                await NavigateToAsync("MoneyTransferMain", NavigationLink.Simple);
            }
        }
    }
}
