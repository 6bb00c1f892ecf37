/*
 * Shows the biller details collected on the previous step for confirmation, then starts
 * one-time-code verification for the bill payment. StartAsync turns the list stored under
 * BillerDetail into a label-to-value dictionary and enables continue only when that list has
 * entries. ExecuteContinueCommandAsync fetches the user's phone number and passes it, together
 * with the OTP reason, to the OtpCode screen. Whether that succeeds or fails, it then logs the
 * outcome through LogBillsOtpNextEvent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.BillPayments;

namespace BelteZo.Core.Modules.BillPayments
{
    public class BillerReviewViewModel : ViewModelBase
    {
        private IUsersService _usersService;
        private Dictionary<string, string> _billerDetails;
        public override string NavigationKey => "BillerReview";

        public Dictionary<string, string> BillerDetails
        {
            get => _billerDetails;
            private set => Set(ref _billerDetails, value);
        }
        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("BillPayments_AddBiller");
        }
        public BillerReviewViewModel(IUsersService usersService, ITaskManagerFactory taskManagerFactory, INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            _usersService = usersService;
        }

        protected override Task StartAsync(CancellationToken cancellationToken)
        {

            // Reads the list that BillerDetailViewModel stored under its navigation key.
            List<InputDetail> details = NavigationService.GetParameter<List<InputDetail>>("BillerDetail");
            int detailsCount = details?.Count ?? 0;
            Dictionary<string, string> detailsDictionary = new Dictionary<string, string>();
            if (details != null && detailsCount > 0)
            {
                for (int i = 0; i < detailsCount; i++)
                {
                    // Each key gets a trailing colon and space for display, so Name "Biller"
                    // becomes "Biller: ". A null value is shown as an empty string.
                    detailsDictionary.SetValueForKey($"{details[i].Name}: ", details[i].Value ?? "");
                }
                // With no list or an empty list, BillerDetails is still set to an empty
                // dictionary, but CanContinue is not set here.
                CanContinue = true;
            }
            BillerDetails = detailsDictionary;
            return Task.CompletedTask;
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Stays empty unless an exception is caught, so the log written in finally reports
            // success on the normal path.
            string errorMessage = string.Empty;
            try
            {
                string phoneNumber = await _usersService.GetUserPhoneNumberAsync(cancellationToken);
                // The phone number is handed to the OtpCode screen as a navigation parameter, and
                // OTPReason tells it which flow started the verification.
                NavigationService.AddParameter("PhoneNumber", phoneNumber);
                NavigationServiceParameters.OTPReason = "BillPayment";
                await NavigateToAsync("OtpCode", NavigationLink.Simple);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                LogBillsOtpNextEvent(errorMessage);
            }
        }

        private void LogBillsOtpNextEvent(string errorMessage)
        {
            // Any non-blank message counts as a failure; an empty or whitespace-only message, as
            // on the normal path, gives success.
            string status =
                string.IsNullOrWhiteSpace(errorMessage) ? "success" : "fail";
            var dict = new Dictionary<string, string>{
                {"Status", status},
                {"Error Message", errorMessage ?? string.Empty}
                                                            };
            EventTracker?.Log("bills_review_confirm", dict);
        }
    }
}
