namespace BelteZo.Localization {
    public partial class Strings {
        
        public static string ILOE_Congratulations_Title {
            get {
                return ResourceManager.GetString("ILOE_Congratulations_Title", resourceCulture);
            }
        }
        
        public static string ILOE_Dashboard_Title {
            get {
                return ResourceManager.GetString("ILOE_Dashboard_Title", resourceCulture);
            }
        }
        
        public static string ILOE_Expiring_Soon {
            get {
                return ResourceManager.GetString("ILOE_Expiring_Soon", resourceCulture);
            }
        }
        
        public static string ILOE_PayInstallment_Now {
            get {
                return ResourceManager.GetString("ILOE_PayInstallment_Now", resourceCulture);
            }
        }
        
        public static string ILOE_PaymentFailed {
            get {
                return ResourceManager.GetString("ILOE_PaymentFailed", resourceCulture);
            }
        }
        
        public static string ILOE_PaymentSuccessful {
            get {
                return ResourceManager.GetString("ILOE_PaymentSuccessful", resourceCulture);
            }
        }
        
        public static string ILOE_Policy_Cancelled {
            get {
                return ResourceManager.GetString("ILOE_Policy_Cancelled", resourceCulture);
            }
        }
        
        public static string ILOE_Policy_Expired {
            get {
                return ResourceManager.GetString("ILOE_Policy_Expired", resourceCulture);
            }
        }
        
        public static string ILOE_Policy_Renewal_Failed_InsufficientBalance {
            get {
                return ResourceManager.GetString("ILOE_Policy_Renewal_Failed_InsufficientBalance", resourceCulture);
            }
        }
        
        public static string ILOE_Policy_Renewal_Failed_NetworkIssue {
            get {
                return ResourceManager.GetString("ILOE_Policy_Renewal_Failed_NetworkIssue", resourceCulture);
            }
        }
        
        public static string ILOE_Policy_Renewal_Failed_Technically {
            get {
                return ResourceManager.GetString("ILOE_Policy_Renewal_Failed_Technically", resourceCulture);
            }
        }
        
        public static string ILOE_Policy_Renewal_Successful {
            get {
                return ResourceManager.GetString("ILOE_Policy_Renewal_Successful", resourceCulture);
            }
        }
        
        public static string ILOE_Policy_Renewal_Successful_TillDate {
            get {
                return ResourceManager.GetString("ILOE_Policy_Renewal_Successful_TillDate", resourceCulture);
            }
        }
        
        public static string ILOE_Policy_RenewalFailed_OnDate {
            get {
                return ResourceManager.GetString("ILOE_Policy_RenewalFailed_OnDate", resourceCulture);
            }
        }
        
        public static string ILOE_Policy_RenewalFailed_Yesterday {
            get {
                return ResourceManager.GetString("ILOE_Policy_RenewalFailed_Yesterday", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_Activate {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_Activate", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_AllYearPaid {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_AllYearPaid", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_AutoPaymentConfirmation {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_AutoPaymentConfirmation", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_AutoPaymentOffConfirmation {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_AutoPaymentOffConfirmation", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_AutoPaymentOnConfirmation {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_AutoPaymentOnConfirmation", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_AutoPaymentSubTitle {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_AutoPaymentSubTitle", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_AutoPaymentTitle {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_AutoPaymentTitle", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_DueDate {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_DueDate", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_InstallmentsCount {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_InstallmentsCount", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_InstallmentsPaid {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_InstallmentsPaid", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_NextBillAmount {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_NextBillAmount", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_OverduePayment {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_OverduePayment", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_PaidInstallmentsCount {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_PaidInstallmentsCount", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_PayManually {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_PayManually", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_PendingInstallment_PayNow {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_PendingInstallment_PayNow", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_PolicyNumber {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_PolicyNumber", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_RemainingAmount {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_RemainingAmount", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_Title {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_Title", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyDetails_UpcomingPayment {
            get {
                return ResourceManager.GetString("ILOE_PolicyDetails_UpcomingPayment", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyStatus_ExpiringSoon_PendingInstallments {
            get {
                return ResourceManager.GetString("ILOE_PolicyStatus_ExpiringSoon_PendingInstallments", resourceCulture);
            }
        }
        
        public static string ILOE_PolicyStatus_ExpiringSoon_RenewNow {
            get {
                return ResourceManager.GetString("ILOE_PolicyStatus_ExpiringSoon_RenewNow", resourceCulture);
            }
        }
        
        public static string ILOE_ProcessingPayment {
            get {
                return ResourceManager.GetString("ILOE_ProcessingPayment", resourceCulture);
            }
        }
        
        public static string ILOE_Renew_Balance_Insufficient {
            get {
                return ResourceManager.GetString("ILOE_Renew_Balance_Insufficient", resourceCulture);
            }
        }
        
        public static string ILOE_Renew_Now {
            get {
                return ResourceManager.GetString("ILOE_Renew_Now", resourceCulture);
            }
        }
        
        public static string ILOE_Renew_Policy_Confirmation {
            get {
                return ResourceManager.GetString("ILOE_Renew_Policy_Confirmation", resourceCulture);
            }
        }
        
        public static string ILOE_SelectPremium {
            get {
                return ResourceManager.GetString("ILOE_SelectPremium", resourceCulture);
            }
        }
        
        public static string ILOE_SelectPremium_AutoPayment_Subtitle {
            get {
                return ResourceManager.GetString("ILOE_SelectPremium_AutoPayment_Subtitle", resourceCulture);
            }
        }
        
        public static string ILOE_SelectPremium_AutoPayment_Title {
            get {
                return ResourceManager.GetString("ILOE_SelectPremium_AutoPayment_Title", resourceCulture);
            }
        }
        
        public static string ILOE_SelectPremium_Full {
            get {
                return ResourceManager.GetString("ILOE_SelectPremium_Full", resourceCulture);
            }
        }
        
        public static string ILOE_SelectPremium_Monthly {
            get {
                return ResourceManager.GetString("ILOE_SelectPremium_Monthly", resourceCulture);
            }
        }
        
        public static string ILOE_SelectPremium_Title {
            get {
                return ResourceManager.GetString("ILOE_SelectPremium_Title", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Description {
            get {
                return ResourceManager.GetString("ILOE_Status_Description", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Description_InsufficientBalance {
            get {
                return ResourceManager.GetString("ILOE_Status_Description_InsufficientBalance", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Description_Pending_1 {
            get {
                return ResourceManager.GetString("ILOE_Status_Description_Pending_1", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Description_Pending_2 {
            get {
                return ResourceManager.GetString("ILOE_Status_Description_Pending_2", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Description_RequestFailed {
            get {
                return ResourceManager.GetString("ILOE_Status_Description_RequestFailed", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Description_WorkerDetailsNotFound {
            get {
                return ResourceManager.GetString("ILOE_Status_Description_WorkerDetailsNotFound", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Info_InsufficientBalance {
            get {
                return ResourceManager.GetString("ILOE_Status_Info_InsufficientBalance", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Info_RequestFailed {
            get {
                return ResourceManager.GetString("ILOE_Status_Info_RequestFailed", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Info_WorkerDetailsNotFound {
            get {
                return ResourceManager.GetString("ILOE_Status_Info_WorkerDetailsNotFound", resourceCulture);
            }
        }
        
        public static string ILOE_Status_SubTitle {
            get {
                return ResourceManager.GetString("ILOE_Status_SubTitle", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Title {
            get {
                return ResourceManager.GetString("ILOE_Status_Title", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Title_Failed {
            get {
                return ResourceManager.GetString("ILOE_Status_Title_Failed", resourceCulture);
            }
        }
        
        public static string ILOE_Status_Title_InsufficientBalance {
            get {
                return ResourceManager.GetString("ILOE_Status_Title_InsufficientBalance", resourceCulture);
            }
        }
        
        public static string ILOE_SuccessMessage {
            get {
                return ResourceManager.GetString("ILOE_SuccessMessage", resourceCulture);
            }
        }
        
        public static string ILOE_Summary_InsufficientBalance {
            get {
                return ResourceManager.GetString("ILOE_Summary_InsufficientBalance", resourceCulture);
            }
        }
        
        public static string ILOE_Summary_PaymentOptionsTitle {
            get {
                return ResourceManager.GetString("ILOE_Summary_PaymentOptionsTitle", resourceCulture);
            }
        }
        
        public static string ILOE_Summary_PayNow {
            get {
                return ResourceManager.GetString("ILOE_Summary_PayNow", resourceCulture);
            }
        }
        
        public static string ILOE_Summary_PremiumAmountTitle {
            get {
                return ResourceManager.GetString("ILOE_Summary_PremiumAmountTitle", resourceCulture);
            }
        }
        
        public static string ILOE_Summary_PremiumAmountVATTitle {
            get {
                return ResourceManager.GetString("ILOE_Summary_PremiumAmountVATTitle", resourceCulture);
            }
        }
        
        public static string ILOE_Summary_TotalAmountTitle {
            get {
                return ResourceManager.GetString("ILOE_Summary_TotalAmountTitle", resourceCulture);
            }
        }
        
        public static string ILOE_Summary_TransactionsFeeTitle {
            get {
                return ResourceManager.GetString("ILOE_Summary_TransactionsFeeTitle", resourceCulture);
            }
        }
        
        public static string ILOE_Summary_VATInfo {
            get {
                return ResourceManager.GetString("ILOE_Summary_VATInfo", resourceCulture);
            }
        }
        
        public static string ILOE_Summary_VATTitle {
            get {
                return ResourceManager.GetString("ILOE_Summary_VATTitle", resourceCulture);
            }
        }
        
        public static string ILOE_ThisMayTakeSomeTime {
            get {
                return ResourceManager.GetString("ILOE_ThisMayTakeSomeTime", resourceCulture);
            }
        }
        
        public static string ILOE_UnemploymentInsurance {
            get {
                return ResourceManager.GetString("ILOE_UnemploymentInsurance", resourceCulture);
            }
        }
        
        public static string ILOE_Video_GetMyInsurance {
            get {
                return ResourceManager.GetString("ILOE_Video_GetMyInsurance", resourceCulture);
            }
        }
        
        public static string ILOE_Video_SwitchToEnglish {
            get {
                return ResourceManager.GetString("ILOE_Video_SwitchToEnglish", resourceCulture);
            }
        }
        
        public static string ILOE_Video_SwitchToHindi {
            get {
                return ResourceManager.GetString("ILOE_Video_SwitchToHindi", resourceCulture);
            }
        }
        
        public static string Im_Ready {
            get {
                return ResourceManager.GetString("Im_Ready", resourceCulture);
            }
        }
        
        public static string InAppRating_BillPayments {
            get {
                return ResourceManager.GetString("InAppRating_BillPayments", resourceCulture);
            }
        }
        
        public static string InAppRating_C3ToC3 {
            get {
                return ResourceManager.GetString("InAppRating_C3ToC3", resourceCulture);
            }
        }
        
        public static string InAppRating_Feedback {
            get {
                return ResourceManager.GetString("InAppRating_Feedback", resourceCulture);
            }
        }
        
        public static string InAppRating_GreenRating_CommentsTitle {
            get {
                return ResourceManager.GetString("InAppRating_GreenRating_CommentsTitle", resourceCulture);
            }
        }
        
        public static string InAppRating_MobileRecharge {
            get {
                return ResourceManager.GetString("InAppRating_MobileRecharge", resourceCulture);
            }
        }
        
        public static string InAppRating_MoneyTransfer {
            get {
                return ResourceManager.GetString("InAppRating_MoneyTransfer", resourceCulture);
            }
        }
        
        public static string InAppRating_OrangeRating_CommentsTitle {
            get {
                return ResourceManager.GetString("InAppRating_OrangeRating_CommentsTitle", resourceCulture);
            }
        }
        
        public static string InAppRating_RateProduct {
            get {
                return ResourceManager.GetString("InAppRating_RateProduct", resourceCulture);
            }
        }
        
        public static string InAppRating_RedRating_CommentsTitle {
            get {
                return ResourceManager.GetString("InAppRating_RedRating_CommentsTitle", resourceCulture);
            }
        }
        
        public static string InAppRating_SalaryAdvance {
            get {
                return ResourceManager.GetString("InAppRating_SalaryAdvance", resourceCulture);
            }
        }
        
        public static string InAppRating_ThankYou {
            get {
                return ResourceManager.GetString("InAppRating_ThankYou", resourceCulture);
            }
        }
        
        public static string IncorrectOtpSmsCode {
            get {
                return ResourceManager.GetString("IncorrectOtpSmsCode", resourceCulture);
            }
        }
        
        public static string InstantBankTransfer {
            get {
                return ResourceManager.GetString("InstantBankTransfer", resourceCulture);
            }
        }
        
        public static string InstantCashPickup {
            get {
                return ResourceManager.GetString("InstantCashPickup", resourceCulture);
            }
        }
        
        public static string International_Recharge {
            get {
                return ResourceManager.GetString("International_Recharge", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_SecretCodeTips {
            get {
                return ResourceManager.GetString("InternationalCallingCard_SecretCodeTips", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_Tip_1 {
            get {
                return ResourceManager.GetString("InternationalCallingCard_Tip_1", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_Tip_2 {
            get {
                return ResourceManager.GetString("InternationalCallingCard_Tip_2", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_Tip_3 {
            get {
                return ResourceManager.GetString("InternationalCallingCard_Tip_3", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_Tip_4 {
            get {
                return ResourceManager.GetString("InternationalCallingCard_Tip_4", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_Tip_5 {
            get {
                return ResourceManager.GetString("InternationalCallingCard_Tip_5", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_Tip_6 {
            get {
                return ResourceManager.GetString("InternationalCallingCard_Tip_6", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_Tip_Number_Five {
            get {
                return ResourceManager.GetString("InternationalCallingCard_Tip_Number_Five", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_Tip_Number_Hello {
            get {
                return ResourceManager.GetString("InternationalCallingCard_Tip_Number_Hello", resourceCulture);
            }
        }
        
        public static string InternationalCallingCard_Tips_Title {
            get {
                return ResourceManager.GetString("InternationalCallingCard_Tips_Title", resourceCulture);
            }
        }
        
        public static string InternationalCallingCardOperators_Description {
            get {
                return ResourceManager.GetString("InternationalCallingCardOperators_Description", resourceCulture);
            }
        }
        
        public static string IntroductivePage_Button_CreateAccount {
            get {
                return ResourceManager.GetString("IntroductivePage_Button_CreateAccount", resourceCulture);
            }
        }
        
        public static string IntroductivePage_Button_Modify {
            get {
                return ResourceManager.GetString("IntroductivePage_Button_Modify", resourceCulture);
            }
        }
        
        public static string IntroductivePage_Title {
            get {
                return ResourceManager.GetString("IntroductivePage_Title", resourceCulture);
            }
        }
        
        public static string InviteFriends {
            get {
                return ResourceManager.GetString("InviteFriends", resourceCulture);
            }
        }
        
        public static string InviteFriendsDescription {
            get {
                return ResourceManager.GetString("InviteFriendsDescription", resourceCulture);
            }
        }
        
        public static string KYC_AddPassport {
            get {
                return ResourceManager.GetString("KYC_AddPassport", resourceCulture);
            }
        }
        
        public static string KYC_Available {
            get {
                return ResourceManager.GetString("KYC_Available", resourceCulture);
            }
        }
        
        public static string KYC_CameraInstructions_Passport {
            get {
                return ResourceManager.GetString("KYC_CameraInstructions_Passport", resourceCulture);
            }
        }
        
        public static string KYC_Front_EmiratesId {
            get {
                return ResourceManager.GetString("KYC_Front_EmiratesId", resourceCulture);
            }
        }
        
        public static string KYC_Front_Passport {
            get {
                return ResourceManager.GetString("KYC_Front_Passport", resourceCulture);
            }
        }
        
        public static string KYC_Help_EmiratesId_1 {
            get {
                return ResourceManager.GetString("KYC_Help_EmiratesId_1", resourceCulture);
            }
        }
        
        public static string KYC_Help_EmiratesId_2 {
            get {
                return ResourceManager.GetString("KYC_Help_EmiratesId_2", resourceCulture);
            }
        }
        
        public static string KYC_Help_EmiratesId_3 {
            get {
                return ResourceManager.GetString("KYC_Help_EmiratesId_3", resourceCulture);
            }
        }
        
        public static string KYC_Help_Passport_1 {
            get {
                return ResourceManager.GetString("KYC_Help_Passport_1", resourceCulture);
            }
        }
        
        public static string KYC_Help_Passport_2 {
            get {
                return ResourceManager.GetString("KYC_Help_Passport_2", resourceCulture);
            }
        }
        
        public static string KYC_IDoNotHaveMyId_Documents {
            get {
                return ResourceManager.GetString("KYC_IDoNotHaveMyId_Documents", resourceCulture);
            }
        }
        
        public static string KYC_IDoNotHaveMyId_EmiratesId {
            get {
                return ResourceManager.GetString("KYC_IDoNotHaveMyId_EmiratesId", resourceCulture);
            }
        }
        
        public static string KYC_IDoNotHaveMyId_Passport {
            get {
                return ResourceManager.GetString("KYC_IDoNotHaveMyId_Passport", resourceCulture);
            }
        }
        
        public static string KYC_IDoNotHaveMyId_passport_not_allowed {
            get {
                return ResourceManager.GetString("KYC_IDoNotHaveMyId_passport_not_allowed", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_Description_1 {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_Description_1", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_Description_2 {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_Description_2", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_Description_3 {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_Description_3", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_Description_4 {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_Description_4", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_Description_EmiratesId_4 {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_Description_EmiratesId_4", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_EmiratesId_Title {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_EmiratesId_Title", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_Help {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_Help", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_Title {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_Title", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_ToolbarTitle_NoEmiratesId {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_ToolbarTitle_NoEmiratesId", resourceCulture);
            }
        }
        
        public static string KYC_IdRequirements_ToolbarTitle_NoPassport {
            get {
                return ResourceManager.GetString("KYC_IdRequirements_ToolbarTitle_NoPassport", resourceCulture);
            }
        }
        
        public static string KYC_Instructions_NotVerified_EmiratesID {
            get {
                return ResourceManager.GetString("KYC_Instructions_NotVerified_EmiratesID", resourceCulture);
            }
        }
        
        public static string KYC_Instructions_Verified_EmiratesID {
            get {
                return ResourceManager.GetString("KYC_Instructions_Verified_EmiratesID", resourceCulture);
            }
        }
        
        public static string KYC_Instructions_Verified_Passport {
            get {
                return ResourceManager.GetString("KYC_Instructions_Verified_Passport", resourceCulture);
            }
        }
        
        public static string KYC_Not_Available {
            get {
                return ResourceManager.GetString("KYC_Not_Available", resourceCulture);
            }
        }
        
        public static string KYC_PassportNumber {
            get {
                return ResourceManager.GetString("KYC_PassportNumber", resourceCulture);
            }
        }
        
        public static string KYC_UpdateEmiratesId {
            get {
                return ResourceManager.GetString("KYC_UpdateEmiratesId", resourceCulture);
            }
        }
        
        public static string KYC_UpdateEmiratesId_NotVerified_Instructions {
            get {
                return ResourceManager.GetString("KYC_UpdateEmiratesId_NotVerified_Instructions", resourceCulture);
            }
        }
        
        public static string Last_Name {
            get {
                return ResourceManager.GetString("Last_Name", resourceCulture);
            }
        }
        
        public static string Last_Name_Example {
            get {
                return ResourceManager.GetString("Last_Name_Example", resourceCulture);
            }
        }
        
        public static string LeaveRequests_AddNote {
            get {
                return ResourceManager.GetString("LeaveRequests_AddNote", resourceCulture);
            }
        }
        
        public static string LeaveRequests_AddNote_Textview {
            get {
                return ResourceManager.GetString("LeaveRequests_AddNote_Textview", resourceCulture);
            }
        }
        
        public static string LeaveRequests_Annual {
            get {
                return ResourceManager.GetString("LeaveRequests_Annual", resourceCulture);
            }
        }
        
        public static string LeaveRequests_Attachment {
            get {
                return ResourceManager.GetString("LeaveRequests_Attachment", resourceCulture);
            }
        }
        
        public static string LeaveRequests_CannotRequestLeaveDesciption {
            get {
                return ResourceManager.GetString("LeaveRequests_CannotRequestLeaveDesciption", resourceCulture);
            }
        }
        
        public static string LeaveRequests_CannotRequestLeaveTitle {
            get {
                return ResourceManager.GetString("LeaveRequests_CannotRequestLeaveTitle", resourceCulture);
            }
        }
        
        public static string LeaveRequests_CardTitle {
            get {
                return ResourceManager.GetString("LeaveRequests_CardTitle", resourceCulture);
            }
        }
        
        public static string LeaveRequests_CheckBalance {
            get {
                return ResourceManager.GetString("LeaveRequests_CheckBalance", resourceCulture);
            }
        }
        
        public static string LeaveRequests_ClicktoUpload {
            get {
                return ResourceManager.GetString("LeaveRequests_ClicktoUpload", resourceCulture);
            }
        }
        
        public static string LeaveRequests_Duration {
            get {
                return ResourceManager.GetString("LeaveRequests_Duration", resourceCulture);
            }
        }
        
        public static string LeaveRequests_EndDate {
            get {
                return ResourceManager.GetString("LeaveRequests_EndDate", resourceCulture);
            }
        }
        
        public static string LeaveRequests_EndDateError {
            get {
                return ResourceManager.GetString("LeaveRequests_EndDateError", resourceCulture);
            }
        }
        
        public static string LeaveRequests_Error {
            get {
                return ResourceManager.GetString("LeaveRequests_Error", resourceCulture);
            }
        }
        
        public static string LeaveRequests_Leave {
            get {
                return ResourceManager.GetString("LeaveRequests_Leave", resourceCulture);
            }
        }
        
        public static string LeaveRequests_LeaveAvailable {
            get {
                return ResourceManager.GetString("LeaveRequests_LeaveAvailable", resourceCulture);
            }
        }
        
        public static string LeaveRequests_LeaveBalanceTitle {
            get {
                return ResourceManager.GetString("LeaveRequests_LeaveBalanceTitle", resourceCulture);
            }
        }
        
        public static string LeaveRequests_LeaveHistory {
            get {
                return ResourceManager.GetString("LeaveRequests_LeaveHistory", resourceCulture);
            }
        }
        
        public static string LeaveRequests_Leaves {
            get {
                return ResourceManager.GetString("LeaveRequests_Leaves", resourceCulture);
            }
        }
        
        public static string LeaveRequests_LeaveType {
            get {
                return ResourceManager.GetString("LeaveRequests_LeaveType", resourceCulture);
            }
        }
        
        public static string LeaveRequests_LeaveTypeError {
            get {
                return ResourceManager.GetString("LeaveRequests_LeaveTypeError", resourceCulture);
            }
        }
        
        public static string LeaveRequests_LeaveTypeTitle {
            get {
                return ResourceManager.GetString("LeaveRequests_LeaveTypeTitle", resourceCulture);
            }
        }
        
        public static string LeaveRequests_MyBalance {
            get {
                return ResourceManager.GetString("LeaveRequests_MyBalance", resourceCulture);
            }
        }
        
        public static string LeaveRequests_NoHistorySubtitle {
            get {
                return ResourceManager.GetString("LeaveRequests_NoHistorySubtitle", resourceCulture);
            }
        }
        
        public static string LeaveRequests_NoHistoryTitle {
            get {
                return ResourceManager.GetString("LeaveRequests_NoHistoryTitle", resourceCulture);
            }
        }
        
        public static string LeaveRequests_NoProfileError {
            get {
                return ResourceManager.GetString("LeaveRequests_NoProfileError", resourceCulture);
            }
        }
        
        public static string LeaveRequests_Note {
            get {
                return ResourceManager.GetString("LeaveRequests_Note", resourceCulture);
            }
        }
        
        public static string LeaveRequests_ProbationError {
            get {
                return ResourceManager.GetString("LeaveRequests_ProbationError", resourceCulture);
            }
        }
        
        public static string LeaveRequests_ProbationError_Title {
            get {
                return ResourceManager.GetString("LeaveRequests_ProbationError_Title", resourceCulture);
            }
        }
        
        public static string LeaveRequests_RequestaLeave {
            get {
                return ResourceManager.GetString("LeaveRequests_RequestaLeave", resourceCulture);
            }
        }
        
        public static string LeaveRequests_RequestLeave {
            get {
                return ResourceManager.GetString("LeaveRequests_RequestLeave", resourceCulture);
            }
        }
        
        public static string LeaveRequests_RequestLeaveButton {
            get {
                return ResourceManager.GetString("LeaveRequests_RequestLeaveButton", resourceCulture);
            }
        }
        
        public static string LeaveRequests_RequestTitle {
            get {
                return ResourceManager.GetString("LeaveRequests_RequestTitle", resourceCulture);
            }
        }
        
        public static string LeaveRequests_SelectStartDateError {
            get {
                return ResourceManager.GetString("LeaveRequests_SelectStartDateError", resourceCulture);
            }
        }
        
        public static string LeaveRequests_Sick {
            get {
                return ResourceManager.GetString("LeaveRequests_Sick", resourceCulture);
            }
        }
        
        public static string LeaveRequests_StartDate {
            get {
                return ResourceManager.GetString("LeaveRequests_StartDate", resourceCulture);
            }
        }
        
        public static string LeaveRequests_StartDateError {
            get {
                return ResourceManager.GetString("LeaveRequests_StartDateError", resourceCulture);
            }
        }
        
        public static string LeaveRequests_SubmitRequest {
            get {
                return ResourceManager.GetString("LeaveRequests_SubmitRequest", resourceCulture);
            }
        }
        
        public static string LeaveRequests_SuccessInstruction {
            get {
                return ResourceManager.GetString("LeaveRequests_SuccessInstruction", resourceCulture);
            }
        }
        
        public static string LeaveRequests_SuccessInstructionTitle {
            get {
                return ResourceManager.GetString("LeaveRequests_SuccessInstructionTitle", resourceCulture);
            }
        }
        
        public static string Local_Recharge {
            get {
                return ResourceManager.GetString("Local_Recharge", resourceCulture);
            }
        }
        
        public static string Local_Recharge_Bundles {
            get {
                return ResourceManager.GetString("Local_Recharge_Bundles", resourceCulture);
            }
        }
        
        public static string Local_Recharge_Credit {
            get {
                return ResourceManager.GetString("Local_Recharge_Credit", resourceCulture);
            }
        }
        
        public static string Local_Recharge_ViewBundles {
            get {
                return ResourceManager.GetString("Local_Recharge_ViewBundles", resourceCulture);
            }
        }
        
        public static string LocalAndInternational {
            get {
                return ResourceManager.GetString("LocalAndInternational", resourceCulture);
            }
        }
        
        public static string LocalCallingCard_SecretCodeTips {
            get {
                return ResourceManager.GetString("LocalCallingCard_SecretCodeTips", resourceCulture);
            }
        }
        
        public static string LocalCallingCard_Status_Redemption_Title {
            get {
                return ResourceManager.GetString("LocalCallingCard_Status_Redemption_Title", resourceCulture);
            }
        }
        
        public static string LocalCallingCard_Tip_1 {
            get {
                return ResourceManager.GetString("LocalCallingCard_Tip_1", resourceCulture);
            }
        }
        
        public static string LocalCallingCard_Tip_3 {
            get {
                return ResourceManager.GetString("LocalCallingCard_Tip_3", resourceCulture);
            }
        }
        
        public static string LocalCallingCard_Virgin_ActivationNumber {
            get {
                return ResourceManager.GetString("LocalCallingCard_Virgin_ActivationNumber", resourceCulture);
            }
        }
    }
}
