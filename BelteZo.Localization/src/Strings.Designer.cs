namespace BelteZo.Localization {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    // この class は StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.Build.Tasks.StronglyTypedResourceBuilder", "15.1.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public partial class Strings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Strings() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("BelteZo.Localization.Strings", typeof(Strings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   すべてについて、現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        ///   この厳密に型指定されたリソース クラスを使用して、このリソース クラスを検索します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static string Account_Number {
            get {
                return ResourceManager.GetString("Account_Number", resourceCulture);
            }
        }
 
        public static string Account_Number_Example_BenefVariant {
            get {
                return ResourceManager.GetString("Account_Number_Example_BenefVariant", resourceCulture);
            }
        }
        
        public static string Account_Number_Example_YourVariant {
            get {
                return ResourceManager.GetString("Account_Number_Example_YourVariant", resourceCulture);
            }
        }
        
        public static string AccountNoOrIBAN {
            get {
                return ResourceManager.GetString("AccountNoOrIBAN", resourceCulture);
            }
        }
        
        public static string AccountNumberOrIBAN {
            get {
                return ResourceManager.GetString("AccountNumberOrIBAN", resourceCulture);
            }
        }
        
        public static string ActivateNewCard_CardDetails_Activated {
            get {
                return ResourceManager.GetString("ActivateNewCard_CardDetails_Activated", resourceCulture);
            }
        }
        
        public static string ActivateNewCard_Congratulations_Description {
            get {
                return ResourceManager.GetString("ActivateNewCard_Congratulations_Description", resourceCulture);
            }
        }
        
        public static string ActivateNewCard_Congratulations_Title {
            get {
                return ResourceManager.GetString("ActivateNewCard_Congratulations_Title", resourceCulture);
            }
        }
        
        public static string ActivateNewCard_Congratulations_ViewNewCardPin {
            get {
                return ResourceManager.GetString("ActivateNewCard_Congratulations_ViewNewCardPin", resourceCulture);
            }
        }
        
        public static string ActivateNewCard_EnterCardNumber_Title {
            get {
                return ResourceManager.GetString("ActivateNewCard_EnterCardNumber_Title", resourceCulture);
            }
        }
        
        public static string Active {
            get {
                return ResourceManager.GetString("Active", resourceCulture);
            }
        }
        
        public static string ActiveInParent {
            get {
                return ResourceManager.GetString("ActiveInParent", resourceCulture);
            }
        }
        
        public static string ActiveInSecurityAlerts {
            get {
                return ResourceManager.GetString("ActiveInSecurityAlerts", resourceCulture);
            }
        }
        
        public static string Add_A_Card_Number_Digits__PlaceHolder {
            get {
                return ResourceManager.GetString("Add_A_Card_Number_Digits__PlaceHolder", resourceCulture);
            }
        }
        
        public static string Add_Emirates_Id {
            get {
                return ResourceManager.GetString("Add_Emirates_Id", resourceCulture);
            }
        }
        
        public static string Add_Your_Uppercase {
            get {
                return ResourceManager.GetString("Add_Your_Uppercase", resourceCulture);
            }
        }
        
        public static string AddBeneficiary {
            get {
                return ResourceManager.GetString("AddBeneficiary", resourceCulture);
            }
        }
        
        public static string AddBeneficiary_Info {
            get {
                return ResourceManager.GetString("AddBeneficiary_Info", resourceCulture);
            }
        }
        
        public static string AddEmailAddress {
            get {
                return ResourceManager.GetString("AddEmailAddress", resourceCulture);
            }
        }
        
        public static string AddEmiratesId_Alert_Button_Text {
            get {
                return ResourceManager.GetString("AddEmiratesId_Alert_Button_Text", resourceCulture);
            }
        }
        
        public static string AddEmiratesId_Alert_Text {
            get {
                return ResourceManager.GetString("AddEmiratesId_Alert_Text", resourceCulture);
            }
        }
        
        public static string AddNewBill {
            get {
                return ResourceManager.GetString("AddNewBill", resourceCulture);
            }
        }
        
        public static string AED {
            get {
                return ResourceManager.GetString("AED", resourceCulture);
            }
        }
        
        public static string AED_501 {
            get {
                return ResourceManager.GetString("AED_501", resourceCulture);
            }
        }
        
        public static string All_Transactions {
            get {
                return ResourceManager.GetString("All_Transactions", resourceCulture);
            }
        }
        
        public static string AllBills {
            get {
                return ResourceManager.GetString("AllBills", resourceCulture);
            }
        }
        
        public static string Always_Check_For {
            get {
                return ResourceManager.GetString("Always_Check_For", resourceCulture);
            }
        }
        
        public static string AmountAED {
            get {
                return ResourceManager.GetString("AmountAED", resourceCulture);
            }
        }
        
        public static string AppUnblock_Congratulations_Subtitle {
            get {
                return ResourceManager.GetString("AppUnblock_Congratulations_Subtitle", resourceCulture);
            }
        }
        
        public static string AppUnblock_ContactUs {
            get {
                return ResourceManager.GetString("AppUnblock_ContactUs", resourceCulture);
            }
        }
        
        public static string AppUnblock_EnterPinTitle {
            get {
                return ResourceManager.GetString("AppUnblock_EnterPinTitle", resourceCulture);
            }
        }
        
        public static string AppUnblock_Ineligible {
            get {
                return ResourceManager.GetString("AppUnblock_Ineligible", resourceCulture);
            }
        }
        
        public static string ATM_Pin {
            get {
                return ResourceManager.GetString("ATM_Pin", resourceCulture);
            }
        }
        
        public static string AtmPin {
            get {
                return ResourceManager.GetString("AtmPin", resourceCulture);
            }
        }
        
        public static string Avoid {
            get {
                return ResourceManager.GetString("Avoid", resourceCulture);
            }
        }
        
        public static string Back {
            get {
                return ResourceManager.GetString("Back", resourceCulture);
            }
        }
        
        public static string Bank_Details {
            get {
                return ResourceManager.GetString("Bank_Details", resourceCulture);
            }
        }

        public static string Bank_Name {
            get {
                return ResourceManager.GetString("Bank_Name", resourceCulture);
            }
        }
        
        public static string BankDetails {
            get {
                return ResourceManager.GetString("BankDetails", resourceCulture);
            }
        }
        
        public static string BankTransfer {
            get {
                return ResourceManager.GetString("BankTransfer", resourceCulture);
            }
        }
        
        public static string Beneficiary {
            get {
                return ResourceManager.GetString("Beneficiary", resourceCulture);
            }
        }
        
        public static string Beneficiary_Delete_Confirm {
            get {
                return ResourceManager.GetString("Beneficiary_Delete_Confirm", resourceCulture);
            }
        }
        
        public static string Beneficiary_Review_Details {
            get {
                return ResourceManager.GetString("Beneficiary_Review_Details", resourceCulture);
            }
        }
        
        public static string Beneficiary_Review_Details_Cashpickup {
            get {
                return ResourceManager.GetString("Beneficiary_Review_Details_Cashpickup", resourceCulture);
            }
        }
        
        public static string Biller {
            get {
                return ResourceManager.GetString("Biller", resourceCulture);
            }
        }
        
        public static string BillPayments {
            get {
                return ResourceManager.GetString("BillPayments", resourceCulture);
            }
        }
        
        public static string BillPayments_AddBiller {
            get {
                return ResourceManager.GetString("BillPayments_AddBiller", resourceCulture);
            }
        }
        
        public static string BillPayments_Amount_Placeholder {
            get {
                return ResourceManager.GetString("BillPayments_Amount_Placeholder", resourceCulture);
            }
        }
        
        public static string BillPayments_Balance {
            get {
                return ResourceManager.GetString("BillPayments_Balance", resourceCulture);
            }
        }
        
        public static string BillPayments_BillerDelete_Confirm {
            get {
                return ResourceManager.GetString("BillPayments_BillerDelete_Confirm", resourceCulture);
            }
        }
        
        public static string BillPayments_BillInProcess {
            get {
                return ResourceManager.GetString("BillPayments_BillInProcess", resourceCulture);
            }
        }
        
        public static string BillPayments_BillInProcessMessage {
            get {
                return ResourceManager.GetString("BillPayments_BillInProcessMessage", resourceCulture);
            }
        }
        
        public static string BillPayments_BillPaid {
            get {
                return ResourceManager.GetString("BillPayments_BillPaid", resourceCulture);
            }
        }
        
        public static string BillPayments_BillPaidMessage {
            get {
                return ResourceManager.GetString("BillPayments_BillPaidMessage", resourceCulture);
            }
        }
        
        public static string BillPayments_BillPaidOn {
            get {
                return ResourceManager.GetString("BillPayments_BillPaidOn", resourceCulture);
            }
        }
        
        public static string BillPayments_BillStatus {
            get {
                return ResourceManager.GetString("BillPayments_BillStatus", resourceCulture);
            }
        }
        
        public static string BillPayments_CardInfo1 {
            get {
                return ResourceManager.GetString("BillPayments_CardInfo1", resourceCulture);
            }
        }
        
        public static string BillPayments_CardInfo2 {
            get {
                return ResourceManager.GetString("BillPayments_CardInfo2", resourceCulture);
            }
        }
        
        public static string BillPayments_CheckAmount {
            get {
                return ResourceManager.GetString("BillPayments_CheckAmount", resourceCulture);
            }
        }
        
        public static string BillPayments_CheckAmount_Instructions {
            get {
                return ResourceManager.GetString("BillPayments_CheckAmount_Instructions", resourceCulture);
            }
        }
        
        public static string BillPayments_CheckAmount_StepWizardTitle {
            get {
                return ResourceManager.GetString("BillPayments_CheckAmount_StepWizardTitle", resourceCulture);
            }
        }
        
        public static string BillPayments_CheckingWithEllipse {
            get {
                return ResourceManager.GetString("BillPayments_CheckingWithEllipse", resourceCulture);
            }
        }
        
        public static string BillPayments_CheckStatus {
            get {
                return ResourceManager.GetString("BillPayments_CheckStatus", resourceCulture);
            }
        }
        
        public static string BillPayments_CountriesLabel {
            get {
                return ResourceManager.GetString("BillPayments_CountriesLabel", resourceCulture);
            }
        }
        
        public static string BillPayments_CountriesNumber {
            get {
                return ResourceManager.GetString("BillPayments_CountriesNumber", resourceCulture);
            }
        }
        
        public static string BillPayments_CurrentBalance {
            get {
                return ResourceManager.GetString("BillPayments_CurrentBalance", resourceCulture);
            }
        }
        
        public static string BillPayments_DeleteBill {
            get {
                return ResourceManager.GetString("BillPayments_DeleteBill", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_AccountNumber {
            get {
                return ResourceManager.GetString("BillPayments_Details_AccountNumber", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_Amount {
            get {
                return ResourceManager.GetString("BillPayments_Details_Amount", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_Biller {
            get {
                return ResourceManager.GetString("BillPayments_Details_Biller", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_BillerInformation {
            get {
                return ResourceManager.GetString("BillPayments_Details_BillerInformation", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_Category {
            get {
                return ResourceManager.GetString("BillPayments_Details_Category", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_Date {
            get {
                return ResourceManager.GetString("BillPayments_Details_Date", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_Enter {
            get {
                return ResourceManager.GetString("BillPayments_Details_Enter", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_Fee {
            get {
                return ResourceManager.GetString("BillPayments_Details_Fee", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_Name {
            get {
                return ResourceManager.GetString("BillPayments_Details_Name", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_Payment {
            get {
                return ResourceManager.GetString("BillPayments_Details_Payment", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_ProviderCharge {
            get {
                return ResourceManager.GetString("BillPayments_Details_ProviderCharge", resourceCulture);
            }
        }
        
        public static string BillPayments_Details_Total {
            get {
                return ResourceManager.GetString("BillPayments_Details_Total", resourceCulture);
            }
        }
        
        public static string BillPayments_EnterAmount_Placeholder {
            get {
                return ResourceManager.GetString("BillPayments_EnterAmount_Placeholder", resourceCulture);
            }
        }
        
        public static string BillPayments_EnterNickname_Placeholder {
            get {
                return ResourceManager.GetString("BillPayments_EnterNickname_Placeholder", resourceCulture);
            }
        }
        
        public static string BillPayments_InvalidBillDetails {
            get {
                return ResourceManager.GetString("BillPayments_InvalidBillDetails", resourceCulture);
            }
        }
        
        public static string BillPayments_LocalBill {
            get {
                return ResourceManager.GetString("BillPayments_LocalBill", resourceCulture);
            }
        }
        
        public static string BillPayments_Nickname_Placeholder {
            get {
                return ResourceManager.GetString("BillPayments_Nickname_Placeholder", resourceCulture);
            }
        }
        
        public static string BillPayments_NoBillersFound {
            get {
                return ResourceManager.GetString("BillPayments_NoBillersFound", resourceCulture);
            }
        }
        
        public static string BillPayments_NoBillersFound_Instructions {
            get {
                return ResourceManager.GetString("BillPayments_NoBillersFound_Instructions", resourceCulture);
            }
        }
        
        public static string BillPayments_NotDue {
            get {
                return ResourceManager.GetString("BillPayments_NotDue", resourceCulture);
            }
        }
        
        public static string BillPayments_Pay {
            get {
                return ResourceManager.GetString("BillPayments_Pay", resourceCulture);
            }
        }
        
        public static string BillPayments_PaymentStatus {
            get {
                return ResourceManager.GetString("BillPayments_PaymentStatus", resourceCulture);
            }
        }
        
        public static string BillPayments_PaymentStatusDetails {
            get {
                return ResourceManager.GetString("BillPayments_PaymentStatusDetails", resourceCulture);
            }
        }
        
        public static string BillPayments_PaymentStatusTitle {
            get {
                return ResourceManager.GetString("BillPayments_PaymentStatusTitle", resourceCulture);
            }
        }
        
        public static string BillPayments_PayNow {
            get {
                return ResourceManager.GetString("BillPayments_PayNow", resourceCulture);
            }
        }
        
        public static string BillPayments_ReviewDetailsText {
            get {
                return ResourceManager.GetString("BillPayments_ReviewDetailsText", resourceCulture);
            }
        }
        
        public static string BillPayments_SelectBiller_Title {
            get {
                return ResourceManager.GetString("BillPayments_SelectBiller_Title", resourceCulture);
            }
        }
        
        public static string BillPayments_SelectCategory_Title {
            get {
                return ResourceManager.GetString("BillPayments_SelectCategory_Title", resourceCulture);
            }
        }
        
        public static string BillPayments_SelectCountry_Title {
            get {
                return ResourceManager.GetString("BillPayments_SelectCountry_Title", resourceCulture);
            }
        }
        
        public static string BillPayments_SelectPackage {
            get {
                return ResourceManager.GetString("BillPayments_SelectPackage", resourceCulture);
            }
        }
        
        public static string BillPayments_SelectProvider_Title {
            get {
                return ResourceManager.GetString("BillPayments_SelectProvider_Title", resourceCulture);
            }
        }
        
        public static string BillPayments_ToPayDetail {
            get {
                return ResourceManager.GetString("BillPayments_ToPayDetail", resourceCulture);
            }
        }
        
        public static string BillPayments_TopUpLimitWithoutEmiratesID {
            get {
                return ResourceManager.GetString("BillPayments_TopUpLimitWithoutEmiratesID", resourceCulture);
            }
        }
        
        public static string BillPayments_TopupNow {
            get {
                return ResourceManager.GetString("BillPayments_TopupNow", resourceCulture);
            }
        }
        
        public static string BillPayments_TopUpNowButtonText {
            get {
                return ResourceManager.GetString("BillPayments_TopUpNowButtonText", resourceCulture);
            }
        }
        
        public static string BillPayments_YouPay {
            get {
                return ResourceManager.GetString("BillPayments_YouPay", resourceCulture);
            }
        }
        
        public static string BillPayments_YourBillPaid {
            get {
                return ResourceManager.GetString("BillPayments_YourBillPaid", resourceCulture);
            }
        }
        
        public static string BillPaymentsWithColon {
            get {
                return ResourceManager.GetString("BillPaymentsWithColon", resourceCulture);
            }
        }
        
        public static string BillStatus {
            get {
                return ResourceManager.GetString("BillStatus", resourceCulture);
            }
        }
        
        public static string BillSummary {
            get {
                return ResourceManager.GetString("BillSummary", resourceCulture);
            }
        }
        
        public static string BiometricLogin_Enable_Title {
            get {
                return ResourceManager.GetString("BiometricLogin_Enable_Title", resourceCulture);
            }
        }
        
        public static string BiometricLogin_EnrollBiometrics_Message {
            get {
                return ResourceManager.GetString("BiometricLogin_EnrollBiometrics_Message", resourceCulture);
            }
        }
        
        public static string BiometricLogin_EnrollBiometrics_Title {
            get {
                return ResourceManager.GetString("BiometricLogin_EnrollBiometrics_Title", resourceCulture);
            }
        }
        
        public static string BiometricLogin_FaceID {
            get {
                return ResourceManager.GetString("BiometricLogin_FaceID", resourceCulture);
            }
        }
        
        public static string BiometricLogin_FaceUnlock {
            get {
                return ResourceManager.GetString("BiometricLogin_FaceUnlock", resourceCulture);
            }
        }
        
        public static string BiometricLogin_Fingerprint {
            get {
                return ResourceManager.GetString("BiometricLogin_Fingerprint", resourceCulture);
            }
        }

        public static string BiometricLogin_InputPassword {
            get {
                return ResourceManager.GetString("BiometricLogin_InputPassword", resourceCulture);
            }
        }

        public static string BiometricLogin_Permission_Title {
            get {
                return ResourceManager.GetString("BiometricLogin_Permission_Title", resourceCulture);
            }
        }

        public static string BiometricLogin_PermissionRequired {
            get {
                return ResourceManager.GetString("BiometricLogin_PermissionRequired", resourceCulture);
            }
        }

        public static string BiometricLogin_PermissionRequired_Message {
            get {
                return ResourceManager.GetString("BiometricLogin_PermissionRequired_Message", resourceCulture);
            }
        }
        
        public static string BiometricLogin_SubTitle {
            get {
                return ResourceManager.GetString("BiometricLogin_SubTitle", resourceCulture);
            }
        }

        public static string BiometricLogin_Title_Android {
            get {
                return ResourceManager.GetString("BiometricLogin_Title_Android", resourceCulture);
            }
        }
        
        public static string BiometricLogin_Title_iOS {
            get {
                return ResourceManager.GetString("BiometricLogin_Title_iOS", resourceCulture);
            }
        }

        public static string BiometricLogin_TouchID {
            get {
                return ResourceManager.GetString("BiometricLogin_TouchID", resourceCulture);
            }
        }
        
        public static string BlackCard {
            get {
                return ResourceManager.GetString("BlackCard", resourceCulture);
            }
        }

        public static string BlockCard_Blocked_Subtitle_1 {
            get {
                return ResourceManager.GetString("BlockCard_Blocked_Subtitle_1", resourceCulture);
            }
        }
        
        public static string BlockCard_Blocked_Subtitle_2 {
            get {
                return ResourceManager.GetString("BlockCard_Blocked_Subtitle_2", resourceCulture);
            }
        }

        public static string BlockCard_ReportTitle {
            get {
                return ResourceManager.GetString("BlockCard_ReportTitle", resourceCulture);
            }
        }

        public static string BlockCard_Title {
            get {
                return ResourceManager.GetString("BlockCard_Title", resourceCulture);
            }
        }
        
        public static string BlockCard_Title_Blocked {
            get {
                return ResourceManager.GetString("BlockCard_Title_Blocked", resourceCulture);
            }
        }

        public static string BlockCard_Title_Requesting {
            get {
                return ResourceManager.GetString("BlockCard_Title_Requesting", resourceCulture);
            }
        }
        
        public static string BlockCard_Unblocked_Subtitle_1 {
            get {
                return ResourceManager.GetString("BlockCard_Unblocked_Subtitle_1", resourceCulture);
            }
        }

        public static string BlockCard_Unblocked_Subtitle_2 {
            get {
                return ResourceManager.GetString("BlockCard_Unblocked_Subtitle_2", resourceCulture);
            }
        }
        
        public static string BlockedBalance_ActivateCard_Description {
            get {
                return ResourceManager.GetString("BlockedBalance_ActivateCard_Description", resourceCulture);
            }
        }
        
        public static string BlockedBalance_BlockedCard {
            get {
                return ResourceManager.GetString("BlockedBalance_BlockedCard", resourceCulture);
            }
        }
        
        public static string BlockedBalance_ValidatingCard_Description {
            get {
                return ResourceManager.GetString("BlockedBalance_ValidatingCard_Description", resourceCulture);
            }
        }
        
        public static string BlueCard {
            get {
                return ResourceManager.GetString("BlueCard", resourceCulture);
            }
        }
        
        public static string BNPL_AddAddressDescription {
            get {
                return ResourceManager.GetString("BNPL_AddAddressDescription", resourceCulture);
            }
        }
        
        public static string BNPL_BuyMobileNow {
            get {
                return ResourceManager.GetString("BNPL_BuyMobileNow", resourceCulture);
            }
        }
        
        public static string BNPL_BuyNow {
            get {
                return ResourceManager.GetString("BNPL_BuyNow", resourceCulture);
            }
        }
        
        public static string BNPL_BuyPhones {
            get {
                return ResourceManager.GetString("BNPL_BuyPhones", resourceCulture);
            }
        }
        
        public static string BNPL_CustomerServiceText {
            get {
                return ResourceManager.GetString("BNPL_CustomerServiceText", resourceCulture);
            }
        }
        
        public static string BNPL_DeliveryAddressText {
            get {
                return ResourceManager.GetString("BNPL_DeliveryAddressText", resourceCulture);
            }
        }

        public static string BNPL_DeliveryForm_Area {
            get {
                return ResourceManager.GetString("BNPL_DeliveryForm_Area", resourceCulture);
            }
        }

        public static string BNPL_DeliveryForm_BuildingNameNo {
            get {
                return ResourceManager.GetString("BNPL_DeliveryForm_BuildingNameNo", resourceCulture);
            }
        }

        public static string BNPL_DeliveryForm_City {
            get {
                return ResourceManager.GetString("BNPL_DeliveryForm_City", resourceCulture);
            }
        }
        
        public static string BNPL_DeliveryForm_EnterDeliveryAddress {
            get {
                return ResourceManager.GetString("BNPL_DeliveryForm_EnterDeliveryAddress", resourceCulture);
            }
        }

        public static string BNPL_DeliveryForm_IDontKnowMyAddress {
            get {
                return ResourceManager.GetString("BNPL_DeliveryForm_IDontKnowMyAddress", resourceCulture);
            }
        }

        public static string BNPL_DeliveryForm_Instruction {
            get {
                return ResourceManager.GetString("BNPL_DeliveryForm_Instruction", resourceCulture);
            }
        }
        
        public static string BNPL_DeliveryForm_OrderID {
            get {
                return ResourceManager.GetString("BNPL_DeliveryForm_OrderID", resourceCulture);
            }
        }

        public static string BNPL_DeliveryForm_OrderSuccessful {
            get {
                return ResourceManager.GetString("BNPL_DeliveryForm_OrderSuccessful", resourceCulture);
            }
        }

        public static string BNPL_DeliveryForm_RoomNoFloorNo {
            get {
                return ResourceManager.GetString("BNPL_DeliveryForm_RoomNoFloorNo", resourceCulture);
            }
        }
        
        public static string BNPL_EnterDeliveryAddressText {
            get {
                return ResourceManager.GetString("BNPL_EnterDeliveryAddressText", resourceCulture);
            }
        }
        
        public static string BNPL_FreeDelivery {
            get {
                return ResourceManager.GetString("BNPL_FreeDelivery", resourceCulture);
            }
        }
        
        public static string BNPL_InstallmentPerMonth {
            get {
                return ResourceManager.GetString("BNPL_InstallmentPerMonth", resourceCulture);
            }
        }
        
        public static string BNPL_NoInterest {
            get {
                return ResourceManager.GetString("BNPL_NoInterest", resourceCulture);
            }
        }
        
        public static string BNPL_OrderDetails {
            get {
                return ResourceManager.GetString("BNPL_OrderDetails", resourceCulture);
            }
        }
        
        public static string BNPL_OrderIDText {
            get {
                return ResourceManager.GetString("BNPL_OrderIDText", resourceCulture);
            }
        }
        
        public static string BNPL_OrderPlacedText {
            get {
                return ResourceManager.GetString("BNPL_OrderPlacedText", resourceCulture);
            }
        }

        public static string BNPL_PayInText {
            get {
                return ResourceManager.GetString("BNPL_PayInText", resourceCulture);
            }
        }
        
        public static string BNPL_PayInXMonths {
            get {
                return ResourceManager.GetString("BNPL_PayInXMonths", resourceCulture);
            }
        }

        public static string BNPL_SelectText {
            get {
                return ResourceManager.GetString("BNPL_SelectText", resourceCulture);
            }
        }

        public static string Branch_Name {
            get {
                return ResourceManager.GetString("Branch_Name", resourceCulture);
            }
        }

        public static string Business_Address {
            get {
                return ResourceManager.GetString("Business_Address", resourceCulture);
            }
        }
        
        public static string QuavoZo_AddNominee_Title {
            get {
                return ResourceManager.GetString("QuavoZo_AddNominee_Title", resourceCulture);
            }
        }
        
        public static string QuavoZo_Claim_Amount_Title {
            get {
                return ResourceManager.GetString("QuavoZo_Claim_Amount_Title", resourceCulture);
            }
        }
        
        public static string QuavoZo_country_selector_all_countries_title {
            get {
                return ResourceManager.GetString("QuavoZo_country_selector_all_countries_title", resourceCulture);
            }
        }
        
        public static string QuavoZo_country_selector_no_results {
            get {
                return ResourceManager.GetString("QuavoZo_country_selector_no_results", resourceCulture);
            }
        }
        
        public static string QuavoZo_country_selector_popular_countries_title {
            get {
                return ResourceManager.GetString("QuavoZo_country_selector_popular_countries_title", resourceCulture);
            }
        }
        
        public static string QuavoZo_Draw_Video_CTA_Title {
            get {
                return ResourceManager.GetString("QuavoZo_Draw_Video_CTA_Title", resourceCulture);
            }
        }
        
        public static string QuavoZo_Enter_FullName_Title {
            get {
                return ResourceManager.GetString("QuavoZo_Enter_FullName_Title", resourceCulture);
            }
        }
        
        public static string QuavoZo_Error_Already_Subscribed {
            get {
                return ResourceManager.GetString("QuavoZo_Error_Already_Subscribed", resourceCulture);
            }
        }

        public static string QuavoZo_Error_Dialog_Message {
            get {
                return ResourceManager.GetString("QuavoZo_Error_Dialog_Message", resourceCulture);
            }
        }

        public static string QuavoZo_Error_Dialog_Title {
            get {
                return ResourceManager.GetString("QuavoZo_Error_Dialog_Title", resourceCulture);
            }
        }

        public static string QuavoZo_Error_Insurance_NomineeAlready_Exists {
            get {
                return ResourceManager.GetString("QuavoZo_Error_Insurance_NomineeAlready_Exists", resourceCulture);
            }
        }
        
        public static string QuavoZo_Error_Nominee_PhoneNumber_NF {
            get {
                return ResourceManager.GetString("QuavoZo_Error_Nominee_PhoneNumber_NF", resourceCulture);
            }
        }
        
        public static string QuavoZo_Error_Subscription_Dialog_Message {
            get {
                return ResourceManager.GetString("QuavoZo_Error_Subscription_Dialog_Message", resourceCulture);
            }
        }
        
        public static string QuavoZo_Invalid_mobile_number_Error_MSG {
            get {
                return ResourceManager.GetString("QuavoZo_Invalid_mobile_number_Error_MSG", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_add_nominee {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_add_nominee", resourceCulture);
            }
        }
        
        public static string QuavoZo_Life_Insurance_Certificate_Download_Successful {
            get {
                return ResourceManager.GetString("QuavoZo_Life_Insurance_Certificate_Download_Successful", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_details_mobile {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_details_mobile", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_details_policy_certificate_title {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_details_policy_certificate_title", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_details_policy_number {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_details_policy_number", resourceCulture);
            }
        }
        
        public static string QuavoZo_Life_Insurance_Download_certificate_to_share {
            get {
                return ResourceManager.GetString("QuavoZo_Life_Insurance_Download_certificate_to_share", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_download_failed {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_download_failed", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_nominee_claim_amount {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_nominee_claim_amount", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_nominee_mobile {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_nominee_mobile", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_nominee_name {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_nominee_name", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_nominee_policy_details {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_nominee_policy_details", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_nominee_relationship {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_nominee_relationship", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_nominee_share {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_nominee_share", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_nominee_update {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_nominee_update", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_policy_status_active {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_policy_status_active", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_policy_status_pending_details {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_policy_status_pending_details", resourceCulture);
            }
        }
        
        public static string QuavoZo_Life_Insurance_Preview_Title {
            get {
                return ResourceManager.GetString("QuavoZo_Life_Insurance_Preview_Title", resourceCulture);
            }
        }
        
        public static string QuavoZo_life_insurance_see_more {
            get {
                return ResourceManager.GetString("QuavoZo_life_insurance_see_more", resourceCulture);
            }
        }
        
        public static string QuavoZo_Life_Insurance_Title {
            get {
                return ResourceManager.GetString("QuavoZo_Life_Insurance_Title", resourceCulture);
            }
        }
    }
}
