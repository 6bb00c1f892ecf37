/*
 * Turns a profile menu entry into its on-screen caption by looking up a resource key with
 * LocalizationHelpers. The single static method keeps no state and resolves the string at call
 * time, so captions follow whatever culture is current when it is called. Some entries take keys
 * from other feature groups (KYC, fees, referral, leave requests) rather than the Profile group.
 */
using BelteZo.Base.Services.Helpers;
using BelteZo.Localization;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Helpers
{
    /// <summary>
    /// Holds no fields, so concurrent or repeated calls cannot affect one another.
    /// </summary>
    public static class ProfileSettingsHelpers
    {
        /// <summary>
        /// Maps a profile menu entry to its localized caption. Any value not listed returns an
        /// empty string rather than throwing.
        /// </summary>
        public static string GetProfileSettingCaption(ProfileSettings profileSetting)
        {
            // Every branch, default included, assigns this variable, which satisfies the
            // compiler's definite-assignment check before the single return.
            string profileSettingCaption;

            // Each case maps one enum value to one key. An enum member added later without a case
            // here compiles fine and silently gets the empty default caption.
            switch (profileSetting)
            {
                case ProfileSettings.ChangeMobileNumber:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_UpdateMobileNumber");
                    break;
                case ProfileSettings.ChangePassword:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_ChangePassword");
                    break;
                case ProfileSettings.AddEmail:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_AddEmailAddress");
                    break;
                case ProfileSettings.UpdateEmail:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_UpdateEmailAddress");
                    break;
                // Uses a KYC-prefixed key, so changing that resource's text also changes this menu
                // caption.
                case ProfileSettings.UpdateEmiratesId:
                    profileSettingCaption = LocalizationHelpers.GetString("KYC_UpdateEmiratesId");
                    break;
                case ProfileSettings.ManageSubscriptions:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_ManageSubscriptions");
                    break;
                case ProfileSettings.EditBeneficiaries:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_EditBeneficiaries");
                    break;
                // The key covers both block and unblock, and no card state is read here, so the
                // caption is the same whether the card is blocked or not.
                case ProfileSettings.BlockCard:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_BlockUnblockCard");
                    break;
                // ProvideFeedback is captioned with the contact-us text, not a feedback-specific
                // key.
                case ProfileSettings.ProvideFeedback:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_ContactUs");
                    break;
                case ProfileSettings.AtmPin:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_AtmPin");
                    break;
                case ProfileSettings.FeesAndCharges:
                    profileSettingCaption = LocalizationHelpers.GetString("FeesAndCharges_Title");
                    break;
                case ProfileSettings.OnlinePurchaseLimits:
                    profileSettingCaption = LocalizationHelpers.GetString("SP_OnlinePurchases");
                    break;
                case ProfileSettings.ChangeLanguage:
                    // Outside English, " (Language)" is appended to the caption. A user who cannot
                    // read the current language can still find this entry.
                    if (LocalizationHelpers.CurrentCulture.EqualsCI("en")) // display in current language
                    {
                        profileSettingCaption = LocalizationHelpers.GetString("ML_ChangeLanguage");
                    }
                    else
                    {
                        // The appended suffix is a fixed English literal, not a resource lookup,
                        // so every non-English culture shows the same " (Language)" text after the
                        // translated caption.
                        profileSettingCaption = LocalizationHelpers.GetString("ML_ChangeLanguage") + " (Language)";
                    }
                    break;
                case ProfileSettings.DeleteAccount:
                    profileSettingCaption = LocalizationHelpers.GetString("DeleteAccount");
                    break;
                case ProfileSettings.RequestLeave:
                    profileSettingCaption = LocalizationHelpers.GetString("LeaveRequests_RequestTitle");
                    break;
                case ProfileSettings.ViewPayslip:
                    profileSettingCaption = LocalizationHelpers.GetString("Profile_GetPayslips_Title");
                    break;
                case ProfileSettings.ReferralProgram:
                    profileSettingCaption = LocalizationHelpers.GetString("RP_ReferralProfileTitle");
                    break;
                // Reached for any ProfileSettings value with no case above.
                default:
                    profileSettingCaption = string.Empty;
                    break;
            }

            return profileSettingCaption;
        }
    }
}
