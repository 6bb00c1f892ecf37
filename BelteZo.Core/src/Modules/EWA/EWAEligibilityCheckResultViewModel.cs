/*
 * Shows the outcome of an eligibility check whose response was neither the success code nor the
 * retry code, and decides where the user goes next. StartAsync loads the response that the check
 * screen stored under SalaryAdvanceEligibilityCheckResult, then enables Continue. Back always
 * returns to the dashboard as root.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.EWA;

namespace BelteZo.Core.Modules.EWA
{
    public class EWAEligibilityCheckResultViewModel : ViewModelBase
    {
        #region Instantiation
        public EWAEligibilityCheckResultViewModel( ITaskManagerFactory taskManagerFactory, INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        { }
        #endregion

        #region Public Properties

        public override string NavigationKey => "EWAEligibilityCheckResult";

        private EWAEligibilityResponse _eligibility;

        public EWAEligibilityResponse Eligibility
        {
            get => _eligibility;
            // Assigned only from StartAsync, with the response read from the navigation
            // parameters.
            private set => Set(ref _eligibility, value);
        }
        #endregion

        protected sealed override string GetTitle() => LocalizationHelpers.GetString("EWA");
        #region Events handlers

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            Eligibility = NavigationService.GetParameter<EWAEligibilityResponse>("SalaryAdvanceEligibilityCheckResult");
            CanContinue = true;
        }

        protected sealed override Task ExecuteGoBackCommandAsync() => NavigateToAsync("Dashboard", NavigationLink.Root);

        protected sealed override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            // Only the EREWAMSA20 code sends the user back to the dashboard. A null response or
            // any other code logs an event and opens EWARequirements as the new root.
            if (_eligibility != null && _eligibility.ResponseCode.EqualsCI("EREWAMSA20"))
            {
                await NavigateToAsync("Dashboard", NavigationLink.Root);
            }
            else
            {
                EventTracker.Log("EWA_whenloan");
                await NavigateToAsync("EWARequirements", NavigationLink.Root);

            }

        }
        #endregion
    }
}
