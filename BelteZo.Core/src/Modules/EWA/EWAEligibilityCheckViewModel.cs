/*
 * Runs the EWA eligibility check as soon as the screen starts and routes the user by the response
 * code. StartAsync resets the retry count and calls CheckForEligibilityAsync, which clears the
 * previous result and loan limits before DoOnEWAEnabledAsync queries the service. The response is
 * stored for later screens under SalaryAdvanceEligibilityCheckResult. The success code leads to
 * the video screen with loan limits filled in, while EREWAERR99 or an exception leads to a retry
 * dialog. Other codes lead to the result screen. TryAgainAsync and CheckForEligibilityAsync call
 * each other, and _eligibilityCheckRetryCount bounds the loop.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Api.EWA;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.EWA;

namespace BelteZo.Core.Modules.EWA
{
    public class EWAEligibilityCheckViewModel : ViewModelBase
    {
        #region Private storage
        private readonly IDialogService _dialogService;
        private readonly IEWAService _ewaService;
        private readonly IUsersService _usersService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        #endregion

        #region Private properties

        /// <summary>
        /// Loaded once from the user cache and kept across retries, so a retry only repeats the
        /// eligibility request.
        /// </summary>
        private UserProfile _userProfile;
        /// <summary>
        /// Counts the retries the user has accepted on this visit; StartAsync resets it to zero.
        /// </summary>
        private int _eligibilityCheckRetryCount;
        #endregion

        #region Properties
        public override string NavigationKey => "EWAEligibilityCheck";
        protected sealed override string GetTitle() => LocalizationHelpers.GetString("EWA");
        #endregion

        #region Instantiation
        public EWAEligibilityCheckViewModel(ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService, IEWAService ewaService,
            IUsersService usersService,
            IRemoteConfigurationService remoteConfigurationService)
            : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _ewaService = ewaService;
            _usersService = usersService;
            _remoteConfigurationService = remoteConfigurationService;
        }
       #endregion

      
        /// <summary>
        /// Back does nothing here, so the check cannot be left half-finished; Cancel in the retry
        /// dialog returns to the dashboard instead.
        /// </summary>
        protected sealed override Task ExecuteGoBackCommandAsync() => Task.CompletedTask;

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            _eligibilityCheckRetryCount = 0;
            EventTracker.Log("EWA_eligibility");
            await CheckForEligibilityAsync(cancellationToken);
        }

        private async Task CheckForEligibilityAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                // Clearing the stored result and limits first means a failed attempt leaves no
                // earlier response or loan range behind for later screens.
                NavigationService.DeleteParameter("SalaryAdvanceEligibilityCheckResult");
                NavigationServiceParameters.EWA.MinLoanAmount = 0;
                NavigationServiceParameters.EWA.MaxLoanAmount = 0;
                await DoOnEWAEnabledAsync(cancellationToken);
            }
            catch (Exception ex)
            {
                await TryAgainAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task TryAgainAsync(Exception ex, CancellationToken cancellationToken)
        {
            await EventTracker.ErrorAsync(ex);

            string errorNotification = LocalizationHelpers.GetError("SA_EligibilityCheck_TryAgain");

            // Example: the first failure sees a count of 0 and offers Try again. Each Ok raises
            // the count, so if the third accepted retry also fails, the count is 3 and only the
            // go-to-dashboard dialog is shown, giving at most four attempts.
            if (_eligibilityCheckRetryCount >= 3)
            {
                await _dialogService.ShowAsync(
                        LocalizationHelpers.GetError("SA_EligibilityCheck_TryAgainLater"),
                        LocalizationHelpers.GetString("GoToDashboard"),
                        cancellationToken);
                await NavigateToAsync("Dashboard", NavigationLink.Root);
            }
            else
            {
                // Ok from this dialog means Try again. The new check runs while the caller's busy
                // count is still raised, so the counter only falls back once the whole chain ends.
                if (await _dialogService.ShowAsync(errorNotification, LocalizationHelpers.GetString("CTA_Cancel"), LocalizationHelpers.GetString("CTA_TryAgain"), false, cancellationToken) == DialogResponse.Ok)
                {
                    _eligibilityCheckRetryCount++;
                    await CheckForEligibilityAsync(cancellationToken);
                }
                else
                {
                    await NavigateToAsync("Dashboard", NavigationLink.Root);
                }
            }
        }

        private async Task DoOnEWAEnabledAsync(CancellationToken cancellationToken)
        {
            try
            {
                IncrementBusyCounter();

                NavigationService.DeleteParameter("SalaryAdvanceEligibilityCheckResult");
                NavigationServiceParameters.EWA.MinLoanAmount = 0;
                NavigationServiceParameters.EWA.MaxLoanAmount = 0;
                if (_userProfile is null)
                {
                    _userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);
                }

                // long.Parse throws on a CorporateId that is not a whole number; the catch below
                // handles that and opens the retry dialog.
                var eligibility = await _ewaService.GetUserEWAEligibilityAsync(new EWAEligibilityRequest
                {
                    CorporateId = long.Parse(_userProfile.CorporateId),
                    CitizenId = _userProfile.CitizenId
                }, cancellationToken);

                // Stored before the branch so the next screen can read the response whatever its
                // code is.
                NavigationService.AddParameter("SalaryAdvanceEligibilityCheckResult", eligibility);

                if (eligibility?.ResponseCode is not null && eligibility.ResponseCode.EqualsCI("EREWASUC00"))
                {
                    _ewaService.GetLabourCardDetailsAsync(_userProfile.LabourCardId);
                    // Amounts are truncated to whole numbers, so 1500.75 becomes 1500, and a null
                    // amount becomes 0.
                    NavigationServiceParameters.EWA.MinLoanAmount = (int)(eligibility?.MinLoanAmount ?? decimal.Zero);
                    NavigationServiceParameters.EWA.MaxLoanAmount = (int)(eligibility?.MaxLoanAmount ?? decimal.Zero);
                    NavigationService.AddParameter("EligibilityCheckResult", eligibility);
                    await NavigateToAsync("EWAVideo");
                }
                else if (eligibility is not null && eligibility.ResponseCode.EqualsCI("EREWAERR99"))
                {
                    // This code goes through the same retry path as a thrown exception and shares
                    // the same retry limit.
                    await TryAgainAsync(new Exception(eligibility?.ResponseCode ?? "EREWAERR99"), cancellationToken);
                }
                else
                {
                    await NavigateToAsync("EWAEligibilityCheckResult");
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the profile lookup, the parsing, the request or the navigation
                // calls above end up here and open the retry dialog.
                await TryAgainAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }
    }
}
