/*
 * Lets the user choose an EWA amount between the minimum and maximum held in the shared
 * NavigationServiceParameters.EWA, starting at the rounded midpoint. Each amount change and each
 * busy-counter change re-runs SetCanContinue. Continuing logs the amount and stores it in the
 * shared parameters. It then fetches the fee using the cached user's corporate id, stores the fee
 * and navigates to "EWASummary".
 */
using BelteZo.Api.Api.EWA;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Users;
using BelteZo.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.EWA
{
    public class EWAAmountViewModel : ViewModelBase
    {
        private readonly IEWAService _EWAService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// Set from the midpoint at start and then by UpdateLoanAmountAsyncCommand; it reaches the
        /// shared parameters only on Continue.
        /// </summary>
        private int _loanAmount;

        /// <summary>
        /// Both busy-counter overrides recompute CanContinue, so Continue turns off while the fee
        /// request runs and comes back when it ends.
        /// </summary>
        protected override void IncrementBusyCounter()
        {
            base.IncrementBusyCounter();
            SetCanContinue();
        }

        protected override void DecrementBusyCounter()
        {
            base.DecrementBusyCounter();
            SetCanContinue();
        }

        public IAsyncCommand<int> UpdateLoanAmountAsyncCommand { get; private set; }

        public override string NavigationKey => "EWAAmount";

        public EWAAmountViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IEWAService EWAService,
            IUsersService usersService)
            : base(taskManagerFactory, navigationService)
        {
            _EWAService = EWAService;
            _usersService = usersService;
            UpdateLoanAmountAsyncCommand = Command<int>.Async(ExecuteUpdateLoanAmountAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            var minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
            var maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;

            // For example, min 100 and max 500 give 100 + 400 / 2 = 300 before rounding.
            var initialAmount = minAmount + (maxAmount - minAmount) / 2;

            _loanAmount = EWAHelpers.RoundAmount(initialAmount);

            SetCanContinue();
        }

        protected override string GetTitle()
        {
            return Localization.LocalizationHelpers.GetString("EWA");
        }

        private Task ExecuteUpdateLoanAmountAsync(int amount)
        {
            _loanAmount = amount;
            SetCanContinue();
            return Task.CompletedTask;
        }

        private void SetCanContinue()
        {
            var minAmount = NavigationServiceParameters.EWA.MinLoanAmount;
            var maxAmount = NavigationServiceParameters.EWA.MaxLoanAmount;
            // The > 0 test rejects zero even when the minimum allows it: with min 0 and max 500,
            // an amount of 0 leaves Continue off.
            CanContinue = !IsBusy && _loanAmount > 0 && _loanAmount >= minAmount && _loanAmount <= maxAmount;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Ignores a second tap while the fee request is running, or when the amount is out of
            // range.
            if (IsBusy || !CanContinue)
            {
                return;
            }
            var eventArgs = new Dictionary<string, string>
                {
                    {"Amount",_loanAmount.ToString()}
                };
            EventTracker.Log("EWA_selectamount", eventArgs);

            // Written before the fee request, so it stays stored even if that request fails.
            NavigationServiceParameters.EWA.Amount = _loanAmount;
            await GetFeeAndContinueAsync(cancellationToken);
        }

        private async Task GetFeeAndContinueAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();
                var user = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                // With no cached profile or no corporate id, the fee is requested with an empty
                // id.
                string uniqueId = user?.CorporateId ?? string.Empty;
                var fee = await _EWAService.GetEWAFeeAsync(_loanAmount, uniqueId, cancellationToken);
                NavigationServiceParameters.EWA.Fee = fee.Fee;
                await NavigateToAsync("EWASummary", NavigationLink.Simple);
            }
            catch (Exception e)
            {
                // Failures from the profile, fee or navigation go to the error handler and the
                // screen stays open; finally releases the busy counter so Continue can come back.
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
    }
}
