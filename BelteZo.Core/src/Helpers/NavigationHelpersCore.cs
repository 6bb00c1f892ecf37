/*
 * Extension methods on INavigationService that remove the named parameters a flow leaves behind:
 * mobile recharge, money transfer, signup and KYC. Each clear method also resets fields on the
 * static NavigationServiceParameters holder, so it returns both the service's parameter store and
 * that shared static state to defaults. Clearing signup chains into clearing KYC, so it also wipes
 * the identification photos and KYC settings. The input-detail methods add or remove parameters
 * keyed by each detail's Type and are meant to be used as a pair.
 */
using System.Collections.Generic;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Helpers
{
    public static class NavigationHelpersCore
    {


        public static void ClearMobileRechargeNavigationParameters(this INavigationService navigationService)
        {
            // A null service returns before anything runs, so in that case the static MethodType
            // reset on the next line is skipped as well.
            if (navigationService == null) return;

            NavigationServiceParameters.MobileRecharge.MethodType = null;
            navigationService.DeleteParameter("SelectedBeneficiary");
            navigationService.DeleteParameter("BeneficiaryToAdd");
            navigationService.DeleteParameter("Success");
            navigationService.DeleteParameter("InternationalCallingCardPin");
            navigationService.DeleteParameter("SelectedProduct");
        }

        public static void ClearMoneyTransferNavigationParameters(this INavigationService navigationService)
        {
            if (navigationService == null)
                return;

            navigationService.DeleteParameter("SelectedBeneficiary");
            navigationService.DeleteParameter("MoneyTransferSearchBank");
            // Method is reset to an empty string rather than null, so code reading it afterwards
            // sees "" instead of null.
            NavigationServiceParameters.MoneyTransfer.Method = string.Empty;
            navigationService.DeleteParameter("ReferralCode");
            navigationService.DeleteParameter("TotalDebitAmount");
            navigationService.DeleteParameter("FeeAmount");
            navigationService.DeleteParameter("BankBranches");
            navigationService.DeleteParameter("FirstName");
            navigationService.DeleteParameter("MiddleName");
            navigationService.DeleteParameter("LastName");
            navigationService.DeleteParameter("IBAN");
            navigationService.DeleteParameter("IFSCCode");
            navigationService.DeleteParameter("AccountNumber");
            navigationService.DeleteParameter("AccountNumberOrIBAN");
            navigationService.DeleteParameter("NewestRates");
            navigationService.DeleteParameter("SelectedBeneficiary");
            navigationService.DeleteParameter("SelectedCountry");
        }

        public static void ClearSignupNavigationParameters(this INavigationService navigationService)
        {
            if (navigationService == null)
                return;

            navigationService.DeleteParameter("CardNumberV2");
            navigationService.DeleteParameter("PhoneNumber");
            navigationService.DeleteParameter("OtpCode");
            // OTPReason lives on the static holder rather than in the service's parameter store,
            // so it needs a direct assignment instead of DeleteParameter.
            NavigationServiceParameters.OTPReason = string.Empty;
            navigationService.DeleteParameter("NewPassword");
            // Called last so that finishing or abandoning signup also clears the KYC photo names,
            // camera parameters and static KYC settings below.
            navigationService.ClearKYCNavigationParameters();
        }

        public static void ClearKYCNavigationParameters(this INavigationService navigationService)
        {
            if (navigationService == null)
                return;

            navigationService.DeleteParameter("FrontScanFileName");
            navigationService.DeleteParameter("BackScanFileName");
            navigationService.DeleteParameter("SelfieFileName");
            navigationService.DeleteParameter("IdentificationData");
            navigationService.DeleteParameter("IsIdealFaceMatchPercentage");
            // Puts back the static KYC values that
            // SalaryAdvanceHelpers.AskForIdentificationUpdateAsync sets (destination keys
            // "Dashboard", mode Renewal). It does not touch WizardFlow, IdentificationDocumentType
            // or AllowPassport.
            NavigationServiceParameters.KYC.FinishDestinationKey = null;
            NavigationServiceParameters.KYC.CancelDestinationKey = null;
            NavigationServiceParameters.KYC.IdentificationUpdateMode = IdentificationUpdateMode.None;
            navigationService.DeleteParameter("CameraBack");
            navigationService.DeleteParameter("CameraFront");
            navigationService.DeleteParameter("CameraSelfie");
        }

        public static void AddInputDetailsToNavigationParameters(this INavigationService navigationService, List<InputDetail> details)
        {
            // Any() is called directly on details, so the list must not be null. An empty list
            // returns without touching the service.
            if (!details.Any())
                return;

            foreach (InputDetail detail in details)
            {
                // Each detail is stored under its Type as the key, with its ToString() text as the
                // value. A null entry passes null for both.
                navigationService.AddParameter(detail?.Type, detail?.ToString());
            }
        }

        public static void DeleteInputDetailsFromNavigationParameters(this INavigationService navigationService, List<InputDetail> details)
        {
            if (!details.Any())
                return;

            foreach (InputDetail detail in details)
            {
                // Removes by the same Type keys the add method used, so passing the same list
                // undoes an earlier AddInputDetailsToNavigationParameters.
                navigationService.DeleteParameter(detail?.Type);
            }
        }
    }
}
