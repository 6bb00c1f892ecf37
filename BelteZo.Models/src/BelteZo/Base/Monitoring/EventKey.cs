/*
 * Holds the strings used as event property names, grouped into nested static classes per feature
 * so callers write, for example, EventKey.BNPL.product_name. The recorded name is always the
 * string value, not the identifier, and values mix Title Case with spaces, snake_case and
 * PascalCase, so one idea can exist under several distinct names. Several groups reuse identical
 * strings, which makes events from different features share a property name. There is no state or
 * call order to respect. Apart from the two BottomNavigation fields, every member is a const,
 * which the compiler copies into each caller, so a changed value reaches callers only when they
 * are recompiled.
 */
namespace BelteZo.Base.Monitoring
{
    public static class EventKey
    {
        /// <summary>
        /// The @ prefix lets the C# keyword operator serve as an identifier; callers must write
        /// EventKey.@operator, and the recorded name is "Operator".
        /// </summary>
        public const string @operator = "Operator";
        /// <summary>
        /// Most early top-level values are words in Title Case separated by spaces, whatever the
        /// snake_case identifier looks like; for example account_number records as "Account
        /// Number".
        /// </summary>
        public const string account_number = "Account Number";
        public const string account_status = "Account Status";
        public const string amount = "Amount";
        /// <summary>
        /// C3ToC3.Amount holds this same string, "Amount Entered", so both constants record under
        /// one property name.
        /// </summary>
        public const string amount_entered = "Amount Entered";
        public const string amount_selected = "Amount Selected";
        public const string bank_name = "Bank Name";
        public const string beneficiary_country = "Beneficiary Country";
        public const string beneficiary_name = "Beneficiary Name";
        public const string beneficiary_status = "Beneficiary Status";
        public const string branch_name = "Branch Name";
        public const string bundle_name = "Bundle Name";
        public const string card_colour = "Card Colour";
        public const string country_selected = "Country Selected";
        /// <summary>
        /// Biometrics.error_message is "error_message", which differs in case and separator, so the
        /// two record as separate properties.
        /// </summary>
        public const string error_message = "Error Message";
        public const string error_message_localized = "Error Message Localized";
        /// <summary>
        /// Api.ExceptionType is "error_type"; despite the shared meaning it is a different string
        /// from "Error Type" and lands under a different property.
        /// </summary>
        public const string error_type = "Error Type";
        public const string fee = "Fee";
        public const string iban = "IBAN Number";
        /// <summary>
        /// Only the acronym is capitalised here ("IFSC code"), unlike the fully Title Case
        /// neighbours, and the exact casing is part of the name.
        /// </summary>
        public const string ifsc_code = "IFSC code";
        public const string mobile_number = "Mobile Number";
        public const string number_entered = "Number Entered";
        public const string purpose = "Purpose";
        public const string recharge_type = "Recharge Type";
        public const string referral_code = "Referral Code";
        public const string rmt_status = "RMT Profile Status";
        /// <summary>
        /// DeviceSecurityCheck.status is lowercase "status", a distinct name from this "Status".
        /// </summary>
        public const string status = "Status";
        /// <summary>
        /// The identifier carries a prefix but the recorded name is plain "Card Type".
        /// </summary>
        public const string tips_card_type = "Card Type";
        public const string total_amount = "Total Amount";
        public const string transfer_type = "Transfer Type";
        public const string transfer_status = "Transfer Status";
        public const string phone_model = "Phone Model";
        /// <summary>
        /// Only the first word is capitalised, giving "Flow from".
        /// </summary>
        public const string flow_from = "Flow from";
        /// <summary>
        /// This value is lowercase, unlike most top-level keys, and property names are matched
        /// as exact strings.
        /// </summary>
        public const string origin = "origin";
        /// <summary>
        /// BillPayments.Country holds the identical string "Country", so both share one property
        /// name.
        /// </summary>
        public const string country = "Country";
        public const string kyc_document_type = "Document Type";
        public const string retry_count = "Retry Count";
        /// <summary>
        /// From here the identifiers turn to PascalCase while values keep varying: "Language" stays
        /// a word, OtpReason records as snake_case "otp_reason", and CarouselCardId keeps its
        /// joined form.
        /// </summary>
        public const string Language = "Language";
        public const string OtpReason = "otp_reason";
        public const string CorporateId = "Corporate Id";
        public const string ProfileSetting = "Profile Setting";
        public const string CarouselCardId = "CarouselCardId";
        public const string CampaignId = "CampaignId";
        /// <summary>
        /// The recorded text, "Promotion banner present", uses different words from the identifier.
        /// </summary>
        public const string PromotionBannerActive = "Promotion banner present";
        /// <summary>
        /// Time, Version and Date have no feature prefix, so every event using them records under
        /// the same bare name.
        /// </summary>
        public const string Time = "Time";
        public const string Version = "Version";
        public const string EligibilityStatus = "Eligibility Status";
        public const string LabourCardBlock = "LabourCardBlock";
        public const string ScreenName = "ScreenName";
        public const string ScreenTitle = "Screen Title";
        public const string TabTitle = "Tab Title";
        /// <summary>
        /// This joined PascalCase value differs from the "video_loop_count" string in
        /// QuavoZoEventKeys and DeviceBinding.
        /// </summary>
        public const string VideoLoopCount = "VideoLoopCount";
        public const string MarketingPlatformName = "MarketingPlatformName";
        public const string GroupName = "GroupName";
        public const string VideoName = "VideoName";
        public const string CardStatus = "CardStatus";
        public const string BannerName = "BannerName";
        public const string ExperimentName = "ExperimentName";
        public const string ExperimentGroup = "ExperimentGroup";
        public const string NewPasswordPolicyExperimentEnabled = "NewPasswordPolicyExperimentEnabled";
        public const string RewardType = "RewardType";
        public const string Success = "Success";
        public const string Date = "Date";
        public const string MRPackageDetails = "MRPackageDetails";
        /// <summary>
        /// The last two top-level keys return to snake_case identifiers with Title Case values,
        /// "Biller Country" and "Device OS".
        /// </summary>
        public const string biller_country = "Biller Country";
        public const string device_os = "Device OS";

        /// <summary>
        /// These two are static string fields, not constants: they are read at run time, can be
        /// reassigned, and can't be used in switch case labels or attribute arguments as the const
        /// members can.
        /// </summary>
        public static class BottomNavigation
        {
            public static string DeepLink = "Deeplink";
            public static string ProductName = "ProductName";
        }

        /// <summary>
        /// Every value in this group is lowercase snake_case; ExceptionType's "error_type" is
        /// separate from the top-level "Error Type".
        /// </summary>
        public static class Api
        {
            public const string ExceptionType = "error_type";
            public const string ApiRequestUri = "uri";
            public const string ApiHttpMethod = "method";
            public const string ApiHttpContent = "content";
            public const string ApiMessage = "message";
            public const string ApiStatusCode = "status_code";
            public const string ApiResponseTime = "response_time";
        }

        /// <summary>
        /// In this group each identifier is spelled the same as its value.
        /// </summary>
        public static class BNPL
        {
            public const string is_bnpl_banner_visible = "is_bnpl_banner_visible";
            public const string bnpl_ineligible_reason = "bnpl_ineligible_reason";
            public const string product_name = "product_name";
            public const string user_balance = "user_balance";
            public const string txn_amount = "txn_amount";
        }

        /// <summary>
        /// Country matches the top-level country value and TransactionStatus matches
        /// Nol.TransactionStatus, so those pairs share property names across features.
        /// </summary>
        public static class BillPayments
        {
            public const string Country = "Country";
            public const string Category = "Category";
            public const string Biller = "Biller";
            public const string TransactionStatus = "TransactionStatus";
        }

        /// <summary>
        /// error_message here is snake_case and differs from the top-level "Error Message".
        /// </summary>
        public static class Biometrics
        {
            public const string error_code = "error_code";
            public const string error_code_native = "error_code_native";
            public const string error_message = "error_message";
            public const string fail_count = "fail_count";
            public const string device_owner = "device_owner";
        }

        /// <summary>
        /// video_loop_count shares its string with DeviceBinding.video_loop_count, and language is
        /// lowercase, unlike the top-level "Language".
        /// </summary>
        public static class QuavoZoEventKeys
        {
            public const string isEligible = "isEligible";
            public const string video_loop_count = "video_loop_count";
            public const string nationality = "nationality";
            public const string corporate_id = "corporate_id";
            public const string time_watched = "time_watched";
            public const string language = "language";
            public const string balance_inquirey_subscription = "balance_inquirey_subscription";
            public const string security_alerts_subscription = "security_alerts_subscription";
            public const string salary_alerts_subscription = "salary_alerts_subscription";
            public const string is_nominee_details_empty = "is_nominee_details_empty";
        }

        /// <summary>
        /// Amount records as "Amount Entered", the same string as the top-level amount_entered, not
        /// as "Amount".
        /// </summary>
        public static class C3ToC3
        {
            public const string Amount = "Amount Entered";
            public const string BeneficiariesCount = "Beneficiaries Count";
            public const string TransferMethod = "Transfer Method";
        }

        /// <summary>
        /// KYC_available keeps its mixed case in the value, so it must be matched exactly.
        /// </summary>
        public static class DeviceBinding
        {
            public const string device_type = "device_type";
            public const string KYC_available = "KYC_available";
            public const string device_binding_enabled = "device_binding_enabled";
            public const string is_device_binding_cvv_video = "is_device_binding_cvv_video";
            public const string video_loop_count = "video_loop_count";
            public const string time_taken_to_play_video = "time_taken_to_play_video";
        }

        public static class DeviceNetworkStatusKeys
        {
            public const string network_type = "network_type";
            public const string link_level = "link_level";
            public const string wifi_speed = "wifi_speed";
            public const string download_speed = "download_speed";
            public const string upload_speed = "upload_speed";
        }

        /// <summary>
        /// status here is lowercase "status", distinct from the top-level "Status".
        /// </summary>
        public static class DeviceSecurityCheck
        {
            public const string status = "status";
            public const string check_fail_reason = "check_fail_reason";
            public const string vulnerabilities = "vulnerabilities";
        }

        public static class Donations
        {
            public const string first_and_last_name = "first_and_last_name";
            public const string amount = "amount";
            public const string transaction_datetime = "transaction_datetime";
            public const string campaign_selected = "campaign_selected";
            public const string permit_number = "permit_number";
            public const string donation_status = "donation_status";
            public const string donation_amount_debited = "donation_amount_debited";
        }

        /// <summary>
        /// EWA and SalaryAdvance hold the same nine identifiers with identical values, so events
        /// from either group record under the same names; SalaryAdvance adds three more.
        /// </summary>
        public static class EWA
        {
            public const string Amount = "Amount";
            public const string Fees = "Fees";
            /// <summary>
            /// The identifier Total records as the phrase "Amount taken from next salary", matching
            /// SalaryAdvance.Total.
            /// </summary>
            public const string Total = "Amount taken from next salary";
            public const string AudioTutorialPlaySource = "Played From";
            public const string LabourCardStatus = "Labour Card Status";
            public const string VideoType = "Video Type";
            public const string SecondsWatched = "Seconds Watched";
            /// <summary>
            /// Language and SwitchedLanguage also appear with the same values in Password and
            /// SalaryAdvance.
            /// </summary>
            public const string Language = "Language";
            public const string SwitchedLanguage = "Switched Language";
        }

        /// <summary>
        /// card_status is snake_case, unlike the top-level CardStatus value "CardStatus".
        /// </summary>
        public static class ExpiringCardRenewal
        {
            public const string card_status = "card_status";
        }

        public static class GuidedWalkthrough
        {
            public const string CancelSource = "CancelSource";
            public const string Source = "Source";
        }

        public static class HR
        {
            /// <summary>
            /// HR values are Title Case with spaces, like the early top-level keys.
            /// </summary>
            public const string leave_type = "Leave Type";
            public const string payslip_month = "Payslip Month";
            public const string payslip_year = "Payslip Year";
            public const string note = "Note";
            public const string attachment_name = "Attachment Name";
            public const string leave_balance = "Leave Balance";
            public const string leave_duration = "Leave Duration";
        }

        /// <summary>
        /// Values equal their identifiers, including the capital V in "Video_language".
        /// </summary>
        public static class ILOE
        {
            public const string is_unemployment_ins_card_visible = "is_unemployment_ins_card_visible";
            public const string payment_mode = "payment_mode";
            public const string payment_status = "payment_status";
            public const string Video_language = "Video_language";
            public const string video_duration = "video_duration";
            public const string unemployment_ins_add_emirates_id = "unemployment_ins_add_emirates_id";
            public const string unemployment_ins_validating_emirates_id = "unemployment_ins_validating_emirates_id";
            public const string unemployment_ins_emirates_id_success = "unemployment_ins_emirates_id_success";
            public const string policy_type = "policy_type";
            public const string policy_status = "policy_status";
            public const string toggle_status = "toggle_status";
        }

        public static class InAppRating
        {
            public const string RatingValue = "Rating Value";
            /// <summary>
            /// RatingComment records as just "Comment".
            /// </summary>
            public const string RatingComment = "Comment";
            public const string FeatureType = "Feature Type";
        }

        /// <summary>
        /// UserId and Username are PascalCase while Environment records lowercase as "environment".
        /// </summary>
        public static class Log
        {
            public const string UserId = "UserId";
            public const string Username = "Username";
            public const string Environment = "environment";
        }

        public static class LoginVideo
        {
            public const string total_duration = "total_duration";
            public const string watch_duration = "watch_duration";
            public const string cta_deeplink = "cta_deeplink";
            public const string error = "error";
            public const string video_url = "video_url";
        }

        public static class MobileRecharge
        {
            public const string RechargeType = "RechargeType";
            public const string RechargeProductCode = "RechargeProductCode";
            public const string RatesExperimentCheckGroup = "RatesExperimentCheckGroup";
            public const string RatesExperimentSelectedBundle = "RatesExperimentSelectedBundle";
        }

        /// <summary>
        /// Amount and BeneficiaryCountry repeat the top-level amount and beneficiary_country
        /// strings; the two country-selected values are all lowercase.
        /// </summary>
        public static class MoneyTransfer
        {
            public const string Amount = "Amount";
            public const string BeneficiaryCountry = "Beneficiary Country";
            public const string Nationality = "Nationality";
            public const string Default_country_selected = "default country selected";
            public const string New_country_selected = "new country selected";
            public const string CTA = "CTA";
            public const string StickyButtonVisibility = "Sticky Button Visibility";
            public const string BeneficiaryCount = "Beneficiary Count";

            /// <summary>
            /// Reached through two levels, as EventKey.MoneyTransfer.BankSearch.BankName; all three
            /// values equal the top-level beneficiary_country, bank_name and branch_name strings.
            /// </summary>
            public static class BankSearch
            {
                public const string BeneficiaryCountry = "Beneficiary Country";
                public const string BankName = "Bank Name";
                public const string BranchName = "Branch Name";
            }
        }

        public static class Nol
        {
            /// <summary>
            /// Same value as BillPayments.TransactionStatus, so both features record under one
            /// name.
            /// </summary>
            public const string TransactionStatus = "TransactionStatus";
            public const string Existing_nol_cards_count = "Existing_nol_cards_count";
        }

        public static class OTP
        {
            public const string otp_message = "OTP SMS";
            public const string otp_code = "OTP Code";
            /// <summary>
            /// The recorded name is "Is OTP Valid", whatever the identifier says.
            /// </summary>
            public const string is_otp_numeric = "Is OTP Valid";
        }

        /// <summary>
        /// A subset of the EWA and SalaryAdvance keys, with identical values.
        /// </summary>
        public static class Password
        {
            public const string SecondsWatched = "Seconds Watched";
            public const string Language = "Language";
            public const string SwitchedLanguage = "Switched Language";
        }

        public static class QuickActions
        {
            public const string is_middlenav_visible = "is_middlenav_visible";
            public const string entity_name = "entity_name";
            public const string tag_name = "tag_name";
        }

        public static class SalaryAdvance
        {
            public const string Amount = "Amount";
            public const string Fees = "Fees";
            public const string Total = "Amount taken from next salary";
            public const string AudioTutorialPlaySource = "Played From";
            public const string LabourCardStatus = "Labour Card Status";
            public const string VideoType = "Video Type";
            public const string SecondsWatched = "Seconds Watched";
            public const string Language = "Language";
            public const string SwitchedLanguage = "Switched Language";
            /// <summary>
            /// PlayAgain, No and Yes exist only in this group and have no EWA counterpart.
            /// </summary>
            public const string PlayAgain = "Play again";
            public const string No = "No";
            public const string Yes = "Yes";
        }

        public static class SecuritySmsSubscriptionMigrationKeys
        {
            /// <summary>
            /// The slash, spaces and question mark are all part of the exact name.
            /// </summary>
            public const string VideoScreenOrAreYouSure = "Video screen / Are you sure?";
        }

        public static class Video
        {
            /// <summary>
            /// The recorded name is "Duration (sec)" even though the identifier speaks of the
            /// current position.
            /// </summary>
            public const string CurrentPositionInSeconds = "Duration (sec)";
            public const string TotalDurationInSeconds = "Total Duration (sec)";
            public const string TimeoutReason = "TimeoutReason";
        }

        public static class WesternUnion
        {
            public const string western_union_screen_title = "western_union_screen_title";
            public const string western_union_screen_error_details = "western_union_screen_error_details";
            public const string validation_message = "validation_message";
            public const string is_western_union = "is_western_union";
            /// <summary>
            /// transfer_method is snake_case and differs from C3ToC3.TransferMethod, "Transfer
            /// Method".
            /// </summary>
            public const string transfer_method = "transfer_method";
        }
    }
}
