namespace BelteZo.Localization {
    public partial class Strings {
        
        public static string LocalRecharge_Recharge_Title {
            get {
                return ResourceManager.GetString("LocalRecharge_Recharge_Title", resourceCulture);
            }
        }
        
        public static string Login {
            get {
                return ResourceManager.GetString("Login", resourceCulture);
            }
        }
        
        public static string Login_ChangeUser {
            get {
                return ResourceManager.GetString("Login_ChangeUser", resourceCulture);
            }
        }
        
        public static string Login_InputPassword_ForgotUsername {
            get {
                return ResourceManager.GetString("Login_InputPassword_ForgotUsername", resourceCulture);
            }
        }
        
        public static string Login_SelectLoginMethod_ForgotOrChangeMobileNumber {
            get {
                return ResourceManager.GetString("Login_SelectLoginMethod_ForgotOrChangeMobileNumber", resourceCulture);
            }
        }
        
        public static string Login_SelectLoginMethod_MobileNumber {
            get {
                return ResourceManager.GetString("Login_SelectLoginMethod_MobileNumber", resourceCulture);
            }
        }
        
        public static string Login_SelectLoginMethod_Username {
            get {
                return ResourceManager.GetString("Login_SelectLoginMethod_Username", resourceCulture);
            }
        }
        
        public static string LogOut {
            get {
                return ResourceManager.GetString("LogOut", resourceCulture);
            }
        }
        
        public static string Loyalty_1FreeTransfer {
            get {
                return ResourceManager.GetString("Loyalty_1FreeTransfer", resourceCulture);
            }
        }
        
        public static string Loyalty_Free {
            get {
                return ResourceManager.GetString("Loyalty_Free", resourceCulture);
            }
        }
        
        public static string Loyalty_FreeTransfer {
            get {
                return ResourceManager.GetString("Loyalty_FreeTransfer", resourceCulture);
            }
        }
        
        public static string Loyalty_MoneyTransferFree {
            get {
                return ResourceManager.GetString("Loyalty_MoneyTransferFree", resourceCulture);
            }
        }
        
        public static string Loyalty_Plus {
            get {
                return ResourceManager.GetString("Loyalty_Plus", resourceCulture);
            }
        }
        
        public static string Loyalty_Progress {
            get {
                return ResourceManager.GetString("Loyalty_Progress", resourceCulture);
            }
        }
        
        public static string Loyalty_Progress_OneLeft {
            get {
                return ResourceManager.GetString("Loyalty_Progress_OneLeft", resourceCulture);
            }
        }
        
        public static string Loyalty_Progress_Reward {
            get {
                return ResourceManager.GetString("Loyalty_Progress_Reward", resourceCulture);
            }
        }
        
        public static string Loyalty_Transfer {
            get {
                return ResourceManager.GetString("Loyalty_Transfer", resourceCulture);
            }
        }
        
        public static string Loyalty_YouGot {
            get {
                return ResourceManager.GetString("Loyalty_YouGot", resourceCulture);
            }
        }
        
        public static string LoyaltyInstructions {
            get {
                return ResourceManager.GetString("LoyaltyInstructions", resourceCulture);
            }
        }
        
        public static string LoyaltyInstructions_AED501 {
            get {
                return ResourceManager.GetString("LoyaltyInstructions_AED501", resourceCulture);
            }
        }
        
        public static string MainMenu_Bills {
            get {
                return ResourceManager.GetString("MainMenu_Bills", resourceCulture);
            }
        }
        
        public static string MainMenu_Home {
            get {
                return ResourceManager.GetString("MainMenu_Home", resourceCulture);
            }
        }
        
        public static string MainMenu_PayBillNow {
            get {
                return ResourceManager.GetString("MainMenu_PayBillNow", resourceCulture);
            }
        }
        
        public static string MainMenu_Rates {
            get {
                return ResourceManager.GetString("MainMenu_Rates", resourceCulture);
            }
        }
        
        public static string MainMenu_Recharge {
            get {
                return ResourceManager.GetString("MainMenu_Recharge", resourceCulture);
            }
        }
        
        public static string MainMenu_SalaryAdvance {
            get {
                return ResourceManager.GetString("MainMenu_SalaryAdvance", resourceCulture);
            }
        }
        
        public static string MainMenu_SendMoney {
            get {
                return ResourceManager.GetString("MainMenu_SendMoney", resourceCulture);
            }
        }
        
        public static string MainMenu_SmsAlerts {
            get {
                return ResourceManager.GetString("MainMenu_SmsAlerts", resourceCulture);
            }
        }
        
        public static string MainMenu_UserProfile {
            get {
                return ResourceManager.GetString("MainMenu_UserProfile", resourceCulture);
            }
        }
        
        public static string Make_Recharge {
            get {
                return ResourceManager.GetString("Make_Recharge", resourceCulture);
            }
        }
        
        public static string Make_Transfer {
            get {
                return ResourceManager.GetString("Make_Transfer", resourceCulture);
            }
        }
        
        public static string MakeSureNobodySeesScreen {
            get {
                return ResourceManager.GetString("MakeSureNobodySeesScreen", resourceCulture);
            }
        }
        
        public static string MakeTransfer {
            get {
                return ResourceManager.GetString("MakeTransfer", resourceCulture);
            }
        }
        
        public static string ManageAlerts {
            get {
                return ResourceManager.GetString("ManageAlerts", resourceCulture);
            }
        }
        
        public static string MaximumAttemptsReached {
            get {
                return ResourceManager.GetString("MaximumAttemptsReached", resourceCulture);
            }
        }
        
        public static string Middle_Name {
            get {
                return ResourceManager.GetString("Middle_Name", resourceCulture);
            }
        }
        
        public static string Middle_Name_Example {
            get {
                return ResourceManager.GetString("Middle_Name_Example", resourceCulture);
            }
        }
        
        public static string MiddleNav_ShowLess {
            get {
                return ResourceManager.GetString("MiddleNav_ShowLess", resourceCulture);
            }
        }
        
        public static string MiddleNav_ShowMore {
            get {
                return ResourceManager.GetString("MiddleNav_ShowMore", resourceCulture);
            }
        }
        
        public static string ML_ChangeLanguage {
            get {
                return ResourceManager.GetString("ML_ChangeLanguage", resourceCulture);
            }
        }
        
        public static string ML_Language {
            get {
                return ResourceManager.GetString("ML_Language", resourceCulture);
            }
        }
        
        public static string ML_SelectLanguage {
            get {
                return ResourceManager.GetString("ML_SelectLanguage", resourceCulture);
            }
        }
        
        public static string ML_SelectVideoLanguage {
            get {
                return ResourceManager.GetString("ML_SelectVideoLanguage", resourceCulture);
            }
        }
        
        public static string Mobile_Recharge_Beneficiaries_Title {
            get {
                return ResourceManager.GetString("Mobile_Recharge_Beneficiaries_Title", resourceCulture);
            }
        }
        
        public static string MobileNumber {
            get {
                return ResourceManager.GetString("MobileNumber", resourceCulture);
            }
        }
        
        public static string MobileOperator_Du {
            get {
                return ResourceManager.GetString("MobileOperator_Du", resourceCulture);
            }
        }
        
        public static string MobileOperator_Etisalat {
            get {
                return ResourceManager.GetString("MobileOperator_Etisalat", resourceCulture);
            }
        }
        
        public static string MobileRecharge {
            get {
                return ResourceManager.GetString("MobileRecharge", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AddBeneficiary_International_MobileNumber_Example {
            get {
                return ResourceManager.GetString("MobileRecharge_AddBeneficiary_International_MobileNumber_Example", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AddBeneficiary_Local_MobileNumber_Example {
            get {
                return ResourceManager.GetString("MobileRecharge_AddBeneficiary_Local_MobileNumber_Example", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AddBeneficiary_MobileNumber {
            get {
                return ResourceManager.GetString("MobileRecharge_AddBeneficiary_MobileNumber", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AddBeneficiary_Name {
            get {
                return ResourceManager.GetString("MobileRecharge_AddBeneficiary_Name", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AddBeneficiary_Name_Example {
            get {
                return ResourceManager.GetString("MobileRecharge_AddBeneficiary_Name_Example", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Applied {
            get {
                return ResourceManager.GetString("MobileRecharge_Applied", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AutomaticRecharges_Bundle_Cancelled {
            get {
                return ResourceManager.GetString("MobileRecharge_AutomaticRecharges_Bundle_Cancelled", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AutomaticRecharges_Bundle_Deactivate {
            get {
                return ResourceManager.GetString("MobileRecharge_AutomaticRecharges_Bundle_Deactivate", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AutomaticRecharges_Bundle_Deactivate_Alert {
            get {
                return ResourceManager.GetString("MobileRecharge_AutomaticRecharges_Bundle_Deactivate_Alert", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AutomaticRecharges_Bundle_Description {
            get {
                return ResourceManager.GetString("MobileRecharge_AutomaticRecharges_Bundle_Description", resourceCulture);
            }
        }
        
        public static string MobileRecharge_AutomaticRecharges_Bundles_Title {
            get {
                return ResourceManager.GetString("MobileRecharge_AutomaticRecharges_Bundles_Title", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Bundle_Deactivate_Cancelled {
            get {
                return ResourceManager.GetString("MobileRecharge_Bundle_Deactivate_Cancelled", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Bundle_Deactivate_Cancelled_Description {
            get {
                return ResourceManager.GetString("MobileRecharge_Bundle_Deactivate_Cancelled_Description", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Bundle_Deactivate_Continue_Button {
            get {
                return ResourceManager.GetString("MobileRecharge_Bundle_Deactivate_Continue_Button", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Bundle_Deactivate_Upcoming_Payment_Description {
            get {
                return ResourceManager.GetString("MobileRecharge_Bundle_Deactivate_Upcoming_Payment_Description", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Bundle_Dont_Deactivate_Button {
            get {
                return ResourceManager.GetString("MobileRecharge_Bundle_Dont_Deactivate_Button", resourceCulture);
            }
        }
        
        public static string MobileRecharge_BundleDetails_Days {
            get {
                return ResourceManager.GetString("MobileRecharge_BundleDetails_Days", resourceCulture);
            }
        }
        
        public static string MobileRecharge_BundleDetails_Price {
            get {
                return ResourceManager.GetString("MobileRecharge_BundleDetails_Price", resourceCulture);
            }
        }
        
        public static string MobileRecharge_BundleDetails_Validity {
            get {
                return ResourceManager.GetString("MobileRecharge_BundleDetails_Validity", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Bundles_Data {
            get {
                return ResourceManager.GetString("MobileRecharge_Bundles_Data", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Bundles_Talktime {
            get {
                return ResourceManager.GetString("MobileRecharge_Bundles_Talktime", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Congratulations_Message {
            get {
                return ResourceManager.GetString("MobileRecharge_Congratulations_Message", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Congratulations_Subtitle {
            get {
                return ResourceManager.GetString("MobileRecharge_Congratulations_Subtitle", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Countries {
            get {
                return ResourceManager.GetString("MobileRecharge_Countries", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_Amount {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_Amount", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_BeneficiaryTitle {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_BeneficiaryTitle", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_Country {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_Country", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_Date {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_Date", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_Fee {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_Fee", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_Name {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_Name", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_Operator {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_Operator", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_RechargeMethod {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_RechargeMethod", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_RechargeTitle {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_RechargeTitle", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_SecretCode {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_SecretCode", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_SelectAmount {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_SelectAmount", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Details_Total {
            get {
                return ResourceManager.GetString("MobileRecharge_Details_Total", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Discount {
            get {
                return ResourceManager.GetString("MobileRecharge_Discount", resourceCulture);
            }
        }
        
        public static string MobileRecharge_EnjoyCheapInternationalCalling {
            get {
                return ResourceManager.GetString("MobileRecharge_EnjoyCheapInternationalCalling", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Failed_Message {
            get {
                return ResourceManager.GetString("MobileRecharge_Failed_Message", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Failed_Subtitle {
            get {
                return ResourceManager.GetString("MobileRecharge_Failed_Subtitle", resourceCulture);
            }
        }
        
        public static string MobileRecharge_free {
            get {
                return ResourceManager.GetString("MobileRecharge_free", resourceCulture);
            }
        }
        
        public static string MobileRecharge_History_Pin {
            get {
                return ResourceManager.GetString("MobileRecharge_History_Pin", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Intl_Title {
            get {
                return ResourceManager.GetString("MobileRecharge_Intl_Title", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Local_Title {
            get {
                return ResourceManager.GetString("MobileRecharge_Local_Title", resourceCulture);
            }
        }
        
        public static string MobileRecharge_LocalCallingCard_Congratulations_Subtitle {
            get {
                return ResourceManager.GetString("MobileRecharge_LocalCallingCard_Congratulations_Subtitle", resourceCulture);
            }
        }
        
        public static string MobileRecharge_ManageAutomaticRecharges_Title {
            get {
                return ResourceManager.GetString("MobileRecharge_ManageAutomaticRecharges_Title", resourceCulture);
            }
        }
        
        public static string MobileRecharge_No_Active_Bundle {
            get {
                return ResourceManager.GetString("MobileRecharge_No_Active_Bundle", resourceCulture);
            }
        }
        
        public static string MobileRecharge_NoHistory_Subtitle {
            get {
                return ResourceManager.GetString("MobileRecharge_NoHistory_Subtitle", resourceCulture);
            }
        }
        
        public static string MobileRecharge_NoHistory_Title {
            get {
                return ResourceManager.GetString("MobileRecharge_NoHistory_Title", resourceCulture);
            }
        }
        
        public static string MobileRecharge_QuickRecharge {
            get {
                return ResourceManager.GetString("MobileRecharge_QuickRecharge", resourceCulture);
            }
        }
        
        public static string MobileRecharge_RatesExperiment_VideoCTA {
            get {
                return ResourceManager.GetString("MobileRecharge_RatesExperiment_VideoCTA", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Recharge {
            get {
                return ResourceManager.GetString("MobileRecharge_Recharge", resourceCulture);
            }
        }
        
        public static string MobileRecharge_RechargeMyNumber {
            get {
                return ResourceManager.GetString("MobileRecharge_RechargeMyNumber", resourceCulture);
            }
        }
        
        public static string MobileRecharge_SecretCodeAccessInstructions {
            get {
                return ResourceManager.GetString("MobileRecharge_SecretCodeAccessInstructions", resourceCulture);
            }
        }
        
        public static string MobileRecharge_SelectBundle {
            get {
                return ResourceManager.GetString("MobileRecharge_SelectBundle", resourceCulture);
            }
        }
        
        public static string MobileRecharge_SelectCredit {
            get {
                return ResourceManager.GetString("MobileRecharge_SelectCredit", resourceCulture);
            }
        }
        
        public static string MobileRecharge_SelectOperator {
            get {
                return ResourceManager.GetString("MobileRecharge_SelectOperator", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Status {
            get {
                return ResourceManager.GetString("MobileRecharge_Status", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Status_RechargeMethod {
            get {
                return ResourceManager.GetString("MobileRecharge_Status_RechargeMethod", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Summary_TheyWillGet {
            get {
                return ResourceManager.GetString("MobileRecharge_Summary_TheyWillGet", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Summary_ValidFor {
            get {
                return ResourceManager.GetString("MobileRecharge_Summary_ValidFor", resourceCulture);
            }
        }
        
        public static string MobileRecharge_Summary_You {
            get {
                return ResourceManager.GetString("MobileRecharge_Summary_You", resourceCulture);
            }
        }
        
        public static string MobileRecharge_TapRechargeNow {
            get {
                return ResourceManager.GetString("MobileRecharge_TapRechargeNow", resourceCulture);
            }
        }
        
        public static string MobileRechargeCardMainTitle {
            get {
                return ResourceManager.GetString("MobileRechargeCardMainTitle", resourceCulture);
            }
        }
        
        public static string MobileRechargeTransferReferralPlaceholder {
            get {
                return ResourceManager.GetString("MobileRechargeTransferReferralPlaceholder", resourceCulture);
            }
        }
        
        public static string MobileRechargeTransferReferralPlaceholderNotMarked {
            get {
                return ResourceManager.GetString("MobileRechargeTransferReferralPlaceholderNotMarked", resourceCulture);
            }
        }
        
        public static string Money_Transfer_Sent {
            get {
                return ResourceManager.GetString("Money_Transfer_Sent", resourceCulture);
            }
        }
        
        public static string MoneyTransfer {
            get {
                return ResourceManager.GetString("MoneyTransfer", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AccountNumberValidation {
            get {
                return ResourceManager.GetString("MoneyTransfer_AccountNumberValidation", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AccountRangeValidation {
            get {
                return ResourceManager.GetString("MoneyTransfer_AccountRangeValidation", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AccountRangeValidation_Pak {
            get {
                return ResourceManager.GetString("MoneyTransfer_AccountRangeValidation_Pak", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AccountSingleNumberValidation {
            get {
                return ResourceManager.GetString("MoneyTransfer_AccountSingleNumberValidation", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AddBeneficiary_Description {
            get {
                return ResourceManager.GetString("MoneyTransfer_AddBeneficiary_Description", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AddBeneficiary_EnterIFSC {
            get {
                return ResourceManager.GetString("MoneyTransfer_AddBeneficiary_EnterIFSC", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AddBeneficiary_ExampleIFSC {
            get {
                return ResourceManager.GetString("MoneyTransfer_AddBeneficiary_ExampleIFSC", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AddBeneficiary_SelectBank {
            get {
                return ResourceManager.GetString("MoneyTransfer_AddBeneficiary_SelectBank", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AddBeneficiary_SelectOption {
            get {
                return ResourceManager.GetString("MoneyTransfer_AddBeneficiary_SelectOption", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_AllCountries {
            get {
                return ResourceManager.GetString("MoneyTransfer_AllCountries", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BankBranch_TitleLabel {
            get {
                return ResourceManager.GetString("MoneyTransfer_BankBranch_TitleLabel", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BankDetials_EnterIFSCCode {
            get {
                return ResourceManager.GetString("MoneyTransfer_BankDetials_EnterIFSCCode", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BankSearch_All_Other_Banks {
            get {
                return ResourceManager.GetString("MoneyTransfer_BankSearch_All_Other_Banks", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BankSearch_Beneficiaries_Bank_Hint {
            get {
                return ResourceManager.GetString("MoneyTransfer_BankSearch_Beneficiaries_Bank_Hint", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BankSearch_Beneficiaries_Branch_Hint {
            get {
                return ResourceManager.GetString("MoneyTransfer_BankSearch_Beneficiaries_Branch_Hint", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BankSearch_For {
            get {
                return ResourceManager.GetString("MoneyTransfer_BankSearch_For", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BankSearch_No_Results {
            get {
                return ResourceManager.GetString("MoneyTransfer_BankSearch_No_Results", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BankSearch_Popular_Banks {
            get {
                return ResourceManager.GetString("MoneyTransfer_BankSearch_Popular_Banks", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BankSearch_TitleLabel {
            get {
                return ResourceManager.GetString("MoneyTransfer_BankSearch_TitleLabel", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BeneficiaryDelayMessage {
            get {
                return ResourceManager.GetString("MoneyTransfer_BeneficiaryDelayMessage", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_BeneficiaryDelayMessage_Cross_PK {
            get {
                return ResourceManager.GetString("MoneyTransfer_BeneficiaryDelayMessage_Cross_PK", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_CashPickUp_Example {
            get {
                return ResourceManager.GetString("MoneyTransfer_CashPickUp_Example", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_DashboardCard_AddEmiratesID {
            get {
                return ResourceManager.GetString("MoneyTransfer_DashboardCard_AddEmiratesID", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_DashboardCard_AddIDwithExistingBeneficiary {
            get {
                return ResourceManager.GetString("MoneyTransfer_DashboardCard_AddIDwithExistingBeneficiary", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_DashboardCard_EmiratesIDPendingApproval {
            get {
                return ResourceManager.GetString("MoneyTransfer_DashboardCard_EmiratesIDPendingApproval", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_DashboardCard_EnterTransferDetails {
            get {
                return ResourceManager.GetString("MoneyTransfer_DashboardCard_EnterTransferDetails", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_DashboardCard_SendMoneyForFree {
            get {
                return ResourceManager.GetString("MoneyTransfer_DashboardCard_SendMoneyForFree", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_DashboardCard_SendMoneyNow {
            get {
                return ResourceManager.GetString("MoneyTransfer_DashboardCard_SendMoneyNow", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_EnterYour_Text {
            get {
                return ResourceManager.GetString("MoneyTransfer_EnterYour_Text", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_Fee {
            get {
                return ResourceManager.GetString("MoneyTransfer_Fee", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_Method_C3_Subtitle {
            get {
                return ResourceManager.GetString("MoneyTransfer_Method_C3_Subtitle", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_Method_International_Subtitle {
            get {
                return ResourceManager.GetString("MoneyTransfer_Method_International_Subtitle", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_PersonalDetails_EnglishKeyboard {
            get {
                return ResourceManager.GetString("MoneyTransfer_PersonalDetails_EnglishKeyboard", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_PopularCountries {
            get {
                return ResourceManager.GetString("MoneyTransfer_PopularCountries", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_Provider {
            get {
                return ResourceManager.GetString("MoneyTransfer_Provider", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_Rate {
            get {
                return ResourceManager.GetString("MoneyTransfer_Rate", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_Select_Text {
            get {
                return ResourceManager.GetString("MoneyTransfer_Select_Text", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_SelectBeneficiary_Subtitle {
            get {
                return ResourceManager.GetString("MoneyTransfer_SelectBeneficiary_Subtitle", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_SelectCountry_Title {
            get {
                return ResourceManager.GetString("MoneyTransfer_SelectCountry_Title", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_SendMoney {
            get {
                return ResourceManager.GetString("MoneyTransfer_SendMoney", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_SendMoneyNow {
            get {
                return ResourceManager.GetString("MoneyTransfer_SendMoneyNow", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_SendNow {
            get {
                return ResourceManager.GetString("MoneyTransfer_SendNow", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_SimpleFee {
            get {
                return ResourceManager.GetString("MoneyTransfer_SimpleFee", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_SimpleRate {
            get {
                return ResourceManager.GetString("MoneyTransfer_SimpleRate", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_TodaysRate {
            get {
                return ResourceManager.GetString("MoneyTransfer_TodaysRate", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_TransferMoneyBanner_Text {
            get {
                return ResourceManager.GetString("MoneyTransfer_TransferMoneyBanner_Text", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_TransferStatusDetails {
            get {
                return ResourceManager.GetString("MoneyTransfer_TransferStatusDetails", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_TransferStatusTitle {
            get {
                return ResourceManager.GetString("MoneyTransfer_TransferStatusTitle", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_Type_C3_Title {
            get {
                return ResourceManager.GetString("MoneyTransfer_Type_C3_Title", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_Type_International_Title {
            get {
                return ResourceManager.GetString("MoneyTransfer_Type_International_Title", resourceCulture);
            }
        }
        
        public static string MoneyTransfer_Wallet {
            get {
                return ResourceManager.GetString("MoneyTransfer_Wallet", resourceCulture);
            }
        }
        
        public static string MoneyTransferCardMainTitle {
            get {
                return ResourceManager.GetString("MoneyTransferCardMainTitle", resourceCulture);
            }
        }
        
        public static string MoneyTransferMethod {
            get {
                return ResourceManager.GetString("MoneyTransferMethod", resourceCulture);
            }
        }
        
        public static string MoneyTransferMethodDetails {
            get {
                return ResourceManager.GetString("MoneyTransferMethodDetails", resourceCulture);
            }
        }
        
        public static string MoneyTransferMethodInfo {
            get {
                return ResourceManager.GetString("MoneyTransferMethodInfo", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_Account {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_Account", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_AccountNumber {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_AccountNumber", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_BankName {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_BankName", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_BranchName {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_BranchName", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_Country {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_Country", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_Date {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_Date", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_Fee {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_Fee", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_Method {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_Method", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_Name {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_Name", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_Nickname {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_Nickname", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_Purpose {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_Purpose", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_Rate {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_Rate", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_ReceiveAmount {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_ReceiveAmount", resourceCulture);
            }
        }
        
        public static string MoneyTransferSummary_ReceiveTime {
            get {
                return ResourceManager.GetString("MoneyTransferSummary_ReceiveTime", resourceCulture);
            }
        }
    }
}
