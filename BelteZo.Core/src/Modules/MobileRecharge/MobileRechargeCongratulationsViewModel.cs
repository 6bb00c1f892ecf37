/*
 * Drives the screen shown after a mobile recharge attempt and decides where the user goes next.
 * StartAsync copies the Success navigation parameter into IsSuccess and enables Continue. Continue
 * logs the outcome and then runs the same routing as Back. That routing sends eligible users who
 * have auto-renewal off to an auto-renewal video, otherwise to the in-app rating screen when the
 * rating service allows it, otherwise to the recharge main screen on its History tab. Failures are
 * logged and fall back to the main screen, and a busy counter wraps the whole decision.
 */
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using BelteZo.Models.InAppRating;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using static BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Core.Modules.MobileRecharge
{
    public class MobileRechargeCongratulationsViewModel : ViewModelBase
    {
        #region Members
        private readonly IInAppRatingService _ratingService;
        private bool _isSuccess;

        #endregion Members
        #region Properties
        public override string NavigationKey => "MobileRechargeCongratulations";

        public bool IsSuccess
        {
            get { return _isSuccess; }
            set { Set(ref _isSuccess, value); }
        }

        #endregion Properties       
        #region Constructors

        public MobileRechargeCongratulationsViewModel(ITaskManagerFactory taskManagerFactory,
            IInAppRatingService ratingService,
            INavigationService navigationService) : base(taskManagerFactory, navigationService)
        {
            _ratingService = ratingService;
        }

        #endregion Constructors

        #region ViewModelBase Members
        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // In this class IsSuccess is set only here, so the caller must add the Success
            // parameter before opening this screen.
            IsSuccess = NavigationService.GetParameter<bool>("Success");
            CanContinue = true;
        }

        #endregion ViewModelBase Members

        protected override string GetTitle()
        {
            return LocalizationHelpers.GetString("MobileRecharge_Congratulations_Message");
        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            try
            {
                IncrementBusyCounter();

                var isAutoRenewalEnabled = NavigationService.GetParameter<bool>("IsAutoRenewalEnabled");

                // The auto-renewal offer comes before rating. It is shown only when the parameters
                // say the user is eligible and has it turned off, and it returns before the rating
                // service is queried.
                if (NavigationService.GetParameter<bool>("IsEligibleForAutoRenewal") && isAutoRenewalEnabled == false)
                {
                    await NavigateToAsync("MobileRechargeAutoRenewalVideo", NavigationLink.Root);
                    return;
                }
                
                // The flow stays on MobileRecharge unless the rating service explicitly allows
                // in-app rating. A null response counts as not allowed.
                InAppRatingFlow = InAppRatingFlows.MobileRecharge;
                var shouldRateInTheApp = (await TaskManager.ExecuteWithCancellationToken(_ratingService.GetShowRatingAsync))?.CanShowInApp == true;
                if (shouldRateInTheApp == true)
                {
                    // The flow marker is switched before navigating, so the rating screen is
                    // reached with NavigateToMobileRecharge rather than the MobileRecharge value
                    // set above.
                    InAppRatingFlow = InAppRatingFlows.NavigateToMobileRecharge;
                    await NavigateToAsync("InAppRating", NavigationLink.Root);
                    return;
                }
                await ContinueWithoutRatingAsync();
            }
            catch (Exception e)
            {
                // Any failure in the routing above, including the rating lookup, is logged, and
                // the user is still sent to the main screen instead of staying here.
                await EventTracker.ErrorAsync(e);
                await ContinueWithoutRatingAsync();
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        protected override Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Logs the CTA click with the outcome as the text True or False, then reuses the Back
            // routing so both buttons lead to the same places.
            EventTracker?
                .Log("v2_recharge_done_cta_click", new Dictionary<string, string>
                {
                    { "Success", IsSuccess.ToString() }
                });

            return ExecuteGoBackCommandAsync();
        }

        #region Private Methods
        private async Task ContinueWithoutRatingAsync()
        {
            // Clears the recharge flow's navigation parameters, selects the History tab and
            // navigates with NavigationLink.Root, the same link kind used by the other exits from
            // this screen.
            NavigationHelpersCore.ClearMobileRechargeNavigationParameters(NavigationService);
            NavigationServiceParameters.MobileRecharge.SelectedTopTab = MobileRechargeMainTabs.History;
            await NavigateToAsync("MobileRechargeMain", NavigationLink.Root);
        }

        #endregion Private Methods
    }
}
