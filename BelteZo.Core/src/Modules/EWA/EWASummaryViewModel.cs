/*
 * Shows a summary of an earned-wage advance and starts its confirmation. StartAsync reads the
 * amount and fee stored in the shared NavigationServiceParameters.EWA and builds three localized
 * label and value rows. Continue fetches the user's phone number, logs the advance amounts, and
 * hands off to the OTP screen with the reason "EarnedWageAccess". A separate command logs an event
 * and opens the terms page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Base;
using BelteZo.Base.Commands;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Models;

namespace BelteZo.Core.Modules.EWA
{
    public class EWASummaryViewModel : BelteZo.Base.ViewModels.ViewModelBase
    {
        private readonly IUsersService _usersService;

        public override string NavigationKey => "EWASummary";

        public IAsyncCommand OpenTermsAndConditionsAsyncCommand { get; private set; }

        

        private Dictionary<string, string> _loanDetails;
        public Dictionary<string, string> LoanDetails
        {
            get => _loanDetails;
            private set => Set(ref _loanDetails, value);
        }

        public EWASummaryViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IUsersService usersService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;

            OpenTermsAndConditionsAsyncCommand = Command.Async(ExecuteOpenTermsAndConditionsCommandAsync);
        }

        protected async override Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
           
            var amountToGet = NavigationServiceParameters.EWA.Amount;
            // Only the fee is forced to two decimals, so a fee of 5 shows as "5.00 AED", while the
            // amount and total use their type's default ToString.
            var fee = NavigationServiceParameters.EWA.Fee.ToString("0.00");            
            var totalWage = amountToGet + NavigationServiceParameters.EWA.Fee;
            // The indexer initializer assigns rather than adds, so if two localized labels were
            // equal, the later row would replace the earlier one instead of throwing.
            LoanDetails = new Dictionary<string, string>()
            {
                [Localization.LocalizationHelpers.GetString("SalaryAdvance_Summary_YouGet")] = $"{amountToGet} {"AED"}",
                [Localization.LocalizationHelpers.GetString("SalaryAdvance_Summary_Fee")] = $"{fee} AED",
                [Localization.LocalizationHelpers.GetString("SalaryAdvance_Summary_Total")] = $"{totalWage} {"AED"}",
            }; 
            CanContinue = true;
        }

        protected override string GetTitle() => Localization.LocalizationHelpers.GetString("EWA");

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            //Log an event with all the details of how much the customer has taken as cash advance
            var phoneNumber = await TaskManager.ExecuteWithCancellationToken(ct => _usersService.GetUserPhoneNumberAsync(ct));

            var requestedCash =  NavigationServiceParameters.EWA.Amount;
            var fees =  NavigationServiceParameters.EWA.Fee;
            // The total is amount plus fee, so 500 and 5 give 505, which is logged as the amount
            // taken from the next salary.
            var amountTakenFromTheNextSalary = (requestedCash + fees);

            var eventProperties = new Dictionary<string, string>()
            {
                {"Amount", $"{requestedCash}"},
                {"Fees", $"{fees}"},
                {"Amount taken from next salary", $"{amountTakenFromTheNextSalary}"},
            };

            EventTracker.Log("EWA_getadvance", eventProperties);

            //Purpose [EarnedWageAccess] , Otp send phone number
            NavigationService.AddParameter("PhoneNumber", phoneNumber);            
            NavigationServiceParameters.OTPReason = "EarnedWageAccess";
            await NavigateToAsync("OtpCode", NavigationLink.Simple);
        }

        private Task ExecuteOpenTermsAndConditionsCommandAsync()
        {
            // The null-conditional call skips logging when no tracker is set; navigation to the
            // terms page still happens.
            EventTracker?.Log("EWA_TC");
            return NavigateToAsync("EWATermsAndConditions", NavigationLink.Simple);
        }

        

    }
}
