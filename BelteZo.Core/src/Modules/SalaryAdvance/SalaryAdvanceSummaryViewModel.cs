/*
 * Shows the salary advance amount, fee and their total, taken from shared navigation parameters,
 * with the "AED" suffix. Continuing fetches the user's phone number and logs an analytics event
 * with the same figures. It then stores the phone number and the OTP reason for the next screen
 * and moves to the OtpCode screen.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceSummaryViewModel : ViewModelBase
    {
        #region Services DI
        private readonly IUsersService _usersService;
        #endregion

        #region Nvaigation
        public override string NavigationKey => "SalaryAdvanceSummary";
        #endregion

        #region Public Properties
        /// <summary>
        /// The keys are localized labels. If two labels resolve to the same text, the collection
        /// initializer's Add throws ArgumentException.
        /// </summary>
        private Dictionary<string, string> _loanDetails;
        public Dictionary<string, string> LoanDetails
        {
            get => _loanDetails;
            private set => Set(ref _loanDetails, value);
        }
        #endregion

        #region Constructor
        public SalaryAdvanceSummaryViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
        }
        #endregion

        #region Lifecycle
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // NavigationServiceParameters.SalaryAdvance must be filled before this screen starts,
            // because both figures are read from it here.
            var loanAmount = NavigationServiceParameters.SalaryAdvance.Amount;
            var fee = NavigationServiceParameters.SalaryAdvance.Fee;

            // With an amount of 1000 and a fee of 50, the rows read "1000 AED", "50 AED" and "1050
            // AED".
            LoanDetails = new Dictionary<string, string>
            {
                { LocalizationHelpers.GetString("SalaryAdvance_Summary_YouGet"), string.Format("{0} {1}", loanAmount, "AED")},
                { LocalizationHelpers.GetString("SalaryAdvance_Summary_Fee"), string.Format("{0} {1}", fee, "AED") },
                { LocalizationHelpers.GetString("SalaryAdvance_Summary_Total"), string.Format("{0} {1}", (loanAmount + fee), "AED") }
            };

            CanContinue = true;
        }
        #endregion

        #region Helper Methods

        protected override string GetTitle() => LocalizationHelpers.GetString("SalaryAdvance_SalaryAdvance");

        protected async override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {            
            // The task manager supplies the cancellation token for the phone number lookup.
            var phoneNumber = await TaskManager.ExecuteWithCancellationToken(ct => _usersService.GetUserPhoneNumberAsync(ct));

            var amount = NavigationServiceParameters.SalaryAdvance.Amount;
            var fee = NavigationServiceParameters.SalaryAdvance.Fee;
            // This is the amount plus the fee: 1000 + 50 gives 1050, which is logged under "Amount
            // taken from next salary".
            var amountWithoutFee = amount + fee;

            var propertiesDict = new Dictionary<string, string>
            {
                { "Amount", amount.ToString()},
                { "Fees", fee.ToString()},
                { "Amount taken from next salary", amountWithoutFee.ToString()}
            };
            EventTracker.Log("SA_getadvance", propertiesDict);

            // The phone number and the OTP reason are set before navigating, so they are in place
            // when the OtpCode screen starts.
            NavigationService.AddParameter("PhoneNumber", phoneNumber);
            NavigationServiceParameters.OTPReason = "SalaryAdvance";

            await NavigateToAsync("OtpCode", NavigationLink.Simple);           
        }
        #endregion
    }
}
