/*
 * Loads the user's card balance when the local recharge page starts and exposes it through
 * CurrentBalance. StartAsync finishes the base startup before it requests the balance from the
 * users service. If the request fails, the balance is set to null and the exception goes to the
 * event tracker. Cleanup clears the balance, and Back goes to the mobile recharge main page.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models.Api;

namespace BelteZo.Core.Modules.MobileRecharge.LocalRecharge
{
    public class LocalRechargeMainViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private CardBalanceDetails _currentBalance;
        public override string NavigationKey => "LocalRechargeMain";

        /// <summary>
        /// Gets the card Balance
        /// </summary>
        public CardBalanceDetails CurrentBalance
        {
            get => _currentBalance;
            private set => Set(ref _currentBalance, value);
        }


        public LocalRechargeMainViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
        }

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("Local_Recharge");
        }

        /// <summary>
        ///  Handles clicks from the GoBack button
        /// </summary>
        /// <returns>An awaitable task</returns>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return NavigateToAsync("MobileRechargeMain", NavigationLink.Root);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // The balance request starts only after the base startup has finished.
            await GetCardBalanceAsync(cancellationToken);
        }

        public override void Cleanup()
        {
            // Clearing the balance here means a later visit shows no old figure until StartAsync
            // loads it again.
            CurrentBalance = null;
        }

        private async Task GetCardBalanceAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                // A cached balance is used when one is held; the busy counter around this call
                // marks the page as busy.
                CurrentBalance = await _usersService.GetCardBalanceDetailsAsync(forceRefresh: false, cancellationToken);
            }
            catch (Exception ex)
            {
                // A failed load also wipes any balance shown earlier, so the page shows no balance
                // rather than an outdated one.
                CurrentBalance = null;
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                // This runs after success, failure or cancellation, so every increment above is
                // matched by one decrement.
                DecrementBusyCounter();
            }
        }
    }
}
