/*
 * Drives the screen shown after a finished transfer, which presents the user's loyalty status. On
 * start it logs a screen-load event with the navigation key and title. It then loads the loyalty
 * details from the money transfer service into LoyaltyDetails, holding the busy counter up while
 * the call runs. Continue is enabled from construction. The continue command logs an event, moves
 * to the referral program screen and logs again once that navigation completes, while the go-back
 * command does nothing.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Core.Services.Users;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Modules.MoneyTransfer
{

    public class MoneyTransferLoyaltyStatusViewModel : ViewModelBase
    {
        #region Members
        /// <summary>
        /// Source of the loyalty details fetched in GetLoyaltyDetailsAsync.
        /// </summary>
        private readonly IMoneyTransferService _moneyTransferService;

        private MoneyTransferLoyaltyDetails _loyaltyDetails;

        /// <summary>
        /// Holds the result of the last load: it stays null until a load succeeds and is reset to
        /// null when a load fails. The setter goes through the base Set helper.
        /// </summary>
        public MoneyTransferLoyaltyDetails LoyaltyDetails { get { return _loyaltyDetails; } private set { Set(ref _loyaltyDetails, value); } }

        public override string NavigationKey { get { return "MoneyTransferLoyaltyStatus"; } }

        #endregion

        #region Constructor

        public MoneyTransferLoyaltyStatusViewModel(ITaskManagerFactory taskManagerFactory, IUsersService usersService, INavigationService navigationService, IMoneyTransferService moneyTransferService) : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            // Continue is allowed from the start, not only after the details arrive, so the user
            // can move on even when loading fails.
            CanContinue = true;
        }
        #endregion

        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            var analyticsParameter = new Dictionary<string, string>
            {
                ["ScreenName"] = NavigationKey,
                ["Screen Title"] = Title
            };
            EventTracker?.Log("v3_mt_screen_load", analyticsParameter);
            // The returned task is the load itself, so start completes only once the details have
            // arrived or the failure has been handled.
            return GetLoyaltyDetailsAsync(cancellationToken);
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Returns a finished task without navigating, so the back command leaves the user on
            // this screen.
            return Task.CompletedTask;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("transfer_success_loyalty_next");

            // The finished transfer flow was already left as a new root, so back from the referral
            // screen comes back here at most.
            await NavigateToAsync("MoneyTransferReferralProgram", NavigationLink.Simple);
            var analyticsParameter = new Dictionary<string, string>
            {
                ["ScreenName"] = NavigationKey,
                ["Screen Title"] = Title
            };
            // Logged only after the navigation await returns, so this event follows the move to
            // the referral screen.
            EventTracker?.Log("v3_mt_continue_button_submit", analyticsParameter);
        }

        #region Private Methods
        private async Task GetLoyaltyDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                // Incremented inside the try so the finally block always balances it, whether the
                // service call succeeds, throws or is cancelled.
                IncrementBusyCounter();
                LoyaltyDetails = await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(false, cancellationToken);
            }
            catch (Exception ex)
            {
                await EventTracker?.ErrorAsync(ex);
                // A failed or cancelled load clears the details rather than keeping an older
                // value. The exception is not rethrown, so StartAsync completes normally.
                LoyaltyDetails = null;
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
        #endregion


    }
}
