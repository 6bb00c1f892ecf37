/*
 * Supports the money transfer guided walkthrough. One method records whether the user is in the
 * walkthrough and whether it is done: the first flag goes into a static field, the second into
 * secure storage. The others map a step identifier, and for hint texts a three-letter country
 * code, to localized tooltip titles and descriptions or to a source name. A blank identifier or
 * country, or an identifier with no case, yields an empty string, so callers can test for empty to
 * decide whether a hint exists.
 */
using System.Threading.Tasks;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Localization;
using static BelteZo.Models.NavigationServiceParameters;

namespace BelteZo.Droid.Helpers;

public static class GuidedWalkthroughHelpers
{
    /// <summary>
    /// The in-walkthrough flag takes effect at once in memory, while the done flag is persisted
    /// asynchronously.
    /// </summary>
    internal static async Task UpdateMTGuidedWalkthroughStatus(bool isInMTGuidedWalkthrough, bool isMTGuidedWalkthroughDone)
    {
        // While the without-banner experiment is active, false is stored as the done flag whatever
        // the caller passed, so a call with (false, true) still records false.
        if (Globals.GuidedWalkthrough.IsInGwWithoutBannerExperiment)
        {
            isMTGuidedWalkthroughDone = false;
        }

        MoneyTransfer.IsInMTGuidedWalkthrough = isInMTGuidedWalkthrough;
        var secureStorage = Container.Current.Resolve<ISecureStorage>();
        // The flag is stored under this exact key, so any code that reads it must use the same
        // string.
        await secureStorage.SetAsync("IsMTGuidedWalkthroughDone", isMTGuidedWalkthroughDone).ConfigureAwait(false);
    }

    internal static string GetHintText(string identifier, string countryCode3)
    {
        // Both values are required even for identifiers whose title does not depend on the
        // country.
        if (string.IsNullOrWhiteSpace(identifier) || string.IsNullOrWhiteSpace(countryCode3))
        {
            return string.Empty;
        }

        switch (identifier)
        {
            // These two identifiers share one title, though their descriptions differ below.
            case "AddBeneficiary_Main":
            case "MoneyTransfer_Beneficiaries":
                return LocalizationHelpers.GetString("MT_GW_AddBeneficiary_TooltipTitle");
            case "AddBeneficiary_PersonalDetail":
                // Countries are checked in the order PAK, NPL, BGD; any other code, for example
                // IND, gets the generic title.
                if (countryCode3.EqualsCI("PAK"))
                {
                    return LocalizationHelpers.GetString("MT_GW_PersonalDetail_TooltipTitle_Pak");
                }
                else if (countryCode3.EqualsCI("NPL"))
                {
                    return LocalizationHelpers.GetString("MT_GW_PersonalDetail_TooltipTitle_Npl");
                }
                else if (countryCode3.EqualsCI("BGD"))
                {
                    return LocalizationHelpers.GetString("MT_GW_PersonalDetail_TooltipTitle_Bgd");
                }
                return LocalizationHelpers.GetString("MT_GW_PersonalDetail_TooltipTitle");
            case "AddBeneficiary_SelectOption":
                // Pakistan and Nepal share one title; every other country gets the generic one.
                if (countryCode3.EqualsCI("PAK") || countryCode3.EqualsCI("NPL"))
                {
                    return LocalizationHelpers.GetString("MT_GW_SelectOption_TooltipTitle_Pak_And_Npl");
                }
                return LocalizationHelpers.GetString("MT_GW_SelectOption_TooltipTitle");
            case "AddBeneficiary_IFSC":
                return LocalizationHelpers.GetString("MT_GW_IFSC_TooltipTitle");
            case "AddBeneficiary_SearchBank":
                return LocalizationHelpers.GetString("MT_GW_SearchBank_TooltipTitle");
            case "AddBeneficiary_SearchBankBranch":
                return LocalizationHelpers.GetString("MT_GW_SearchBankBranch_TooltipTitle");
            case "AddBeneficiary_AccountNumber":
                // This identifier uses the key with the _Bgd suffix for every country.
                return LocalizationHelpers.GetString("MT_GW_AccountNumber_TooltipTitle_Bgd");
            case "AddBeneficiary_Review":
                return LocalizationHelpers.GetString("MT_GW_Review_TooltipTitle");
            case "MoneyTransfer_SendMoney":
                return LocalizationHelpers.GetString("MT_GW_SendMoney_TooltipTitle");
            case "MoneyTransfer_Summary":
                return LocalizationHelpers.GetString("MT_GW_Summary_TooltipTitle");
            case "AddBeneficiary_SelectMethod":
                return LocalizationHelpers.GetString("MT_GW_SelectMethod_TooltipTitle");
            default:
                return string.Empty;
        }
    }

    internal static string GetHintDescriptionText(string identifier, string countryCode3)
    {
        // Same guard as for the title: a blank identifier or country gives an empty description.
        if (string.IsNullOrWhiteSpace(identifier) || string.IsNullOrWhiteSpace(countryCode3))
        {
            return string.Empty;
        }

        switch (identifier)
        {
            case "AddBeneficiary_Main":
                return LocalizationHelpers.GetString("MT_GW_AddBeneficiary_TooltipDescription");
            case "MoneyTransfer_Beneficiaries":
                return LocalizationHelpers.GetString("MT_GW_Beneficiaries_TooltipDescription");
            case "AddBeneficiary_PersonalDetail":
                {
                    // Only IND gets the base description; every other country, PAK and NPL
                    // included, gets the _Others text.
                    if (countryCode3.EqualsCI("IND"))
                    {
                        return LocalizationHelpers.GetString("MT_GW_PersonalDetail_TooltipDescription");
                    }
                    return LocalizationHelpers.GetString("MT_GW_PersonalDetail_TooltipDescription_Others");
                }
            // This identifier has a description but no title case, so GetHintText returns an empty
            // title for it.
            case "AddBeneficiary_PersonalDetail_Experiment":
                return LocalizationHelpers.GetString("MT_GW_PersonalDetail_TooltipDescription_Experiment");
            case "AddBeneficiary_SelectOption":
                return LocalizationHelpers.GetString("MT_GW_SelectOption_TooltipDescription");
            case "AddBeneficiary_IFSC":
                return LocalizationHelpers.GetString("MT_GW_IFSC_TooltipDescription");
            case "AddBeneficiary_SearchBank":
                return LocalizationHelpers.GetString("MT_GW_SearchBank_TooltipDescription");
            case "AddBeneficiary_SearchBankBranch":
                return LocalizationHelpers.GetString("MT_GW_SearchBankBranch_TooltipDescription");
            case "AddBeneficiary_AccountNumber":
                // Pakistan gets its own account number description; every other country gets the
                // default.
                if (countryCode3.EqualsCI("PAK"))
                {
                    return LocalizationHelpers.GetString("MT_GW_AccountNumber_TooltipDescription_Pak");
                }
                return LocalizationHelpers.GetString("MT_GW_AccountNumber_TooltipDescription");
            case "AddBeneficiary_Review":
                return LocalizationHelpers.GetString("MT_GW_Review_TooltipDescription");
            case "MoneyTransfer_SendMoney":
                return LocalizationHelpers.GetString("MT_GW_SendMoney_TooltipDescription");
            case "MoneyTransfer_Summary":
                return LocalizationHelpers.GetString("MT_GW_Summary_TooltipDescription");
            case "AddBeneficiary_SelectMethod":
                return LocalizationHelpers.GetString("MT_GW_SelectMethod_TooltipDescription");
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// No blank check is needed: a null identifier matches no case and falls through to the empty
    /// default.
    /// </summary>
    internal static string GetGwSource(string identifier)
    {
        switch (identifier)
        {
            // The experiment variant reports the same source as the regular personal details step.
            case "AddBeneficiary_PersonalDetail_Experiment":
            case "AddBeneficiary_PersonalDetail":
                return "MoneyTransferBeneficiaryPersonalDetails";
            case "AddBeneficiary_IFSC":
                return "MoneyTransferBeneficiaryBankDetails";
            case "AddBeneficiary_AccountNumber":
                return "MoneyTransferBeneficiaryBankAccount";
            case "AddBeneficiary_SelectOption":
                return "MoneyTransferBeneficiarySelectOption";
            // Steps without a source entry, such as AddBeneficiary_Review, return an empty string.
            default:
                return string.Empty;
        }
    }
}
