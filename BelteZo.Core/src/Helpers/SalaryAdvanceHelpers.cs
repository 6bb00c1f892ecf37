/*
 * Rounds a requested salary advance amount to a multiple of 10 within the loan limits held in
 * NavigationServiceParameters.SalaryAdvance. It also decides, from the user's RMT profile status
 * and Emirates ID status, whether to open the eligibility check screen, show a status dialog or
 * offer an Emirates ID update. When the user accepts an update, the static KYC navigation
 * parameters are filled in before navigating to the front ID photo step. LabourCardStatus is
 * shared static state, cleared at the start of every eligibility check.
 */
using System;
using System.Threading.Tasks;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using BelteZo.Models;
using BelteZo.Api;
using BelteZo.Base.Services.Helpers;
using BelteZo.Localization;

namespace BelteZo.Core.Helpers
{
    public static class SalaryAdvanceHelpers
    {
        public static string LabourCardStatus { get; set; }

        /// <summary>
        /// Rounds to a multiple of 10, with an exact 5 rounding down: 47 has remainder 7, so 40 +
        /// 10 = 50, while 45 has remainder 5 and gives 40. C# % keeps the sign, so -7 gives
        /// remainder -7 and the result is 0.
        /// </summary>
        private static int RoundToNearestIncrement(double value)
        {
            double remainder = value % 10;
            double increment = 10;

            double roundedToNearestIncrement = value - remainder;
            if (remainder > 5)
            {
                roundedToNearestIncrement += increment;
            }

            return (int)roundedToNearestIncrement;
        }

        /// <summary>
        /// Rounds, clamps to [min, max], then snaps to a limit when the amount is within 10 of it.
        /// Example with min 505, max 2000: 512 rounds to 510, and 510 - 505 = 5 &lt; 10, so 505 is
        /// returned. 1987 rounds to 1990, and 2000 - 1990 = 10 is not &lt; 10, so 1990 stays.
        /// </summary>
        public static int RoundAmount(int amount)
        {
            int min = NavigationServiceParameters.SalaryAdvance.MinLoanAmount;
            int max = NavigationServiceParameters.SalaryAdvance.MaxLoanAmount;

            // Round to nearest 10
            amount = RoundToNearestIncrement(amount);

            // Apply min/max logic
            amount = Math.Max(amount, min);
            amount = Math.Min(amount, max);

            // Check if there's not enough in the gap between min and max (10)
            if (max - amount < 10)
            {
                amount = max;
            }
            else if (amount - min < 10)
            {
                amount = min;
            }

            return amount;
        }

        public static async Task CheckForSalaryAdvanceEligibilityAsync(UserProfile userProfile, string navigationKey, INavigationService navigationService)
        {
            LabourCardStatus = string.Empty; // reset if checking eligibility again

            IContainer container = Container.Current;

            // Null coalescing turns a missing profile or missing status into "", so the EqualsCI
            // calls need no null checks. An empty RMT status falls through to the final Pending
            // dialog.
            string rmtProfileStatus = userProfile?.RmtProfileStatus ?? string.Empty; 
            string emiratesIdStatus = userProfile?.EmiratesIdStatus ?? string.Empty; 

            if (rmtProfileStatus.EqualsCI("Created")) // Profile Complete
            {
                if (emiratesIdStatus.EqualsCI("Valid")) 
                {
                    // Only a "Created" profile with a "Valid" ID reaches the eligibility check
                    // screen. Every other combination ends in a dialog or in the ID update prompt.
                    await navigationService.NavigateToAsync(navigationKey, "SalaryAdvanceEligibilityCheck", NavigationLink.Simple);
                }
                else if (IdentificationHelpers.CanUpdateEmiratesId(emiratesIdStatus))
                {
                    IDialogService dialogService = Container.Current.Resolve<IDialogService>();
                    await SalaryAdvanceHelpers.AskForIdentificationUpdateAsync(navigationKey, navigationService, dialogService, emiratesIdStatus);
                }
                else 
                {
                    await container.Resolve<IDialogService>().ShowRmtDialogAsync("Pending", "SalaryAdvance");
                }
            }
            else if (rmtProfileStatus.EqualsCI("Missing")) // Profile Missing Photo
            {
                IDialogService dialogService = container.Resolve<IDialogService>();

                if (IdentificationHelpers.CanUpdateEmiratesId(emiratesIdStatus))
                {
                    await AskForIdentificationUpdateAsync(navigationKey, navigationService, dialogService, emiratesIdStatus);
                }
                else if (emiratesIdStatus.EqualsCI("Validating"))
                {
                    // A "Validating" ID only gets the status dialog; its response is ignored, so
                    // no update flow starts.
                    await dialogService.ShowEmiratesIdStatusDialogAsync(emiratesIdStatus, "SalaryAdvance");
                }
                else 
                {
                    await dialogService.ShowRmtDialogAsync("Pending", "SalaryAdvance");
                }
            }
            else if (rmtProfileStatus.EqualsCI("Pending")) // Profile Incomplete
            {
                IDialogService dialogService = container.Resolve<IDialogService>();

                if (emiratesIdStatus.EqualsCI("Valid")) // Valid
                {
                    // An incomplete profile still shows the Pending dialog even when the ID is
                    // valid.
                    await dialogService.ShowRmtDialogAsync("Pending", "SalaryAdvance");
                }
                else if (IdentificationHelpers.CanUpdateEmiratesId(emiratesIdStatus))
                {
                    await AskForIdentificationUpdateAsync(navigationKey, navigationService, dialogService, emiratesIdStatus);
                }
                else // Any other Emirates ID Status
                {
                    await dialogService.ShowRmtDialogAsync("Pending", "SalaryAdvance");
                }
            }
            else
            {
                await container.Resolve<IDialogService>().ShowRmtDialogAsync("Pending", "SalaryAdvance");
            }
        }

        /// <summary>
        /// Shows the ID status dialog, and any response other than Ok returns with nothing changed.
        /// On Ok, it configures an Emirates ID renewal that returns to "Dashboard" on both finish
        /// and cancel, with passports not allowed, and then opens "IdPhotoFront". Every call in
        /// this file leaves kycReason at its default.
        /// </summary>
        internal static async Task AskForIdentificationUpdateAsync(string navigationKey, INavigationService navigationService, IDialogService dialogService, string emiratesIdStatus, string kycReason = "SalaryAdvance")
        {
            DialogResponse response = await dialogService.ShowEmiratesIdStatusDialogAsync(emiratesIdStatus, kycReason);

            if (response != DialogResponse.Ok) 
                return;

            // These static values are assigned before navigating so they are already in place when
            // the photo step opens. ClearKYCNavigationParameters resets the mode and both
            // destination keys.
            NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.Renewal;
            NavigationServiceParameters.KYC.FinishDestinationKey = "Dashboard";
            NavigationServiceParameters.KYC.CancelDestinationKey = "Dashboard";
            NavigationServiceParameters.WizardFlow = WizardFlow.UpdateEmiratesId.ToString();
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.KYC.AllowPassport = false;
            await navigationService.NavigateToAsync(navigationKey, "IdPhotoFront", NavigationLink.Simple);

        }
    }
}
