using System;
using System.Threading.Tasks;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.Api;

namespace BelteZo.Core.Helpers
{
    /// <summary>
    /// Earned wage access counterpart of SalaryAdvanceHelpers: the same amount steps and the same
    /// profile and Emirates ID gate before the eligibility check.
    /// </summary>
    public static class EWAHelpers
    {
        public static string LabourCardStatus { get; set; }

        /// <summary>
        /// Rounds to a multiple of 10 (exactly 5 rounds down), clamps to the EWA limits, then snaps
        /// to a limit within 10 of it, the max first. With min 100 and max 995, 990 becomes 995.
        /// </summary>
        public static int RoundAmount(int amount)
        {
            int min = NavigationServiceParameters.EWA.MinLoanAmount;
            int max = NavigationServiceParameters.EWA.MaxLoanAmount;

            amount = (amount + 4) / 10 * 10;
            amount = Math.Min(Math.Max(amount, min), max);

            if (max - amount < 10)
                return max;

            return amount - min < 10 ? min : amount;
        }

        /// <summary>
        /// Only a created profile with a valid Emirates ID goes on to the eligibility check. An ID
        /// that can be updated is offered for update (except for other profile statuses), an ID
        /// still being checked with a missing profile gets its status dialog, and everything else
        /// gets the pending profile dialog.
        /// </summary>
        public static async Task CheckForEWAEligibilityAsync(UserProfile userProfile, string navigationKey, INavigationService navigationService)
        {
            // Cleared on every call so a status from an earlier check does not carry over.
            LabourCardStatus = string.Empty;

            string rmtProfileStatus = userProfile?.RmtProfileStatus ?? string.Empty;
            string emiratesIdStatus = userProfile?.EmiratesIdStatus ?? string.Empty;

            if (rmtProfileStatus.EqualsCI("Created") && emiratesIdStatus.EqualsCI("Valid"))
            {
                await navigationService.NavigateToAsync(navigationKey, "EWAEligibilityCheck", NavigationLink.Simple);
                return;
            }

            var dialogService = Container.Current.Resolve<IDialogService>();
            var isKnownProfileStatus = rmtProfileStatus.EqualsCI("Created") || rmtProfileStatus.EqualsCI("Missing") || rmtProfileStatus.EqualsCI("Pending");

            if (isKnownProfileStatus && IdentificationHelpers.CanUpdateEmiratesId(emiratesIdStatus))
            {
                await SalaryAdvanceHelpers.AskForIdentificationUpdateAsync(navigationKey, navigationService, dialogService, emiratesIdStatus, "EWA");
            }
            else if (rmtProfileStatus.EqualsCI("Missing") && emiratesIdStatus.EqualsCI("Validating"))
            {
                await dialogService.ShowEmiratesIdStatusDialogAsync(emiratesIdStatus, "EWA");
            }
            else
            {
                await dialogService.ShowRmtDialogAsync("Pending", "EWA");
            }
        }
    }
}
