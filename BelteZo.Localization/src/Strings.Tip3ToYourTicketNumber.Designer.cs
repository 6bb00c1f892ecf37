namespace BelteZo.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Strings {

        public static string Tip3_Title {
            get {
                return ResourceManager.GetString("Tip3_Title", resourceCulture);
            }
        }
        
        public static string Tip4_Action {
            get {
                return ResourceManager.GetString("Tip4_Action", resourceCulture);
            }
        }
        
        public static string Tip4_Description {
            get {
                return ResourceManager.GetString("Tip4_Description", resourceCulture);
            }
        }
        
        public static string Tip4_Title {
            get {
                return ResourceManager.GetString("Tip4_Title", resourceCulture);
            }
        }
        
        public static string Tip5_Title {
            get {
                return ResourceManager.GetString("Tip5_Title", resourceCulture);
            }
        }
        
        public static string Tips {
            get {
                return ResourceManager.GetString("Tips", resourceCulture);
            }
        }
        
        public static string Tips_RequestNewCard {
            get {
                return ResourceManager.GetString("Tips_RequestNewCard", resourceCulture);
            }
        }
        
        public static string To {
            get {
                return ResourceManager.GetString("To", resourceCulture);
            }
        }
        
        public static string ToActivateYourCard {
            get {
                return ResourceManager.GetString("ToActivateYourCard", resourceCulture);
            }
        }
        
        public static string Transaction_Type {
            get {
                return ResourceManager.GetString("Transaction_Type", resourceCulture);
            }
        }
        
        public static string Transfer {
            get {
                return ResourceManager.GetString("Transfer", resourceCulture);
            }
        }
        
        public static string Transfer_Details_MobileNumber {
            get {
                return ResourceManager.GetString("Transfer_Details_MobileNumber", resourceCulture);
            }
        }
        
        public static string Transfer_Info_When_Rmt_Missing_Pending {
            get {
                return ResourceManager.GetString("Transfer_Info_When_Rmt_Missing_Pending", resourceCulture);
            }
        }
        
        public static string Transfer_Info_When_RMT_Profile_Status_Pending {
            get {
                return ResourceManager.GetString("Transfer_Info_When_RMT_Profile_Status_Pending", resourceCulture);
            }
        }
        
        public static string Transfer_Info_When_Transaction_Pending {
            get {
                return ResourceManager.GetString("Transfer_Info_When_Transaction_Pending", resourceCulture);
            }
        }
        
        public static string Transfer_Purpose {
            get {
                return ResourceManager.GetString("Transfer_Purpose", resourceCulture);
            }
        }
        
        public static string TransferInProcess {
            get {
                return ResourceManager.GetString("TransferInProcess", resourceCulture);
            }
        }
        
        public static string TransferOnTheWay {
            get {
                return ResourceManager.GetString("TransferOnTheWay", resourceCulture);
            }
        }
        
        public static string TransferStatus {
            get {
                return ResourceManager.GetString("TransferStatus", resourceCulture);
            }
        }
        
        public static string TransferSuccessful {
            get {
                return ResourceManager.GetString("TransferSuccessful", resourceCulture);
            }
        }
        
        public static string TryAgainXHours {
            get {
                return ResourceManager.GetString("TryAgainXHours", resourceCulture);
            }
        }
        
        public static string UM_AccountFrozen {
            get {
                return ResourceManager.GetString("UM_AccountFrozen", resourceCulture);
            }
        }
        
        public static string UM_AccountFrozen_Reversed {
            get {
                return ResourceManager.GetString("UM_AccountFrozen_Reversed", resourceCulture);
            }
        }
        
        public static string UM_BeneficiaryAccountClosed {
            get {
                return ResourceManager.GetString("UM_BeneficiaryAccountClosed", resourceCulture);
            }
        }
        
        public static string UM_BeneficiaryAccountClosed_Reversed {
            get {
                return ResourceManager.GetString("UM_BeneficiaryAccountClosed_Reversed", resourceCulture);
            }
        }
        
        public static string UM_BeneficiaryBankDidNotRespond {
            get {
                return ResourceManager.GetString("UM_BeneficiaryBankDidNotRespond", resourceCulture);
            }
        }
        
        public static string UM_BeneficiaryBankDidNotRespond_Reversed {
            get {
                return ResourceManager.GetString("UM_BeneficiaryBankDidNotRespond_Reversed", resourceCulture);
            }
        }
        
        public static string UM_InvalidBeneficiaryAccountNumber {
            get {
                return ResourceManager.GetString("UM_InvalidBeneficiaryAccountNumber", resourceCulture);
            }
        }
        
        public static string UM_InvalidBeneficiaryAccountNumber_Reversed {
            get {
                return ResourceManager.GetString("UM_InvalidBeneficiaryAccountNumber_Reversed", resourceCulture);
            }
        }
        
        public static string UM_InvalidBeneficiaryName {
            get {
                return ResourceManager.GetString("UM_InvalidBeneficiaryName", resourceCulture);
            }
        }
        
        public static string UM_InvalidBeneficiaryName_Reversed {
            get {
                return ResourceManager.GetString("UM_InvalidBeneficiaryName_Reversed", resourceCulture);
            }
        }
        
        public static string UM_InvalidIfscCode {
            get {
                return ResourceManager.GetString("UM_InvalidIfscCode", resourceCulture);
            }
        }
        
        public static string UM_InvalidIfscCode_Reversed {
            get {
                return ResourceManager.GetString("UM_InvalidIfscCode_Reversed", resourceCulture);
            }
        }
        
        public static string UM_StopPaymentDone {
            get {
                return ResourceManager.GetString("UM_StopPaymentDone", resourceCulture);
            }
        }
        
        public static string UM_SuccessfulTransfer {
            get {
                return ResourceManager.GetString("UM_SuccessfulTransfer", resourceCulture);
            }
        }
        
        public static string UM_TransferFailed {
            get {
                return ResourceManager.GetString("UM_TransferFailed", resourceCulture);
            }
        }
        
        public static string UM_TransferFailedInsufficientFunds {
            get {
                return ResourceManager.GetString("UM_TransferFailedInsufficientFunds", resourceCulture);
            }
        }
        
        public static string UM_TransferPending {
            get {
                return ResourceManager.GetString("UM_TransferPending", resourceCulture);
            }
        }
        
        public static string UM_TransferReversed {
            get {
                return ResourceManager.GetString("UM_TransferReversed", resourceCulture);
            }
        }
        
        public static string UM_TransferStarted {
            get {
                return ResourceManager.GetString("UM_TransferStarted", resourceCulture);
            }
        }
        
        public static string UM_WaitingForCorrespondentBankAuthorization {
            get {
                return ResourceManager.GetString("UM_WaitingForCorrespondentBankAuthorization", resourceCulture);
            }
        }
        
        public static string UM_WaitingForSuspiciousTransactionAuthorization {
            get {
                return ResourceManager.GetString("UM_WaitingForSuspiciousTransactionAuthorization", resourceCulture);
            }
        }
        
        public static string UnblockCard_Title {
            get {
                return ResourceManager.GetString("UnblockCard_Title", resourceCulture);
            }
        }
        
        public static string UnblockMyAccount {
            get {
                return ResourceManager.GetString("UnblockMyAccount", resourceCulture);
            }
        }
        
        public static string Understood {
            get {
                return ResourceManager.GetString("Understood", resourceCulture);
            }
        }
        
        public static string UnemployentInsurance_KYC_Add_Instructions {
            get {
                return ResourceManager.GetString("UnemployentInsurance_KYC_Add_Instructions", resourceCulture);
            }
        }
        
        public static string Unsubscribe_Button {
            get {
                return ResourceManager.GetString("Unsubscribe_Button", resourceCulture);
            }
        }
        
        public static string Update_Message {
            get {
                return ResourceManager.GetString("Update_Message", resourceCulture);
            }
        }
        
        public static string Update_Your_Uppercase {
            get {
                return ResourceManager.GetString("Update_Your_Uppercase", resourceCulture);
            }
        }
        
        public static string UpdateEID_FirstDetails {
            get {
                return ResourceManager.GetString("UpdateEID_FirstDetails", resourceCulture);
            }
        }
        
        public static string UpdateEID_SecondDetails {
            get {
                return ResourceManager.GetString("UpdateEID_SecondDetails", resourceCulture);
            }
        }
        
        public static string UpdateEmiratesId_Congratulations_Subtitle {
            get {
                return ResourceManager.GetString("UpdateEmiratesId_Congratulations_Subtitle", resourceCulture);
            }
        }
        
        public static string UpdateMobileNumber {
            get {
                return ResourceManager.GetString("UpdateMobileNumber", resourceCulture);
            }
        }
        
        public static string UpdateMyProfile {
            get {
                return ResourceManager.GetString("UpdateMyProfile", resourceCulture);
            }
        }
        
        public static string UpdatePassport_Congratulations_Subtitle {
            get {
                return ResourceManager.GetString("UpdatePassport_Congratulations_Subtitle", resourceCulture);
            }
        }
        
        public static string UpgradeToSecurityAlerts {
            get {
                return ResourceManager.GetString("UpgradeToSecurityAlerts", resourceCulture);
            }
        }
        
        public static string Upload_Passport {
            get {
                return ResourceManager.GetString("Upload_Passport", resourceCulture);
            }
        }
        
        public static string UserProfile_AddEmailAddress {
            get {
                return ResourceManager.GetString("UserProfile_AddEmailAddress", resourceCulture);
            }
        }
        
        public static string Validating_Card {
            get {
                return ResourceManager.GetString("Validating_Card", resourceCulture);
            }
        }
        
        public static string Validating_Details {
            get {
                return ResourceManager.GetString("Validating_Details", resourceCulture);
            }
        }
        
        public static string Validity {
            get {
                return ResourceManager.GetString("Validity", resourceCulture);
            }
        }
        
        public static string Verifying {
            get {
                return ResourceManager.GetString("Verifying", resourceCulture);
            }
        }
        
        public static string VerifyingWait24Hours {
            get {
                return ResourceManager.GetString("VerifyingWait24Hours", resourceCulture);
            }
        }
        
        public static string View_All {
            get {
                return ResourceManager.GetString("View_All", resourceCulture);
            }
        }
        
        public static string ViewAll {
            get {
                return ResourceManager.GetString("ViewAll", resourceCulture);
            }
        }
        
        public static string ViewAllTransactions {
            get {
                return ResourceManager.GetString("ViewAllTransactions", resourceCulture);
            }
        }
        
        public static string ViewAtmPin {
            get {
                return ResourceManager.GetString("ViewAtmPin", resourceCulture);
            }
        }
        
        public static string ViewCurrentBalance {
            get {
                return ResourceManager.GetString("ViewCurrentBalance", resourceCulture);
            }
        }
        
        public static string ViewDataBundles {
            get {
                return ResourceManager.GetString("ViewDataBundles", resourceCulture);
            }
        }
        
        public static string ViewPin {
            get {
                return ResourceManager.GetString("ViewPin", resourceCulture);
            }
        }
        
        public static string WalletNameValidationMessage {
            get {
                return ResourceManager.GetString("WalletNameValidationMessage", resourceCulture);
            }
        }
        
        public static string WalletPhoneNumberValidationMessage {
            get {
                return ResourceManager.GetString("WalletPhoneNumberValidationMessage", resourceCulture);
            }
        }
        
        public static string WalletProvider {
            get {
                return ResourceManager.GetString("WalletProvider", resourceCulture);
            }
        }
        
        public static string Welcome {
            get {
                return ResourceManager.GetString("Welcome", resourceCulture);
            }
        }
        
        public static string WelcomeBack {
            get {
                return ResourceManager.GetString("WelcomeBack", resourceCulture);
            }
        }
        
        public static string WeNeedYour {
            get {
                return ResourceManager.GetString("WeNeedYour", resourceCulture);
            }
        }
        
        public static string WhatsApp_Add_Us {
            get {
                return ResourceManager.GetString("WhatsApp_Add_Us", resourceCulture);
            }
        }
        
        public static string Whatsapp_Chat {
            get {
                return ResourceManager.GetString("Whatsapp_Chat", resourceCulture);
            }
        }
        
        public static string WhatsApp_Number {
            get {
                return ResourceManager.GetString("WhatsApp_Number", resourceCulture);
            }
        }
        
        public static string WhereSendingMoney {
            get {
                return ResourceManager.GetString("WhereSendingMoney", resourceCulture);
            }
        }
        
        public static string WillNeverAskForThisPin {
            get {
                return ResourceManager.GetString("WillNeverAskForThisPin", resourceCulture);
            }
        }
        
        public static string WU_FinalTransferSummaryTitle {
            get {
                return ResourceManager.GetString("WU_FinalTransferSummaryTitle", resourceCulture);
            }
        }
        
        public static string WU_RateDisclaimerMessage {
            get {
                return ResourceManager.GetString("WU_RateDisclaimerMessage", resourceCulture);
            }
        }
        
        public static string YesContinue {
            get {
                return ResourceManager.GetString("YesContinue", resourceCulture);
            }
        }
        
        public static string You_Are_Done {
            get {
                return ResourceManager.GetString("You_Are_Done", resourceCulture);
            }
        }
        
        public static string Your_Ticket {
            get {
                return ResourceManager.GetString("Your_Ticket", resourceCulture);
            }
        }
        
        public static string Your_Ticket_Number {
            get {
                return ResourceManager.GetString("Your_Ticket_Number", resourceCulture);
            }
        }
    }
}
