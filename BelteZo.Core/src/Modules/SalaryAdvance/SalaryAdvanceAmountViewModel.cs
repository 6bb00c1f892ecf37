/*
 * Lets the user pick a salary advance amount and shows the fee for it, using the limits and fee
 * bands kept in the navigation parameters. On start the amount is set near the middle of the
 * allowed range and a fee is looked up. Each amount change from the view goes through
 * UpdateLoanAmountAsyncCommand, which stores the amount, rechecks Continue and fetches the fee
 * through the task manager. Continue is enabled only when the amount is inside the limits and no
 * work is running. On Continue the amount and fee are written to the shared SalaryAdvance
 * parameters and the next screen opens.
 */
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.SalaryAdvance;
using BelteZo.Localization;
using BelteZo.Api.Api.SalaryAdvance;
using BelteZo.Core.Helpers;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceAmountViewModel : ViewModelBase
    {
        private readonly ISalaryAdvanceService _salaryAdvanceService;
        /// <summary>
        /// The selected amount in whole units; it is the only input to both the Continue check and
        /// the fee lookup.
        /// </summary>
        private int _loanAmount;

        /// <summary>
        /// Total fee including the 5 percent added in GetFee; it stays at its last value when no
        /// band matches.
        /// </summary>
        public double Fee { get; set; }

        public IAsyncCommand<int> UpdateLoanAmountAsyncCommand { get; private set; }

        public override string NavigationKey => "SalaryAdvanceAmount";

        public SalaryAdvanceAmountViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            ISalaryAdvanceService salaryAdvanceService) : base(taskManagerFactory, navigationService)
        {
            _salaryAdvanceService = salaryAdvanceService;

            UpdateLoanAmountAsyncCommand = Command<int>.Async(
                ExecuteUpdateLoanAmountAsync);
        }
        protected override async Task StartAsync(
            CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
            var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;
            // The start value is the midpoint passed through RoundAmount; for example, limits of
            // 1000 and 5000 give 1000 + (5000 - 1000) / 2 = 3000 before rounding.
            _loanAmount = SalaryAdvanceHelpers.RoundAmount(minLoanAmount + ((maxLoanAmount - minLoanAmount) / 2));
            SetCanContinue();
            await GetFee(cancellationToken);
            EventTracker?.Log("SA_screen_open");
        }

        /// <summary>
        /// Continue is recomputed on every change of the busy counter, so it is off while a fee
        /// lookup runs and comes back when the lookup ends.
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

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("SalaryAdvance_SalaryAdvance");
        }

        protected override async Task ExecuteContinueCommandAsync(
            CancellationToken cancellationToken)
        {
            // This guard stops a second tap, or a tap during a fee lookup, from saving values or
            // navigating.
            if(IsBusy || !CanContinue)
            {
                return;
            }
            var eventProperties = new Dictionary<string, string>
                {
                    { "Amount", _loanAmount.ToString() }
                };

            EventTracker.Log("SA_selectamount", eventProperties);
            NavigationServiceParameters.SalaryAdvance.Amount = _loanAmount;
            // The fee is converted back to decimal for the shared parameters; the amount written
            // is the same one the fee was computed for.
            NavigationServiceParameters.SalaryAdvance.Fee = (decimal) Fee;
            await NavigateToAsync("SalaryAdvanceAECB", NavigationLink.Simple);
        }

        private void SetCanContinue()
        {
            var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
            var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;
            // The zero check also rejects a zero or negative amount when the minimum limit is
            // itself zero or below.
            CanContinue = !IsBusy && _loanAmount > 0 && _loanAmount >= minLoanAmount && _loanAmount <= maxLoanAmount;
        }

        private async Task ExecuteUpdateLoanAmountAsync(int amount)
        {
            _loanAmount = amount;
            SetCanContinue();
            // Running through the task manager drives the busy counter overrides, so Continue is
            // disabled until the fee arrives.
            await TaskManager.ExecuteWithCancellationToken(ct => GetFee(ct));
        }

        private async Task GetFee(CancellationToken cancellationToken)
        {
            try
            {
                var minLoanAmount = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
                var maxLoanAmount = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;
                // An amount outside the limits skips the lookup and leaves Fee at its previous
                // value.
                if (_loanAmount > 0 && _loanAmount >= minLoanAmount && _loanAmount <= maxLoanAmount)
                {
                    // The eligibility response supplies the fee bands; without it no fee is set.
                    var checkResult = NavigationService.GetParameter<SalaryAdvanceEligibilityResponse>("SalaryAdvanceEligibilityCheckResult");
                    if (checkResult == null)
                    {
                        return;
                    }
                    if (EnumerableHelpers.Any(checkResult.FeeMargin))
                    {
                        foreach (var feeMarginDetail in checkResult.FeeMargin)
                        {
                            // Bands are checked in list order and the first one whose inclusive
                            // range holds the amount is used.
                            if (_loanAmount >= feeMarginDetail.RangeFrom && _loanAmount <= feeMarginDetail.RangeTo)
                            {
                                // For example, a band fee of 20 gives 20 × 0.05 = 1 added, so Fee
                                // becomes 21.00.
                                var vatAmount = (decimal)feeMarginDetail.Fee * (decimal)0.05;
                                var totalFee = Math.Round((decimal)feeMarginDetail.Fee + vatAmount, 2);
                                Fee = decimal.ToDouble(totalFee);
                                return;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await EventTracker.ErrorAsync(ex);
            }
            finally
            {
                
                // This runs on every exit, including the early returns and after an error, so the
                // view always refreshes the shown fee.
                RaisePropertyChanged(nameof(Fee));
            }
        }
    }
}
