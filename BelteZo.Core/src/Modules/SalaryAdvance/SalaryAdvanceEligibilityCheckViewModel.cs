/*
 * Runs the salary advance eligibility check when the screen starts, then sends the user to the
 * next screen based on the outcome. StartAsync resets the retry count and calls
 * CheckForEligibilityAsync. That method reads a remote flag and, if the flag is on, has
 * DoOnSalaryAdvanceEnabledAsync request eligibility and branch on the response code. Exceptions
 * and the generic error codes go through TryAgainAsync, which shows a retry dialog and calls the
 * check again, so the retry count is shared across these nested calls. Results and loan limits are
 * handed on through navigation parameters and static fields.
 */
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Base.Services.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Consts;
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Api.SalaryAdvance;
using BelteZo.Models.SalaryAdvance;
using System.Collections.Generic;
using BelteZo.Core.Services.Users;
using BelteZo.Models.Api;
using BelteZo.Api.Api.EWA;

namespace BelteZo.Core.Modules.SalaryAdvance
{
    public class SalaryAdvanceEligibilityCheckViewModel : ViewModelBase
    {
        #region Private Members

        private readonly IDialogService _dialogService;
        private readonly ISalaryAdvanceService _salaryAdvanceService;
        private readonly IEWAService _ewaService; 
        private readonly IUsersService _usersService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        /// <summary>
        /// Kept once loaded, so later retries reuse the same profile instead of reading the cache
        /// again.
        /// </summary>
        private UserProfile _userProfile;

        /// <summary>
        /// Counts the retries the user has accepted; it is reset in StartAsync and capped at three
        /// by TryAgainAsync.
        /// </summary>
        private int _eligibilityCheckRetryCount;
        /// <summary>
        /// Response codes with this prefix send an unmatched code to the salary advance result
        /// screen instead of the EWA one.
        /// </summary>
        private const string SA_Error_Code_Prefix = "ERSA";

        #endregion

        #region ViewModelBase Overrides

        public override string NavigationKey => "SalaryAdvanceEligibilityCheck";

        #endregion

        #region C'Tor

        public SalaryAdvanceEligibilityCheckViewModel(
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            ISalaryAdvanceService salaryAdvanceService,
            IUsersService usersService,
            IRemoteConfigurationService remoteConfigurationService,
            IEWAService ewaService
            ) : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _salaryAdvanceService = salaryAdvanceService;
            _usersService = usersService;
            _remoteConfigurationService = remoteConfigurationService;
            _ewaService = ewaService;
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Back navigation has no effect on this screen.
        /// </summary>
        protected override Task ExecuteGoBackCommandAsync()
        {
            return Task.CompletedTask;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            this._eligibilityCheckRetryCount = 0;

            await this.CheckForEligibilityAsync(cancellationToken);
        }

        #endregion

        #region Main Logic

        private async Task CheckForEligibilityAsync(CancellationToken cancellationToken)
        {
            // Starts true so that a failure before the flag is read, such as in FetchAsync, leads
            // to the retry dialog rather than the unavailable screen.
            bool isSalaryAdvanceEnabled = true; 

            try
            {
                IncrementBusyCounter();

                // Clears the previous result and salary advance limits so a check that fails or
                // ends early leaves no values from an earlier run.
                NavigationService.DeleteParameter("SalaryAdvanceEligibilityCheckResult");
                BelteZo.Models.NavigationServiceParameters.SalaryAdvance.MinLoanAmount = 0;
                BelteZo.Models.NavigationServiceParameters.SalaryAdvance.MaxLoanAmount = 0;

                await _remoteConfigurationService.FetchAsync();

                var key = FirebaseRemoteConfiguration.GetKey("enable_salary_advance");
                isSalaryAdvanceEnabled = await this._remoteConfigurationService.GetBooleanAsync(key, true);
                
                if (isSalaryAdvanceEnabled)
                {
                    await DoOnSalaryAdvanceEnabledAsync(cancellationToken); 
                }
                else
                {
                  await NavigateToAsync("SalaryAdvanceUnavailable", NavigationLink.Root);
                }
            }
            catch (Exception ex)
            {
                // Any error while the feature counts as enabled, including a missing profile or a
                // corporate id that long.Parse rejects, leads to the retry dialog. Only an error
                // after the flag read false goes to the unavailable screen.
                if (isSalaryAdvanceEnabled)
                {
                    await TryAgainAsync(ex, cancellationToken);
                    return;
                }

                await NavigateToAsync("SalaryAdvanceUnavailable", NavigationLink.Root);
            }
            finally
            {
                // Runs on every exit, so each nested retry call undoes its own increment.
                DecrementBusyCounter();
            }
        }

        private async Task TryAgainAsync(Exception ex, CancellationToken cancellationToken)
        {
            await EventTracker.ErrorAsync(ex);
           
            var message = LocalizationHelpers.GetError("SA_EligibilityCheck_TryAgain");
      
            // Retries are allowed three times: failures at counts 0, 1 and 2 offer Try again. The
            // failure after the third accepted retry shows the final message and goes to the
            // dashboard.
            if (_eligibilityCheckRetryCount >= 3)
            {
                await _dialogService.ShowAsync(
                    LocalizationHelpers.GetError("SA_EligibilityCheck_TryAgainLater"),
                    LocalizationHelpers.GetString("GoToDashboard"),
                    cancellationToken);

                await NavigateToAsync("Dashboard", NavigationLink.Root);

                return;
            }
            
            // cancel - try again

            var result = await _dialogService.ShowAsync(
                message,
                LocalizationHelpers.GetString("CTA_Cancel"),
                LocalizationHelpers.GetString("CTA_TryAgain"),
                false,
                cancellationToken);

            // Ok stands for the Try again button; any other response goes to the dashboard.
            var shouldRetry = result == DialogResponse.Ok;

            if (shouldRetry)
            {
                ++_eligibilityCheckRetryCount;

                // The new check runs inside this call, and its own failures return here with the
                // raised count.
                await CheckForEligibilityAsync(cancellationToken);
            }
            else
            {
                await NavigateToAsync("Dashboard", NavigationLink.Root);
            }
        }

        private async Task DoOnSalaryAdvanceEnabledAsync(CancellationToken cancellationToken)
        {
            _userProfile ??= await this._usersService.GetUserProfileFromCacheAsync(cancellationToken);

            // Throwing here lands in the caller's catch block and therefore in the retry dialog.
            if (this._userProfile is null || this._userProfile.CorporateId is null)
            {
                throw new InvalidOperationException(LocalizationHelpers.GetString(Errors.UserProfileNotFound));
            }

            var data = new SalaryAdvanceEligibilityRequest
            {
                CorporateId = long.Parse(this._userProfile.CorporateId),
                CitizenId = this._userProfile.CitizenId
            };
            var saWrapperResponse = await this._salaryAdvanceService.GetUserSalaryAdvanceEligibilityAsync(data, cancellationToken);

            // Stored before branching, so every result screen sees the raw response, including a
            // null one.
            NavigationService.AddParameter("SalaryAdvanceEligibilityCheckResult", saWrapperResponse);

            switch (saWrapperResponse?.ResponseCode)
            {
                // A null response or response code navigates nowhere and leaves the user on this
                // screen.
                case null:
                    break;
                case "ERSASUC00":

                    this._salaryAdvanceService.GetLabourCardDetailsAsync(this._userProfile.LabourCardId);

                    BelteZo.Models.NavigationServiceParameters.SalaryAdvance.MinLoanAmount = saWrapperResponse is null ? 0 : (int)saWrapperResponse.MinLoanAmount;
                    BelteZo.Models.NavigationServiceParameters.SalaryAdvance.MaxLoanAmount = (int)(saWrapperResponse?.MaxLoanAmount ?? 0);
                    // Eligible returning users skip the result screen and go straight to choosing
                    // an amount; first-time or ineligible users see the result screen.
                    var navigationPath = saWrapperResponse is null || saWrapperResponse.IsFirstTimeUser || !saWrapperResponse.IsUserEligible ?
                        "SalaryAdvanceEligibilityCheckResult" : "SalaryAdvanceAmount";

                    LogEligibilityEvent("AASSuccess");

                    await NavigateToAsync(navigationPath, NavigationLink.Root);

                    break;
                case "ERSAERR99":
                case "EREWAERR99":
                    // The code becomes the exception message, which TryAgainAsync reports to the
                    // event tracker.
                    var errorCode = saWrapperResponse is null ? "ERSAERR99" : saWrapperResponse.ResponseCode;

                    await this.TryAgainAsync(new Exception(errorCode), cancellationToken);

                    break;
                case "EREWASUC00":
                    // EWA success fills the EWA limits and also stores the response under a second
                    // key before opening the EWA video.
                    this._ewaService.GetLabourCardDetailsAsync(this._userProfile.LabourCardId);

                    BelteZo.Models.NavigationServiceParameters.EWA.MinLoanAmount = saWrapperResponse is null ? 0 : (int)saWrapperResponse.MinLoanAmount;
                    BelteZo.Models.NavigationServiceParameters.EWA.MaxLoanAmount = (int)(saWrapperResponse?.MaxLoanAmount ?? 0);

                    NavigationService.AddParameter("EligibilityCheckResult", saWrapperResponse);

                    LogEligibilityEvent("EWASuccess");

                    await NavigateToAsync("EWAVideo", NavigationLink.Root);

                    break;
                default:
                    // Unmatched codes are split by prefix. For example, a code starting with ERSA
                    // opens the salary advance result screen, and any other code opens the EWA
                    // result screen.
                    var path = saWrapperResponse?.ResponseCode?.StartsWith(SA_Error_Code_Prefix) ?? false
                      ? "SalaryAdvanceEligibilityCheckResult"
                      : "EWAEligibilityCheckResult";

                    await NavigateToAsync(path, NavigationLink.Root);
                    break;

            }
        }

        private void LogEligibilityEvent(string eligibilityStatus)
        {
            var eventAttributes = new Dictionary<string, string>
            {
                { "Eligibility Status", eligibilityStatus }
            };

            // Logged only when an event tracker is present.
            EventTracker?.Log("SA_eligibility", eventAttributes);
        }

        #endregion        
    }
}
