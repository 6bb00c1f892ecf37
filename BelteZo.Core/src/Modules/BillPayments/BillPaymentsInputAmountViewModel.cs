/*
 * Collects the amount to pay a biller and enables Continue only when that amount lies within the
 * biller's limits. StartAsync reads the selected biller from the navigation parameters and resets
 * the amount. Each amount update, through the command or through OnValueChanged, re-runs
 * validation. Continue logs an analytics event and passes the amount on to the bill summary page.
 */
using System;
using System.Collections.Generic;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.BillPayments;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using static BelteZo.Localization.LocalizationHelpers;
using NavigationServiceParameters = BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Core.Modules.BillPayments
{
    public class BillPaymentsInputAmountViewModel : ViewModelBase
    {
        private Biller _billerDetails;
        private decimal _amount;
        private bool _isValid;

        public Biller Biller
        {
            get { return _billerDetails; }
            set { Set(ref _billerDetails, value); }
        }

        public bool IsValid
        {
            get { return _isValid; }
            set { Set(ref _isValid, value); }
        }

        public override string NavigationKey { get; } = "BillPaymentsInputAmount";

        public IAsyncCommand<decimal> UpdateAmountAsyncCommand { get; }

        public BillPaymentsInputAmountViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            UpdateAmountAsyncCommand = Command<decimal>.Async(ExecuteUpdateAmountCommandAsync);
        }
        
        /// <summary>
        /// The input detail is ignored; any value change simply re-runs validation against the
        /// stored amount.
        /// </summary>
        public void OnValueChanged(InputDetail detail)
        {
            SetCanContinue();
        }

        protected override string GetTitle()
        {
            return GetString("BillPayments");
        }

        protected override Task StartAsync(CancellationToken cancellationToken)
        {
            _amount = 0m;
            Biller = NavigationService.GetParameter<Biller>("BillPaymentSelectedBiller");
            // Continue stays disabled until an amount has been entered and validated.
            CanContinue = false;
            return Task.CompletedTask;
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            return base.ExecuteGoBackCommandAsync();
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var eventData = new Dictionary<string, string>
            {
                {"Status", "success"},
                {"Error Message", string.Empty}
            };


            // Logged with a fixed success status before navigating to the summary.
            EventTracker?.Log("bills_enter_amount_intl", eventData);

            NavigationService.AddParameter("BillAmountToPay", _amount);
            await NavigateToAsync("BillSummary", NavigationLink.Simple);
        }

        private void SetCanContinue()
        {
            // Both bounds are inclusive. With a minimum of 10 and a maximum of 500, amounts of 10
            // and 500 pass, while 9.99, 500.01 and 0 fail. A missing biller always fails.
            IsValid = CanContinue = _amount > 0m && Biller != null && _amount >= Biller?.ProviderMinAmount && _amount <= Biller?.ProviderMaxAmount;
        }

        private Task ExecuteUpdateAmountCommandAsync(decimal amount)
        {
            // The amount is stored before validating because SetCanContinue reads the field rather
            // than the argument.
            _amount = amount;
            SetCanContinue();
            return Task.CompletedTask;
        }
    }
}
