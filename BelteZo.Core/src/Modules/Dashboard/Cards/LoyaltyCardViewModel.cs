/*
 * Loads the user's money transfer loyalty details from the money transfer service when the view
 * model starts, and again when the try-again command runs. It exposes the result and an error flag
 * for binding. Both paths share one loader, which clears the error flag before each attempt and
 * records a failure instead of rethrowing it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.MoneyTransfer;
using BelteZo.Models;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Core.Modules.Dashboard.Cards
{
    public class LoyaltyCardViewModel : ViewModelBase
    {
        private readonly IMoneyTransferService _moneyTransferService;

        private bool _hasError;
        /// <summary>
        /// True after a failed load until the next attempt starts; LoyaltyDetails is null whenever
        /// it is set.
        /// </summary>
        public bool HasError
        {
            get => _hasError;
            private set => Set(ref _hasError, value);
        }

        private MoneyTransferLoyaltyDetails _loyaltyDetails;
        public MoneyTransferLoyaltyDetails LoyaltyDetails
        {
            get => _loyaltyDetails;
            private set => Set(ref _loyaltyDetails, value);
        }

        public readonly IAsyncCommand TryAgainAsyncCommand;

        public override string NavigationKey => "DashboardCardsLoyaltyProgram";

        public LoyaltyCardViewModel(
            ITaskManagerFactory taskManagerFactory, 
            INavigationService navigationService, 
            IMoneyTransferService moneyTransferService) 
            : base(taskManagerFactory, navigationService)
        {
            _moneyTransferService = moneyTransferService;
            TryAgainAsyncCommand = Command.Async(ExecuteTryAgainCommandAsync, DefaultCanExecuteAsync);
        }

        /// <summary>
        /// Starting the view model runs the same load as the retry command, with the token the base
        /// class passes in.
        /// </summary>
        protected override Task StartAsync(CancellationToken cancellationToken) => GetLoyaltyDetailsAsync(cancellationToken);

        /// <summary>
        /// The task manager supplies the cancellation token that the loader takes.
        /// </summary>
        private Task ExecuteTryAgainCommandAsync() => TaskManager.ExecuteWithCancellationToken(GetLoyaltyDetailsAsync);

        private async Task GetLoyaltyDetailsAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // Cleared before each attempt so a retry hides the previous failure while it runs.
                HasError = false;

                // A null result is not treated as an error; it only skips the profile update
                // below.
                LoyaltyDetails = await _moneyTransferService.GetMoneyTransferLoyaltyDetailsAsync(false, cancellationToken);
                if (LoyaltyDetails != null)
                {
                    // The loyalty count is pushed to the tracked user profile as a string under
                    // the LoyaltyCounter key.
                    await (EventTracker?.UpdateUserProfileAsync("LoyaltyCounter", LoyaltyDetails.LoyaltyCount.ToString()));
                }
            }
            catch (Exception e)
            {
                await (EventTracker?.ErrorAsync(e));
                // Clearing the details keeps stale data from showing alongside the error state.
                LoyaltyDetails = null;
                HasError = true;
            }
            finally
            {
                // Runs on success and failure alike, so each increment above is matched by a
                // decrement.
                DecrementBusyCounter();
            }
        }
    }
}
