#pragma warning disable 1591

namespace BelteZo.Droid {
    
    
    public partial class Resource {
        
        public partial class Layout {
            
            // aapt resource value: 0x7f0c0000
            public const int abc_action_bar_title_item = 2131558400;
            
            // aapt resource value: 0x7f0c0001
            public const int abc_action_bar_up_container = 2131558401;
            
            // aapt resource value: 0x7f0c0002
            public const int abc_action_menu_item_layout = 2131558402;
            
            // aapt resource value: 0x7f0c0003
            public const int abc_action_menu_layout = 2131558403;
            
            // aapt resource value: 0x7f0c0004
            public const int abc_action_mode_bar = 2131558404;
            
            // aapt resource value: 0x7f0c0005
            public const int abc_action_mode_close_item_material = 2131558405;
            
            // aapt resource value: 0x7f0c0006
            public const int abc_activity_chooser_view = 2131558406;
            
            // aapt resource value: 0x7f0c0007
            public const int abc_activity_chooser_view_list_item = 2131558407;
            
            // aapt resource value: 0x7f0c0008
            public const int abc_alert_dialog_button_bar_material = 2131558408;
            
            // aapt resource value: 0x7f0c0009
            public const int abc_alert_dialog_material = 2131558409;
            
            // aapt resource value: 0x7f0c000a
            public const int abc_alert_dialog_title_material = 2131558410;
            
            // aapt resource value: 0x7f0c000b
            public const int abc_cascading_menu_item_layout = 2131558411;
            
            // aapt resource value: 0x7f0c000c
            public const int abc_dialog_title_material = 2131558412;
            
            // aapt resource value: 0x7f0c000d
            public const int abc_expanded_menu_layout = 2131558413;
            
            // aapt resource value: 0x7f0c000e
            public const int abc_list_menu_item_checkbox = 2131558414;
            
            // aapt resource value: 0x7f0c000f
            public const int abc_list_menu_item_icon = 2131558415;
            
            // aapt resource value: 0x7f0c0010
            public const int abc_list_menu_item_layout = 2131558416;
            
            // aapt resource value: 0x7f0c0011
            public const int abc_list_menu_item_radio = 2131558417;
            
            // aapt resource value: 0x7f0c0012
            public const int abc_popup_menu_header_item_layout = 2131558418;
            
            // aapt resource value: 0x7f0c0013
            public const int abc_popup_menu_item_layout = 2131558419;
            
            // aapt resource value: 0x7f0c0014
            public const int abc_screen_content_include = 2131558420;
            
            // aapt resource value: 0x7f0c0015
            public const int abc_screen_simple = 2131558421;
            
            // aapt resource value: 0x7f0c0016
            public const int abc_screen_simple_overlay_action_mode = 2131558422;
            
            // aapt resource value: 0x7f0c0017
            public const int abc_screen_toolbar = 2131558423;
            
            // aapt resource value: 0x7f0c0018
            public const int abc_search_dropdown_item_icons_2line = 2131558424;
            
            // aapt resource value: 0x7f0c0019
            public const int abc_search_view = 2131558425;
            
            // aapt resource value: 0x7f0c001a
            public const int abc_select_dialog_material = 2131558426;
            
            // aapt resource value: 0x7f0c001b
            public const int abc_tooltip = 2131558427;
            
            // aapt resource value: 0x7f0c001c
            public const int BlockCardTipCell = 2131558428;
            
            // aapt resource value: 0x7f0c001d
            public const int browser_actions_context_menu_page = 2131558429;
            
            // aapt resource value: 0x7f0c001e
            public const int browser_actions_context_menu_row = 2131558430;
            
            // aapt resource value: 0x7f0c001f
            public const int ButtonWithLRImagesSpinner = 2131558431;
            
            // aapt resource value: 0x7f0c0020
            public const int ButtonWithSpinner = 2131558432;
            
            // aapt resource value: 0x7f0c0021
            public const int C3WebView = 2131558433;
            
            // aapt resource value: 0x7f0c0022
            public const int CarouselCard = 2131558434;
            
            // aapt resource value: 0x7f0c0023
            public const int Cell_AutomaticRecharges_Bundles = 2131558435;
            
            // aapt resource value: 0x7f0c0024
            public const int Cell_Bank = 2131558436;
            
            // aapt resource value: 0x7f0c0025
            public const int Cell_Bank_Header = 2131558437;
            
            // aapt resource value: 0x7f0c0026
            public const int Cell_BankBranch = 2131558438;
            
            // aapt resource value: 0x7f0c0027
            public const int Cell_BillPayment = 2131558439;
            
            // aapt resource value: 0x7f0c0028
            public const int Cell_BillPayment_Biller = 2131558440;
            
            // aapt resource value: 0x7f0c0029
            public const int Cell_BillPayment_Category = 2131558441;
            
            // aapt resource value: 0x7f0c002a
            public const int Cell_BillPayment_Provider = 2131558442;
            
            // aapt resource value: 0x7f0c002b
            public const int Cell_BillPaymentDetail = 2131558443;
            
            // aapt resource value: 0x7f0c002c
            public const int Cell_BillPayments_AddNewBill = 2131558444;
            
            // aapt resource value: 0x7f0c002d
            public const int Cell_BillPayments_BeneficiaryDetail = 2131558445;
            
            // aapt resource value: 0x7f0c002e
            public const int Cell_BillPayments_Country = 2131558446;
            
            // aapt resource value: 0x7f0c002f
            public const int Cell_BillPayments_Packages = 2131558447;
            
            // aapt resource value: 0x7f0c0030
            public const int Cell_BillPayments_SelectPackages = 2131558448;
            
            // aapt resource value: 0x7f0c0031
            public const int Cell_BillPayments_Summary = 2131558449;
            
            // aapt resource value: 0x7f0c0032
            public const int Cell_BNPL_PhoneAttribute_KeepValue = 2131558450;
            
            // aapt resource value: 0x7f0c0033
            public const int cell_quavozo_insurance_policy_details_features = 2131558451;
            
            // aapt resource value: 0x7f0c0034
            public const int Cell_QuavoZo_PhoneCountryPicker = 2131558452;
            
            // aapt resource value: 0x7f0c0035
            public const int cell_quavozo_unsubscribe_features = 2131558453;
            
            // aapt resource value: 0x7f0c0036
            public const int Cell_QuavoZo_ValueProps = 2131558454;
            
            // aapt resource value: 0x7f0c0037
            public const int Cell_QuavoZoCountryPicker_Title = 2131558455;
            
            // aapt resource value: 0x7f0c0038
            public const int Cell_QuavoZoSubscription = 2131558456;
            
            // aapt resource value: 0x7f0c0039
            public const int Cell_CallToAction_Primary = 2131558457;
            
            // aapt resource value: 0x7f0c003a
            public const int Cell_CallToAction_Secondary = 2131558458;
            
            // aapt resource value: 0x7f0c003b
            public const int Cell_CardRenewal_FAQ = 2131558459;
            
            // aapt resource value: 0x7f0c003c
            public const int Cell_CardRenewalStatus_FAQ = 2131558460;
            
            // aapt resource value: 0x7f0c003d
            public const int Cell_CardTransaction = 2131558461;
            
            // aapt resource value: 0x7f0c003e
            public const int Cell_CardType = 2131558462;
            
            // aapt resource value: 0x7f0c003f
            public const int Cell_Country = 2131558463;
            
            // aapt resource value: 0x7f0c0040
            public const int Cell_Dashboard_Card_RepeatTransfer = 2131558464;
            
            // aapt resource value: 0x7f0c0041
            public const int Cell_Dashboard_CardTransaction = 2131558465;
            
            // aapt resource value: 0x7f0c0042
            public const int Cell_Dashboard_QuickAction = 2131558466;
            
            // aapt resource value: 0x7f0c0043
            public const int Cell_DirectTransfer = 2131558467;
            
            // aapt resource value: 0x7f0c0044
            public const int Cell_DirectTransfer_Beneficiary = 2131558468;
            
            // aapt resource value: 0x7f0c0045
            public const int Cell_Donation_Amount = 2131558469;
            
            // aapt resource value: 0x7f0c0046
            public const int Cell_DonationCampaign = 2131558470;
            
            // aapt resource value: 0x7f0c0047
            public const int Cell_EditBeneficiaries = 2131558471;
            
            // aapt resource value: 0x7f0c0048
            public const int Cell_EWA_Requirement = 2131558472;
            
            // aapt resource value: 0x7f0c0049
            public const int Cell_HR_Payslips_Payslip = 2131558473;
            
            // aapt resource value: 0x7f0c004a
            public const int Cell_IdRequirement = 2131558474;
            
            // aapt resource value: 0x7f0c004b
            public const int Cell_ILOE_Old_Policy_Installment = 2131558475;
            
            // aapt resource value: 0x7f0c004c
            public const int Cell_ILOE_PaymentOption = 2131558476;
            
            // aapt resource value: 0x7f0c004d
            public const int Cell_ILOE_Policy_Installment = 2131558477;
            
            // aapt resource value: 0x7f0c004e
            public const int Cell_Input = 2131558478;
            
            // aapt resource value: 0x7f0c004f
            public const int Cell_Input_BeneficiaryField = 2131558479;
            
            // aapt resource value: 0x7f0c0050
            public const int Cell_Input_MobileNumber = 2131558480;
            
            // aapt resource value: 0x7f0c0051
            public const int Cell_Input_NolCardDetail = 2131558481;
            
            // aapt resource value: 0x7f0c0052
            public const int Cell_LeaveRequest = 2131558482;
            
            // aapt resource value: 0x7f0c0053
            public const int Cell_LeaveRequest_SpinnerItems = 2131558483;
            
            // aapt resource value: 0x7f0c0054
            public const int Cell_LeaveRequests_Balance = 2131558484;
            
            // aapt resource value: 0x7f0c0055
            public const int Cell_LifeInsuranceQuavoZo = 2131558485;
            
            // aapt resource value: 0x7f0c0056
            public const int Cell_LifeInsuranceRelationshipPicker = 2131558486;
            
            // aapt resource value: 0x7f0c0057
            public const int Cell_LifeInsuranceResultStatusQuavoZo = 2131558487;
            
            // aapt resource value: 0x7f0c0058
            public const int Cell_LuckyDrawQuavoZo = 2131558488;
            
            // aapt resource value: 0x7f0c0059
            public const int Cell_LuckyDrawCashWinner = 2131558489;
            
            // aapt resource value: 0x7f0c005a
            public const int Cell_LuckyDrawGoldenCoinWinner = 2131558490;
            
            // aapt resource value: 0x7f0c005b
            public const int Cell_MobileRecharge = 2131558491;
            
            // aapt resource value: 0x7f0c005c
            public const int Cell_MobileRecharge_Amount = 2131558492;
            
            // aapt resource value: 0x7f0c005d
            public const int Cell_MobileRecharge_Beneficiary = 2131558493;
            
            // aapt resource value: 0x7f0c005e
            public const int Cell_MobileRecharge_Beneficiary_V2 = 2131558494;
            
            // aapt resource value: 0x7f0c005f
            public const int Cell_MobileRecharge_DataBundle = 2131558495;
            
            // aapt resource value: 0x7f0c0060
            public const int Cell_MobileRecharge_DataBundle_V2 = 2131558496;
            
            // aapt resource value: 0x7f0c0061
            public const int Cell_MobileRecharge_InternationalCallingCard = 2131558497;
            
            // aapt resource value: 0x7f0c0062
            public const int Cell_MobileRecharge_InternationalCallingCards_Operator = 2131558498;
            
            // aapt resource value: 0x7f0c0063
            public const int Cell_MobileRecharge_Method = 2131558499;
            
            // aapt resource value: 0x7f0c0064
            public const int Cell_MobileRecharge_Operator = 2131558500;
            
            // aapt resource value: 0x7f0c0065
            public const int Cell_MobileRecharge_Operator_Selection = 2131558501;
            
            // aapt resource value: 0x7f0c0066
            public const int Cell_MobileRechargeDetail_KeepValue = 2131558502;
            
            // aapt resource value: 0x7f0c0067
            public const int Cell_MoneyTransfer = 2131558503;
            
            // aapt resource value: 0x7f0c0068
            public const int Cell_MoneyTransfer_Beneficiary = 2131558504;
            
            // aapt resource value: 0x7f0c0069
            public const int Cell_MoneyTransfer_List_Item = 2131558505;
            
            // aapt resource value: 0x7f0c006a
            public const int Cell_MoneyTransfer_ListItem = 2131558506;
            
            // aapt resource value: 0x7f0c006b
            public const int Cell_MoneyTransfer_Rate = 2131558507;
            
            // aapt resource value: 0x7f0c006c
            public const int Cell_MoneyTransfer_Reason = 2131558508;
            
            // aapt resource value: 0x7f0c006d
            public const int Cell_MoneyTransfer_SelectionField = 2131558509;
            
            // aapt resource value: 0x7f0c006e
            public const int Cell_MoneyTransfer_Status = 2131558510;
            
            // aapt resource value: 0x7f0c006f
            public const int Cell_MoneyTransfer_TransferMethod = 2131558511;
            
            // aapt resource value: 0x7f0c0070
            public const int Cell_MoneyTransfer_TransferType = 2131558512;
            
            // aapt resource value: 0x7f0c0071
            public const int Cell_MoneyTransferBeneficiaryDetail = 2131558513;
            
            // aapt resource value: 0x7f0c0072
            public const int Cell_MoneyTransferBeneficiaryOption = 2131558514;
            
            // aapt resource value: 0x7f0c0073
            public const int Cell_MoneyTransferDetail_KeepKey = 2131558515;
            
            // aapt resource value: 0x7f0c0074
            public const int Cell_MoneyTransferDetail_KeepValue = 2131558516;
            
            // aapt resource value: 0x7f0c0075
            public const int Cell_Nol_RechargeAmount = 2131558517;
            
            // aapt resource value: 0x7f0c0076
            public const int Cell_Nol_Summary_Details = 2131558518;
            
            // aapt resource value: 0x7f0c0077
            public const int Cell_NolCard = 2131558519;
            
            // aapt resource value: 0x7f0c0078
            public const int Cell_NolCard_AddNewAccount = 2131558520;
            
            // aapt resource value: 0x7f0c0079
            public const int Cell_NolCard_Beneficiaries = 2131558521;
            
            // aapt resource value: 0x7f0c007a
            public const int Cell_NumberedInstructions = 2131558522;
            
            // aapt resource value: 0x7f0c007b
            public const int Cell_OrderSummary_Installments = 2131558523;
            
            // aapt resource value: 0x7f0c007c
            public const int Cell_PdfPage = 2131558524;
            
            // aapt resource value: 0x7f0c007d
            public const int Cell_PhoneList = 2131558525;
            
            // aapt resource value: 0x7f0c007e
            public const int Cell_ProfileSettings = 2131558526;
            
            // aapt resource value: 0x7f0c007f
            public const int Cell_SalaryAdvance_Requirement = 2131558527;
            
            // aapt resource value: 0x7f0c0080
            public const int Cell_Security_SMS_Feature = 2131558528;
            
            // aapt resource value: 0x7f0c0081
            public const int Cell_SelectLanguage = 2131558529;
            
            // aapt resource value: 0x7f0c0082
            public const int Cell_Separator = 2131558530;
            
            // aapt resource value: 0x7f0c0083
            public const int Cell_Subscription = 2131558531;
            
            // aapt resource value: 0x7f0c0084
            public const int Cell_SubscriptionFeature = 2131558532;
            
            // aapt resource value: 0x7f0c0085
            public const int com_facebook_activity_layout = 2131558533;
            
            // aapt resource value: 0x7f0c0086
            public const int com_facebook_device_auth_dialog_fragment = 2131558534;
            
            // aapt resource value: 0x7f0c0087
            public const int com_facebook_login_fragment = 2131558535;
            
            // aapt resource value: 0x7f0c0088
            public const int com_facebook_smart_device_dialog_fragment = 2131558536;
            
            // aapt resource value: 0x7f0c0089
            public const int com_facebook_tooltip_bubble = 2131558537;
            
            // aapt resource value: 0x7f0c008a
            public const int Controls_C3VideoPlayer = 2131558538;
            
            // aapt resource value: 0x7f0c008b
            public const int Controls_C3ViewPagerTabLayout = 2131558539;
            
            // aapt resource value: 0x7f0c008c
            public const int Controls_EditTextWithFloatingHint = 2131558540;
            
            // aapt resource value: 0x7f0c008d
            public const int Controls_PopupMenu = 2131558541;
            
            // aapt resource value: 0x7f0c008e
            public const int Controls_ReferralProgramProgressView = 2131558542;
            
            // aapt resource value: 0x7f0c008f
            public const int controls_video_controller = 2131558543;
            
            // aapt resource value: 0x7f0c0090
            public const int Core_AddBeneficiary_BankAccount = 2131558544;
            
            // aapt resource value: 0x7f0c0091
            public const int Core_AddBeneficiary_PersonalDetails = 2131558545;
            
            // aapt resource value: 0x7f0c0092
            public const int Core_AddBeneficiary_SelectBank = 2131558546;
            
            // aapt resource value: 0x7f0c0093
            public const int Core_AppUnblockMaxAttempts = 2131558547;
            
            // aapt resource value: 0x7f0c0094
            public const int Core_AutomaticRechargesBundles = 2131558548;
            
            // aapt resource value: 0x7f0c0095
            public const int Core_BillPayments_AllBillsFragment = 2131558549;
            
            // aapt resource value: 0x7f0c0096
            public const int Core_BillPayments_BillerDetail = 2131558550;
            
            // aapt resource value: 0x7f0c0097
            public const int Core_BillPayments_BillerReview = 2131558551;
            
            // aapt resource value: 0x7f0c0098
            public const int Core_BillPayments_BillStatus = 2131558552;
            
            // aapt resource value: 0x7f0c0099
            public const int Core_BillPayments_BillStatusDetails = 2131558553;
            
            // aapt resource value: 0x7f0c009a
            public const int Core_BillPayments_BillSummary = 2131558554;
            
            // aapt resource value: 0x7f0c009b
            public const int Core_BillPayments_CountrySelection = 2131558555;
            
            // aapt resource value: 0x7f0c009c
            public const int Core_BillPayments_InputAmount = 2131558556;
            
            // aapt resource value: 0x7f0c009d
            public const int Core_BillPayments_Main = 2131558557;
            
            // aapt resource value: 0x7f0c009e
            public const int Core_BillPayments_Packages = 2131558558;
            
            // aapt resource value: 0x7f0c009f
            public const int Core_BillPayments_SelectCategory = 2131558559;
            
            // aapt resource value: 0x7f0c00a0
            public const int Core_BillPayments_SelectProvider = 2131558560;
            
            // aapt resource value: 0x7f0c00a1
            public const int Core_BiometricLogin_DeviceConfirmation = 2131558561;
            
            // aapt resource value: 0x7f0c00a2
            public const int Core_BiometricLoginPermission = 2131558562;
            
            // aapt resource value: 0x7f0c00a3
            public const int Core_BlockCard = 2131558563;
            
            // aapt resource value: 0x7f0c00a4
            public const int Core_BNPL_DeliveryForm = 2131558564;
            
            // aapt resource value: 0x7f0c00a5
            public const int Core_BNPL_OrderSuccessful = 2131558565;
            
            // aapt resource value: 0x7f0c00a6
            public const int Core_BNPL_OrderSummary = 2131558566;
            
            // aapt resource value: 0x7f0c00a7
            public const int Core_BNPL_PhoneList = 2131558567;
            
            // aapt resource value: 0x7f0c00a8
            public const int Core_BottomSheet = 2131558568;
            
            // aapt resource value: 0x7f0c00a9
            public const int Core_QuavoZo_Congratulations = 2131558569;
            
            // aapt resource value: 0x7f0c00aa
            public const int Core_QuavoZo_CountryPicker = 2131558570;
            
            // aapt resource value: 0x7f0c00ab
            public const int Core_QuavoZo_Generic_Video_Screen = 2131558571;
            
            // aapt resource value: 0x7f0c00ac
            public const int Core_QuavoZo_Unsubscribe = 2131558572;
            
            // aapt resource value: 0x7f0c00ad
            public const int Core_QuavoZoOnBoardingVideoHelper = 2131558573;
            
            // aapt resource value: 0x7f0c00ae
            public const int Core_QuavoZoUnsubscribeStatus = 2131558574;
            
            // aapt resource value: 0x7f0c00af
            public const int Core_QuavoZoUnsubscribeVideoHelper = 2131558575;
            
            // aapt resource value: 0x7f0c00b0
            public const int Core_QuavoZoValueProp = 2131558576;
            
            // aapt resource value: 0x7f0c00b1
            public const int Core_QuavoZoVideoHelper = 2131558577;
            
            // aapt resource value: 0x7f0c00b2
            public const int Core_CameraFrontConfirmation = 2131558578;
            
            // aapt resource value: 0x7f0c00b3
            public const int Core_CameraXActivity = 2131558579;
            
            // aapt resource value: 0x7f0c00b4
            public const int Core_CameraXSelfieActivity = 2131558580;
            
            // aapt resource value: 0x7f0c00b5
            public const int Core_CardNumber = 2131558581;
            
            // aapt resource value: 0x7f0c00b6
            public const int Core_CardRenewal_FAQ = 2131558582;
            
            // aapt resource value: 0x7f0c00b7
            public const int Core_CardSecurityCode = 2131558583;
            
            // aapt resource value: 0x7f0c00b8
            public const int Core_CheckUserData = 2131558584;
            
            // aapt resource value: 0x7f0c00b9
            public const int Core_ContactUs = 2131558585;
            
            // aapt resource value: 0x7f0c00ba
            public const int Core_CountrySelection = 2131558586;
            
            // aapt resource value: 0x7f0c00bb
            public const int Core_Dashboard = 2131558587;
            
            // aapt resource value: 0x7f0c00bc
            public const int Core_Deactivate_RechargeBundle_Video = 2131558588;
            
            // aapt resource value: 0x7f0c00bd
            public const int Core_DeepLinking = 2131558589;
            
            // aapt resource value: 0x7f0c00be
            public const int Core_DeviceBinding_VideoHelper = 2131558590;
            
            // aapt resource value: 0x7f0c00bf
            public const int Core_DirectTransfer_Amount = 2131558591;
            
            // aapt resource value: 0x7f0c00c0
            public const int Core_DirectTransfer_BeneficiariesFragment = 2131558592;
            
            // aapt resource value: 0x7f0c00c1
            public const int Core_DirectTransfer_Details = 2131558593;
            
            // aapt resource value: 0x7f0c00c2
            public const int Core_DonationCampaigns = 2131558594;
            
            // aapt resource value: 0x7f0c00c3
            public const int Core_EditBeneficiaries = 2131558595;
            
            // aapt resource value: 0x7f0c00c4
            public const int Core_EditBeneficiaries_MobileRecharge = 2131558596;
            
            // aapt resource value: 0x7f0c00c5
            public const int Core_EditBeneficiaries_MoneyTransfer = 2131558597;
            
            // aapt resource value: 0x7f0c00c6
            public const int Core_Email = 2131558598;
            
            // aapt resource value: 0x7f0c00c7
            public const int Core_EnterAtmPinNumber = 2131558599;
            
            // aapt resource value: 0x7f0c00c8
            public const int Core_EnterDonationAmount = 2131558600;
            
            // aapt resource value: 0x7f0c00c9
            public const int Core_EWA_Amount = 2131558601;
            
            // aapt resource value: 0x7f0c00ca
            public const int Core_EWA_Congratulations = 2131558602;
            
            // aapt resource value: 0x7f0c00cb
            public const int Core_EWA_EligibilityCheck = 2131558603;
            
            // aapt resource value: 0x7f0c00cc
            public const int Core_EWA_EligibilityCheckResult = 2131558604;
            
            // aapt resource value: 0x7f0c00cd
            public const int Core_EWA_Requirements = 2131558605;
            
            // aapt resource value: 0x7f0c00ce
            public const int Core_EWA_Summary = 2131558606;
            
            // aapt resource value: 0x7f0c00cf
            public const int Core_Ewa_TnC = 2131558607;
            
            // aapt resource value: 0x7f0c00d0
            public const int Core_EWA_Video = 2131558608;
            
            // aapt resource value: 0x7f0c00d1
            public const int Core_FeesAndCharges = 2131558609;
            
            // aapt resource value: 0x7f0c00d2
            public const int Core_FreeTransfer_Video = 2131558610;
            
            // aapt resource value: 0x7f0c00d3
            public const int Core_GoldIncentive_Video = 2131558611;
            
            // aapt resource value: 0x7f0c00d4
            public const int Core_HR_Payslips_NotSubscribed = 2131558612;
            
            // aapt resource value: 0x7f0c00d5
            public const int Core_HR_Payslips_Payslips = 2131558613;
            
            // aapt resource value: 0x7f0c00d6
            public const int Core_HR_Payslips_Preview = 2131558614;
            
            // aapt resource value: 0x7f0c00d7
            public const int Core_IdPhotoBack = 2131558615;
            
            // aapt resource value: 0x7f0c00d8
            public const int Core_IdPhotoFront = 2131558616;
            
            // aapt resource value: 0x7f0c00d9
            public const int Core_IdPhotoHelp = 2131558617;
            
            // aapt resource value: 0x7f0c00da
            public const int Core_IdRequirements = 2131558618;
            
            // aapt resource value: 0x7f0c00db
            public const int Core_ILOE_Old_PolicyDetails = 2131558619;
            
            // aapt resource value: 0x7f0c00dc
            public const int Core_ILOE_Policy_Status = 2131558620;
            
            // aapt resource value: 0x7f0c00dd
            public const int Core_ILOE_PolicyDetails = 2131558621;
            
            // aapt resource value: 0x7f0c00de
            public const int Core_ILOE_Renewal_Result = 2131558622;
            
            // aapt resource value: 0x7f0c00df
            public const int Core_ILOE_Renewal_Status = 2131558623;
            
            // aapt resource value: 0x7f0c00e0
            public const int Core_ILOE_SelectPremium = 2131558624;
            
            // aapt resource value: 0x7f0c00e1
            public const int Core_ILOE_Summary = 2131558625;
            
            // aapt resource value: 0x7f0c00e2
            public const int Core_ILOEVideo = 2131558626;
            
            // aapt resource value: 0x7f0c00e3
            public const int Core_InAppRating = 2131558627;
            
            // aapt resource value: 0x7f0c00e4
            public const int Core_InfoScreen = 2131558628;
            
            // aapt resource value: 0x7f0c00e5
            public const int Core_IntroductiveFragment = 2131558629;
            
            // aapt resource value: 0x7f0c00e6
            public const int Core_IntroductivePage = 2131558630;
            
            // aapt resource value: 0x7f0c00e7
            public const int Core_LeaveRequest_NotSubscribedUser = 2131558631;
            
            // aapt resource value: 0x7f0c00e8
            public const int Core_LeaveRequests_Balance = 2131558632;
            
            // aapt resource value: 0x7f0c00e9
            public const int Core_LeaveRequests_History = 2131558633;
            
            // aapt resource value: 0x7f0c00ea
            public const int Core_LeaveRequests_NewRequest = 2131558634;
            
            // aapt resource value: 0x7f0c00eb
            public const int Core_LeaveRequestsMain = 2131558635;
            
            // aapt resource value: 0x7f0c00ec
            public const int Core_LifeInsuranceAddNomineeQuavoZo = 2131558636;
            
            // aapt resource value: 0x7f0c00ed
            public const int Core_LifeInsuranceRelationshipPickerQuavoZo = 2131558637;
            
            // aapt resource value: 0x7f0c00ee
            public const int Core_LifeInsuranceResultStatusQuavoZo = 2131558638;
            
            // aapt resource value: 0x7f0c00ef
            public const int Core_Login = 2131558639;
            
            // aapt resource value: 0x7f0c00f0
            public const int Core_Login_Video = 2131558640;
            
            // aapt resource value: 0x7f0c00f1
            public const int Core_LuckyDrawWinnerQuavoZo = 2131558641;
            
            // aapt resource value: 0x7f0c00f2
            public const int Core_MobileRecharge_AutoRenewal_Video = 2131558642;
            
            // aapt resource value: 0x7f0c00f3
            public const int Core_MobileRecharge_Beneficiaries = 2131558643;
            
            // aapt resource value: 0x7f0c00f4
            public const int Core_MobileRecharge_Beneficiaries_V2 = 2131558644;
            
            // aapt resource value: 0x7f0c00f5
            public const int Core_MobileRecharge_OperatorSelection = 2131558645;
            
            // aapt resource value: 0x7f0c00f6
            public const int Core_MobileRecharge_RatesExperiment_Video = 2131558646;
            
            // aapt resource value: 0x7f0c00f7
            public const int Core_MoneyTransfer = 2131558647;
            
            // aapt resource value: 0x7f0c00f8
            public const int Core_MoneyTransfer_Beneficiary_BankAccount = 2131558648;
            
            // aapt resource value: 0x7f0c00f9
            public const int Core_MoneyTransfer_Beneficiary_BankDetails = 2131558649;
            
            // aapt resource value: 0x7f0c00fa
            public const int Core_MoneyTransfer_Beneficiary_Review = 2131558650;
            
            // aapt resource value: 0x7f0c00fb
            public const int Core_MoneyTransfer_BeneficiaryDetails = 2131558651;
            
            // aapt resource value: 0x7f0c00fc
            public const int Core_MoneyTransfer_BeneficiarySelectOption = 2131558652;
            
            // aapt resource value: 0x7f0c00fd
            public const int Core_MoneyTransfer_Cash_Pickup_Info = 2131558653;
            
            // aapt resource value: 0x7f0c00fe
            public const int Core_MoneyTransfer_Details = 2131558654;
            
            // aapt resource value: 0x7f0c00ff
            public const int Core_MoneyTransfer_FraudWarningMessage = 2131558655;
            
            // aapt resource value: 0x7f0c0100
            public const int Core_MoneyTransfer_GoldTicketScreen = 2131558656;
            
            // aapt resource value: 0x7f0c0101
            public const int Core_MoneyTransfer_GuidedWalkthrough_Banner = 2131558657;
            
            // aapt resource value: 0x7f0c0102
            public const int Core_MoneyTransfer_History = 2131558658;
            
            // aapt resource value: 0x7f0c0103
            public const int Core_MoneyTransfer_InfoScreen = 2131558659;
            
            // aapt resource value: 0x7f0c0104
            public const int Core_MoneyTransfer_LoyaltyReferralProgram = 2131558660;
            
            // aapt resource value: 0x7f0c0105
            public const int Core_MoneyTransfer_LoyaltyStatus = 2131558661;
            
            // aapt resource value: 0x7f0c0106
            public const int Core_MoneyTransfer_Rates = 2131558662;
            
            // aapt resource value: 0x7f0c0107
            public const int Core_MoneyTransfer_Reasons = 2131558663;
            
            // aapt resource value: 0x7f0c0108
            public const int Core_MoneyTransfer_SearchBank = 2131558664;
            
            // aapt resource value: 0x7f0c0109
            public const int Core_MoneyTransfer_SearchBankBranch = 2131558665;
            
            // aapt resource value: 0x7f0c010a
            public const int Core_MoneyTransfer_SelectMethod = 2131558666;
            
            // aapt resource value: 0x7f0c010b
            public const int Core_MoneyTransfer_SelectRate = 2131558667;
            
            // aapt resource value: 0x7f0c010c
            public const int Core_MoneyTransfer_SendMoneyFragment = 2131558668;
            
            // aapt resource value: 0x7f0c010d
            public const int Core_MoneyTransfer_SpinWheel = 2131558669;
            
            // aapt resource value: 0x7f0c010e
            public const int Core_MoneyTransfer_Summary = 2131558670;
            
            // aapt resource value: 0x7f0c010f
            public const int Core_MoneyTransferAcquisition_GoldTicket = 2131558671;
            
            // aapt resource value: 0x7f0c0110
            public const int Core_MoneyTransferCountrySelection = 2131558672;
            
            // aapt resource value: 0x7f0c0111
            public const int Core_MoneyTransferRateSendMoney = 2131558673;
            
            // aapt resource value: 0x7f0c0112
            public const int Core_Nol_NolCardRechargePackages = 2131558674;
            
            // aapt resource value: 0x7f0c0113
            public const int Core_Nol_NolCardStatus = 2131558675;
            
            // aapt resource value: 0x7f0c0114
            public const int Core_Nol_RechargeStatus = 2131558676;
            
            // aapt resource value: 0x7f0c0115
            public const int Core_Nol_VideoTips = 2131558677;
            
            // aapt resource value: 0x7f0c0116
            public const int Core_NolCard_Detail = 2131558678;
            
            // aapt resource value: 0x7f0c0117
            public const int Core_NolCard_Main = 2131558679;
            
            // aapt resource value: 0x7f0c0118
            public const int Core_NolCard_NolFragment = 2131558680;
            
            // aapt resource value: 0x7f0c0119
            public const int Core_NolCard_Summary = 2131558681;
            
            // aapt resource value: 0x7f0c011a
            public const int Core_NomineePolicyDetails = 2131558682;
            
            // aapt resource value: 0x7f0c011b
            public const int Core_Number = 2131558683;
            
            // aapt resource value: 0x7f0c011c
            public const int Core_OnboardingActivity = 2131558684;
            
            // aapt resource value: 0x7f0c011d
            public const int Core_OnboardingQuavoZo = 2131558685;
            
            // aapt resource value: 0x7f0c011e
            public const int Core_OnboardingFragment = 2131558686;
            
            // aapt resource value: 0x7f0c011f
            public const int Core_OnlinePurchaseLimits = 2131558687;
            
            // aapt resource value: 0x7f0c0120
            public const int Core_OTPCode = 2131558688;
            
            // aapt resource value: 0x7f0c0121
            public const int Core_Password = 2131558689;
            
            // aapt resource value: 0x7f0c0122
            public const int Core_Password_Video = 2131558690;
            
            // aapt resource value: 0x7f0c0123
            public const int Core_PhoneNumber = 2131558691;
            
            // aapt resource value: 0x7f0c0124
            public const int Core_PinNumber = 2131558692;
            
            // aapt resource value: 0x7f0c0125
            public const int Core_PinRevealCongratulations = 2131558693;
            
            // aapt resource value: 0x7f0c0126
            public const int Core_PinRevealRequirementsActivity = 2131558694;
            
            // aapt resource value: 0x7f0c0127
            public const int Core_PinRevealTryAgainActivity = 2131558695;
            
            // aapt resource value: 0x7f0c0128
            public const int Core_Prepare_SignUp = 2131558696;
            
            // aapt resource value: 0x7f0c0129
            public const int Core_ProcessingNewCard_Activation = 2131558697;
            
            // aapt resource value: 0x7f0c012a
            public const int Core_Profile = 2131558698;
            
            // aapt resource value: 0x7f0c012b
            public const int Core_ReferralProgram_Banner = 2131558699;
            
            // aapt resource value: 0x7f0c012c
            public const int Core_ReferralProgram_Invite = 2131558700;
            
            // aapt resource value: 0x7f0c012d
            public const int Core_RequestCard = 2131558701;
            
            // aapt resource value: 0x7f0c012e
            public const int Core_SalaryAdvance_AECB = 2131558702;
            
            // aapt resource value: 0x7f0c012f
            public const int Core_SalaryAdvance_Amount = 2131558703;
            
            // aapt resource value: 0x7f0c0130
            public const int Core_SalaryAdvance_Congratulations = 2131558704;
            
            // aapt resource value: 0x7f0c0131
            public const int Core_SalaryAdvance_EligibilityCheck = 2131558705;
            
            // aapt resource value: 0x7f0c0132
            public const int Core_SalaryAdvance_EligibilityCheckResult = 2131558706;
            
            // aapt resource value: 0x7f0c0133
            public const int Core_SalaryAdvance_Requirements = 2131558707;
            
            // aapt resource value: 0x7f0c0134
            public const int Core_SalaryAdvance_Summary = 2131558708;
            
            // aapt resource value: 0x7f0c0135
            public const int Core_SalaryAdvance_Unavailable = 2131558709;
            
            // aapt resource value: 0x7f0c0136
            public const int Core_SalaryAdvance_Video = 2131558710;
            
            // aapt resource value: 0x7f0c0137
            public const int Core_SalaryAdvance_Video_Confirmation = 2131558711;
            
            // aapt resource value: 0x7f0c0138
            public const int Core_Security_SMS_Awareness = 2131558712;
            
            // aapt resource value: 0x7f0c0139
            public const int Core_Security_SMS_Migration_Confirmation = 2131558713;
            
            // aapt resource value: 0x7f0c013a
            public const int Core_Security_SMS_Migration_Video = 2131558714;
            
            // aapt resource value: 0x7f0c013b
            public const int Core_Security_SMS_Subscription = 2131558715;
            
            // aapt resource value: 0x7f0c013c
            public const int Core_SecurityAlertSubscription = 2131558716;
            
            // aapt resource value: 0x7f0c013d
            public const int Core_SeeAtmPinNow = 2131558717;
            
            // aapt resource value: 0x7f0c013e
            public const int Core_SelectCardType = 2131558718;
            
            // aapt resource value: 0x7f0c013f
            public const int Core_SelectLanguage = 2131558719;
            
            // aapt resource value: 0x7f0c0140
            public const int Core_Selfie = 2131558720;
            
            // aapt resource value: 0x7f0c0141
            public const int Core_SelfieConfirmation = 2131558721;
            
            // aapt resource value: 0x7f0c0142
            public const int Core_SelfieHelp = 2131558722;
            
            // aapt resource value: 0x7f0c0143
            public const int Core_SoftCopy = 2131558723;
            
            // aapt resource value: 0x7f0c0144
            public const int Core_StatementPurchased = 2131558724;
            
            // aapt resource value: 0x7f0c0145
            public const int Core_Statements = 2131558725;
            
            // aapt resource value: 0x7f0c0146
            public const int Core_Stories_Video = 2131558726;
            
            // aapt resource value: 0x7f0c0147
            public const int Core_Subscriptions = 2131558727;
            
            // aapt resource value: 0x7f0c0148
            public const int Core_Subscriptions_Details = 2131558728;
            
            // aapt resource value: 0x7f0c0149
            public const int Core_TermsAndConditions = 2131558729;
            
            // aapt resource value: 0x7f0c014a
            public const int Core_TermsAndConditionsQuavoZo = 2131558730;
            
            // aapt resource value: 0x7f0c014b
            public const int Core_Transactions = 2131558731;
            
            // aapt resource value: 0x7f0c014c
            public const int Core_ValidatorCell = 2131558732;
            
            // aapt resource value: 0x7f0c014d
            public const int Core_Video = 2131558733;
            
            // aapt resource value: 0x7f0c014e
            public const int Core_ViewPagerTab = 2131558734;
            
            // aapt resource value: 0x7f0c014f
            public const int custom_dialog = 2131558735;
            
            // aapt resource value: 0x7f0c0150
            public const int dashboard_cards_atmpin = 2131558736;
            
            // aapt resource value: 0x7f0c0151
            public const int dashboard_cards_balance = 2131558737;
            
            // aapt resource value: 0x7f0c0152
            public const int dashboard_cards_billpayments = 2131558738;
            
            // aapt resource value: 0x7f0c0153
            public const int dashboard_cards_bnpl = 2131558739;
            
            // aapt resource value: 0x7f0c0154
            public const int dashboard_cards_cardrenewal = 2131558740;
            
            // aapt resource value: 0x7f0c0155
            public const int dashboard_cards_contactus = 2131558741;
            
            // aapt resource value: 0x7f0c0156
            public const int dashboard_cards_directtransfer = 2131558742;
            
            // aapt resource value: 0x7f0c0157
            public const int dashboard_cards_freetransferexpiry = 2131558743;
            
            // aapt resource value: 0x7f0c0158
            public const int dashboard_cards_goldincentives = 2131558744;
            
            // aapt resource value: 0x7f0c0159
            public const int dashboard_cards_iloe = 2131558745;
            
            // aapt resource value: 0x7f0c015a
            public const int dashboard_cards_loyalty = 2131558746;
            
            // aapt resource value: 0x7f0c015b
            public const int dashboard_cards_moneytransfer_history = 2131558747;
            
            // aapt resource value: 0x7f0c015c
            public const int dashboard_cards_moneytransfer_rates = 2131558748;
            
            // aapt resource value: 0x7f0c015d
            public const int dashboard_cards_moneytransfer_transfercharge = 2131558749;
            
            // aapt resource value: 0x7f0c015e
            public const int dashboard_cards_quickactions = 2131558750;
            
            // aapt resource value: 0x7f0c015f
            public const int dashboard_cards_recharge = 2131558751;
            
            // aapt resource value: 0x7f0c0160
            public const int dashboard_cards_referralprogram = 2131558752;
            
            // aapt resource value: 0x7f0c0161
            public const int dashboard_cards_referralprogram_light = 2131558753;
            
            // aapt resource value: 0x7f0c0162
            public const int dashboard_cards_repeattransfer = 2131558754;
            
            // aapt resource value: 0x7f0c0163
            public const int dashboard_cards_salaryadvance = 2131558755;
            
            // aapt resource value: 0x7f0c0164
            public const int dashboard_cards_smsservices = 2131558756;
            
            // aapt resource value: 0x7f0c0165
            public const int dashboard_cards_tips = 2131558757;
            
            // aapt resource value: 0x7f0c0166
            public const int dashboard_carousel_cards = 2131558758;
            
            // aapt resource value: 0x7f0c0167
            public const int dashboard_moneytransfer_progressBarBanner = 2131558759;
            
            // aapt resource value: 0x7f0c0168
            public const int dashboard_moneytransfer_transferchargephillipines = 2131558760;
            
            // aapt resource value: 0x7f0c0169
            public const int DashboardCardBalanceItemLayout = 2131558761;
            
            // aapt resource value: 0x7f0c016a
            public const int DashboardCardItemLayout = 2131558762;
            
            // aapt resource value: 0x7f0c016b
            public const int design_bottom_navigation_item = 2131558763;
            
            // aapt resource value: 0x7f0c016c
            public const int design_bottom_sheet_dialog = 2131558764;
            
            // aapt resource value: 0x7f0c016d
            public const int design_layout_snackbar = 2131558765;
            
            // aapt resource value: 0x7f0c016e
            public const int design_layout_snackbar_include = 2131558766;
            
            // aapt resource value: 0x7f0c016f
            public const int design_layout_tab_icon = 2131558767;
            
            // aapt resource value: 0x7f0c0170
            public const int design_layout_tab_text = 2131558768;
            
            // aapt resource value: 0x7f0c0171
            public const int design_menu_item_action_area = 2131558769;
            
            // aapt resource value: 0x7f0c0172
            public const int design_navigation_item = 2131558770;
            
            // aapt resource value: 0x7f0c0173
            public const int design_navigation_item_header = 2131558771;
            
            // aapt resource value: 0x7f0c0174
            public const int design_navigation_item_separator = 2131558772;
            
            // aapt resource value: 0x7f0c0175
            public const int design_navigation_item_subheader = 2131558773;
            
            // aapt resource value: 0x7f0c0176
            public const int design_navigation_menu = 2131558774;
            
            // aapt resource value: 0x7f0c0177
            public const int design_navigation_menu_item = 2131558775;
            
            // aapt resource value: 0x7f0c0178
            public const int design_text_input_end_icon = 2131558776;
            
            // aapt resource value: 0x7f0c0179
            public const int design_text_input_start_icon = 2131558777;
            
            // aapt resource value: 0x7f0c017a
            public const int exo_list_divider = 2131558778;
            
            // aapt resource value: 0x7f0c017b
            public const int exo_player_control_view = 2131558779;
            
            // aapt resource value: 0x7f0c017c
            public const int exo_player_view = 2131558780;
            
            // aapt resource value: 0x7f0c017d
            public const int exo_styled_player_control_ffwd_button = 2131558781;
            
            // aapt resource value: 0x7f0c017e
            public const int exo_styled_player_control_rewind_button = 2131558782;
            
            // aapt resource value: 0x7f0c017f
            public const int exo_styled_player_control_view = 2131558783;
            
            // aapt resource value: 0x7f0c0180
            public const int exo_styled_player_view = 2131558784;
            
            // aapt resource value: 0x7f0c0181
            public const int exo_styled_settings_list = 2131558785;
            
            // aapt resource value: 0x7f0c0182
            public const int exo_styled_settings_list_item = 2131558786;
            
            // aapt resource value: 0x7f0c0183
            public const int exo_styled_sub_settings_list_item = 2131558787;
            
            // aapt resource value: 0x7f0c0184
            public const int exo_track_selection_dialog = 2131558788;
            
            // aapt resource value: 0x7f0c0185
            public const int fingerprint_dialog_layout = 2131558789;
            
            // aapt resource value: 0x7f0c0186
            public const int inapp_activity = 2131558790;
            
            // aapt resource value: 0x7f0c0187
            public const int inapp_cover = 2131558791;
            
            // aapt resource value: 0x7f0c0188
            public const int inapp_cover_image = 2131558792;
            
            // aapt resource value: 0x7f0c0189
            public const int inapp_footer = 2131558793;
            
            // aapt resource value: 0x7f0c018a
            public const int inapp_half_interstitial = 2131558794;
            
            // aapt resource value: 0x7f0c018b
            public const int inapp_half_interstitial_image = 2131558795;
            
            // aapt resource value: 0x7f0c018c
            public const int inapp_header = 2131558796;
            
            // aapt resource value: 0x7f0c018d
            public const int inapp_html_footer = 2131558797;
            
            // aapt resource value: 0x7f0c018e
            public const int inapp_html_full = 2131558798;
            
            // aapt resource value: 0x7f0c018f
            public const int inapp_html_header = 2131558799;
            
            // aapt resource value: 0x7f0c0190
            public const int inapp_interstitial = 2131558800;
            
            // aapt resource value: 0x7f0c0191
            public const int inapp_interstitial_image = 2131558801;
            
            // aapt resource value: 0x7f0c0192
            public const int inbox_activity = 2131558802;
            
            // aapt resource value: 0x7f0c0193
            public const int inbox_carousel_image_layout = 2131558803;
            
            // aapt resource value: 0x7f0c0194
            public const int inbox_carousel_layout = 2131558804;
            
            // aapt resource value: 0x7f0c0195
            public const int inbox_carousel_text_layout = 2131558805;
            
            // aapt resource value: 0x7f0c0196
            public const int inbox_icon_message_layout = 2131558806;
            
            // aapt resource value: 0x7f0c0197
            public const int inbox_list_view = 2131558807;
            
            // aapt resource value: 0x7f0c0198
            public const int inbox_simple_message_layout = 2131558808;
            
            // aapt resource value: 0x7f0c0199
            public const int InitialsAndCountryImageView = 2131558809;
            
            // aapt resource value: 0x7f0c019a
            public const int Loyalty = 2131558810;
            
            // aapt resource value: 0x7f0c019b
            public const int m3_alert_dialog = 2131558811;
            
            // aapt resource value: 0x7f0c019c
            public const int m3_alert_dialog_actions = 2131558812;
            
            // aapt resource value: 0x7f0c019d
            public const int m3_alert_dialog_title = 2131558813;
            
            // aapt resource value: 0x7f0c019e
            public const int m3_auto_complete_simple_item = 2131558814;
            
            // aapt resource value: 0x7f0c019f
            public const int MainMenu = 2131558815;
            
            // aapt resource value: 0x7f0c01a0
            public const int MainMenu_Item = 2131558816;
            
            // aapt resource value: 0x7f0c01a1
            public const int material_chip_input_combo = 2131558817;
            
            // aapt resource value: 0x7f0c01a2
            public const int material_clock_display = 2131558818;
            
            // aapt resource value: 0x7f0c01a3
            public const int material_clock_display_divider = 2131558819;
            
            // aapt resource value: 0x7f0c01a4
            public const int material_clock_period_toggle = 2131558820;
            
            // aapt resource value: 0x7f0c01a5
            public const int material_clock_period_toggle_land = 2131558821;
            
            // aapt resource value: 0x7f0c01a6
            public const int material_clockface_textview = 2131558822;
            
            // aapt resource value: 0x7f0c01a7
            public const int material_clockface_view = 2131558823;
            
            // aapt resource value: 0x7f0c01a8
            public const int material_radial_view_group = 2131558824;
            
            // aapt resource value: 0x7f0c01a9
            public const int material_textinput_timepicker = 2131558825;
            
            // aapt resource value: 0x7f0c01aa
            public const int material_time_chip = 2131558826;
            
            // aapt resource value: 0x7f0c01ab
            public const int material_time_input = 2131558827;
            
            // aapt resource value: 0x7f0c01ac
            public const int material_timepicker = 2131558828;
            
            // aapt resource value: 0x7f0c01ad
            public const int material_timepicker_dialog = 2131558829;
            
            // aapt resource value: 0x7f0c01ae
            public const int material_timepicker_textinput_display = 2131558830;
            
            // aapt resource value: 0x7f0c01af
            public const int messenger_button_send_blue_large = 2131558831;
            
            // aapt resource value: 0x7f0c01b0
            public const int messenger_button_send_blue_round = 2131558832;
            
            // aapt resource value: 0x7f0c01b1
            public const int messenger_button_send_blue_small = 2131558833;
            
            // aapt resource value: 0x7f0c01b2
            public const int messenger_button_send_white_large = 2131558834;
            
            // aapt resource value: 0x7f0c01b3
            public const int messenger_button_send_white_round = 2131558835;
            
            // aapt resource value: 0x7f0c01b4
            public const int messenger_button_send_white_small = 2131558836;
            
            // aapt resource value: 0x7f0c01b5
            public const int MobileRecharge_AddBeneficiaryPersonalDetails = 2131558837;
            
            // aapt resource value: 0x7f0c01b6
            public const int MobileRecharge_Congratulations = 2131558838;
            
            // aapt resource value: 0x7f0c01b7
            public const int MobileRecharge_History = 2131558839;
            
            // aapt resource value: 0x7f0c01b8
            public const int MobileRecharge_History_Status = 2131558840;
            
            // aapt resource value: 0x7f0c01b9
            public const int MobileRecharge_International = 2131558841;
            
            // aapt resource value: 0x7f0c01ba
            public const int MobileRecharge_InternationalCallingCard_ActivationInfo = 2131558842;
            
            // aapt resource value: 0x7f0c01bb
            public const int MobileRecharge_InternationalCallingCard_Bundles = 2131558843;
            
            // aapt resource value: 0x7f0c01bc
            public const int MobileRecharge_InternationalCallingCard_Operators = 2131558844;
            
            // aapt resource value: 0x7f0c01bd
            public const int MobileRecharge_Local_Main = 2131558845;
            
            // aapt resource value: 0x7f0c01be
            public const int MobileRecharge_Local_SelectBundle = 2131558846;
            
            // aapt resource value: 0x7f0c01bf
            public const int MobileRecharge_Local_SelectCredit = 2131558847;
            
            // aapt resource value: 0x7f0c01c0
            public const int MobileRecharge_Local_Summary = 2131558848;
            
            // aapt resource value: 0x7f0c01c1
            public const int MobileRecharge_Main = 2131558849;
            
            // aapt resource value: 0x7f0c01c2
            public const int MobileRechargeSummaryDetailCell = 2131558850;
            
            // aapt resource value: 0x7f0c01c3
            public const int MoneyTransfer_Card_Tab = 2131558851;
            
            // aapt resource value: 0x7f0c01c4
            public const int mr_cast_dialog = 2131558852;
            
            // aapt resource value: 0x7f0c01c5
            public const int mr_cast_group_item = 2131558853;
            
            // aapt resource value: 0x7f0c01c6
            public const int mr_cast_group_volume_item = 2131558854;
            
            // aapt resource value: 0x7f0c01c7
            public const int mr_cast_header_item = 2131558855;
            
            // aapt resource value: 0x7f0c01c8
            public const int mr_cast_media_metadata = 2131558856;
            
            // aapt resource value: 0x7f0c01c9
            public const int mr_cast_route_item = 2131558857;
            
            // aapt resource value: 0x7f0c01ca
            public const int mr_chooser_dialog = 2131558858;
            
            // aapt resource value: 0x7f0c01cb
            public const int mr_chooser_list_item = 2131558859;
            
            // aapt resource value: 0x7f0c01cc
            public const int mr_controller_material_dialog_b = 2131558860;
            
            // aapt resource value: 0x7f0c01cd
            public const int mr_controller_volume_item = 2131558861;
            
            // aapt resource value: 0x7f0c01ce
            public const int mr_picker_dialog = 2131558862;
            
            // aapt resource value: 0x7f0c01cf
            public const int mr_picker_header_item = 2131558863;
            
            // aapt resource value: 0x7f0c01d0
            public const int mr_picker_route_item = 2131558864;
            
            // aapt resource value: 0x7f0c01d1
            public const int mr_playback_control = 2131558865;
            
            // aapt resource value: 0x7f0c01d2
            public const int mr_volume_control = 2131558866;
            
            // aapt resource value: 0x7f0c01d3
            public const int MT_Card_GoldIncentiveTicket = 2131558867;
            
            // aapt resource value: 0x7f0c01d4
            public const int mtrl_alert_dialog = 2131558868;
            
            // aapt resource value: 0x7f0c01d5
            public const int mtrl_alert_dialog_actions = 2131558869;
            
            // aapt resource value: 0x7f0c01d6
            public const int mtrl_alert_dialog_title = 2131558870;
            
            // aapt resource value: 0x7f0c01d7
            public const int mtrl_alert_select_dialog_item = 2131558871;
            
            // aapt resource value: 0x7f0c01d8
            public const int mtrl_alert_select_dialog_multichoice = 2131558872;
            
            // aapt resource value: 0x7f0c01d9
            public const int mtrl_alert_select_dialog_singlechoice = 2131558873;
            
            // aapt resource value: 0x7f0c01da
            public const int mtrl_auto_complete_simple_item = 2131558874;
            
            // aapt resource value: 0x7f0c01db
            public const int mtrl_calendar_day = 2131558875;
            
            // aapt resource value: 0x7f0c01dc
            public const int mtrl_calendar_day_of_week = 2131558876;
            
            // aapt resource value: 0x7f0c01dd
            public const int mtrl_calendar_days_of_week = 2131558877;
            
            // aapt resource value: 0x7f0c01de
            public const int mtrl_calendar_horizontal = 2131558878;
            
            // aapt resource value: 0x7f0c01df
            public const int mtrl_calendar_month = 2131558879;
            
            // aapt resource value: 0x7f0c01e0
            public const int mtrl_calendar_month_labeled = 2131558880;
            
            // aapt resource value: 0x7f0c01e1
            public const int mtrl_calendar_month_navigation = 2131558881;
            
            // aapt resource value: 0x7f0c01e2
            public const int mtrl_calendar_months = 2131558882;
            
            // aapt resource value: 0x7f0c01e3
            public const int mtrl_calendar_vertical = 2131558883;
            
            // aapt resource value: 0x7f0c01e4
            public const int mtrl_calendar_year = 2131558884;
            
            // aapt resource value: 0x7f0c01e5
            public const int mtrl_layout_snackbar = 2131558885;
            
            // aapt resource value: 0x7f0c01e6
            public const int mtrl_layout_snackbar_include = 2131558886;
            
            // aapt resource value: 0x7f0c01e7
            public const int mtrl_navigation_rail_item = 2131558887;
            
            // aapt resource value: 0x7f0c01e8
            public const int mtrl_picker_actions = 2131558888;
            
            // aapt resource value: 0x7f0c01e9
            public const int mtrl_picker_dialog = 2131558889;
            
            // aapt resource value: 0x7f0c01ea
            public const int mtrl_picker_fullscreen = 2131558890;
            
            // aapt resource value: 0x7f0c01eb
            public const int mtrl_picker_header_dialog = 2131558891;
            
            // aapt resource value: 0x7f0c01ec
            public const int mtrl_picker_header_fullscreen = 2131558892;
            
            // aapt resource value: 0x7f0c01ed
            public const int mtrl_picker_header_selection_text = 2131558893;
            
            // aapt resource value: 0x7f0c01ee
            public const int mtrl_picker_header_title_text = 2131558894;
            
            // aapt resource value: 0x7f0c01ef
            public const int mtrl_picker_header_toggle = 2131558895;
            
            // aapt resource value: 0x7f0c01f0
            public const int mtrl_picker_text_input_date = 2131558896;
            
            // aapt resource value: 0x7f0c01f1
            public const int mtrl_picker_text_input_date_range = 2131558897;
            
            // aapt resource value: 0x7f0c01f2
            public const int notification_action = 2131558898;
            
            // aapt resource value: 0x7f0c01f3
            public const int notification_action_tombstone = 2131558899;
            
            // aapt resource value: 0x7f0c01f4
            public const int notification_media_action = 2131558900;
            
            // aapt resource value: 0x7f0c01f5
            public const int notification_media_cancel_action = 2131558901;
            
            // aapt resource value: 0x7f0c01f6
            public const int notification_template_big_media = 2131558902;
            
            // aapt resource value: 0x7f0c01f7
            public const int notification_template_big_media_custom = 2131558903;
            
            // aapt resource value: 0x7f0c01f8
            public const int notification_template_big_media_narrow = 2131558904;
            
            // aapt resource value: 0x7f0c01f9
            public const int notification_template_big_media_narrow_custom = 2131558905;
            
            // aapt resource value: 0x7f0c01fa
            public const int notification_template_custom_big = 2131558906;
            
            // aapt resource value: 0x7f0c01fb
            public const int notification_template_icon_group = 2131558907;
            
            // aapt resource value: 0x7f0c01fc
            public const int notification_template_lines_media = 2131558908;
            
            // aapt resource value: 0x7f0c01fd
            public const int notification_template_media = 2131558909;
            
            // aapt resource value: 0x7f0c01fe
            public const int notification_template_media_custom = 2131558910;
            
            // aapt resource value: 0x7f0c01ff
            public const int notification_template_part_chronometer = 2131558911;
            
            // aapt resource value: 0x7f0c0200
            public const int notification_template_part_time = 2131558912;
            
            // aapt resource value: 0x7f0c0201
            public const int PromotionDialog = 2131558913;
            
            // aapt resource value: 0x7f0c0202
            public const int RmtDialog = 2131558914;
            
            // aapt resource value: 0x7f0c0203
            public const int select_dialog_item_material = 2131558915;
            
            // aapt resource value: 0x7f0c0204
            public const int select_dialog_multichoice_material = 2131558916;
            
            // aapt resource value: 0x7f0c0205
            public const int select_dialog_singlechoice_material = 2131558917;
            
            // aapt resource value: 0x7f0c0206
            public const int SmsServicesAlertLayout = 2131558918;
            
            // aapt resource value: 0x7f0c0207
            public const int SpinnerItemCell = 2131558919;
            
            // aapt resource value: 0x7f0c0208
            public const int SpinnerWithFloatingHint = 2131558920;
            
            // aapt resource value: 0x7f0c0209
            public const int support_simple_spinner_dropdown_item = 2131558921;
            
            // aapt resource value: 0x7f0c020a
            public const int tab_inapp_half_interstitial = 2131558922;
            
            // aapt resource value: 0x7f0c020b
            public const int tab_inapp_half_interstitial_image = 2131558923;
            
            // aapt resource value: 0x7f0c020c
            public const int tab_inapp_interstitial = 2131558924;
            
            // aapt resource value: 0x7f0c020d
            public const int tab_inapp_interstitial_image = 2131558925;
            
            // aapt resource value: 0x7f0c020e
            public const int TipCard = 2131558926;
            
            // aapt resource value: 0x7f0c020f
            public const int Toolbar_QuavoZo = 2131558927;
            
            // aapt resource value: 0x7f0c0210
            public const int Toolbar_Email = 2131558928;
            
            // aapt resource value: 0x7f0c0211
            public const int Toolbar_EWA = 2131558929;
            
            // aapt resource value: 0x7f0c0212
            public const int Toolbar_Payslips_Preview = 2131558930;
            
            // aapt resource value: 0x7f0c0213
            public const int Toolbar_SalaryAdvance = 2131558931;
            
            // aapt resource value: 0x7f0c0214
            public const int Toolbar_SignUp = 2131558932;
            
            // aapt resource value: 0x7f0c0215
            public const int Toolbar_Simple = 2131558933;
            
            // aapt resource value: 0x7f0c0216
            public const int Toolbar_Simple_NoBackButton = 2131558934;
            
            // aapt resource value: 0x7f0c0217
            public const int Toolbar_Stories = 2131558935;
            
            // aapt resource value: 0x7f0c0218
            public const int Toolbar_Stories_SelectMethod = 2131558936;
            
            // aapt resource value: 0x7f0c0219
            public const int Toolbar_With_Help = 2131558937;
            
            // aapt resource value: 0x7f0c021a
            public const int ToolbarHelp = 2131558938;
            
            // aapt resource value: 0x7f0c021b
            public const int TransparentButtonWithImage = 2131558939;
            
            public const int Activity_CardServices_FeesAndCharges = 2131558940;
            public const int Activity_CreateAccount_CameraFrontConfirmation = 2131558941;
            public const int Activity_CreateAccount_SelfieHelp = 2131558942;
            public const int Activity_CreateAccount_TermsAndConditions = 2131558943;
            public const int AmountCell = 2131558944;
            public const int Amount_View = 2131558945;
            public const int BNPL_DeliveryFormLayout = 2131558946;
            public const int BNPL_OrderSuccessfulLayout = 2131558947;
            public const int BNPL_OrderSummaryCellLayout = 2131558948;
            public const int BNPL_ProductCellLayout = 2131558949;
            public const int BNPL_ProductListLayout = 2131558950;
            public const int BillPaymentCountryCell = 2131558951;
            public const int BillPaymentsBillerDetailsItemCell = 2131558952;
            public const int BillPaymentsCountrySelectionActivity = 2131558953;
            public const int BillPaymentsPackages = 2131558954;
            public const int BillSummary = 2131558955;
            public const int CalroDex_TextView = 2131558956;
            public const int Component_TollbarNoProgress = 2131558957;
            public const int CongratulationQuavoZoActivity = 2131558958;
            public const int CountryCell = 2131558959;
            public const int CountrySelectionActivity = 2131558960;
            public const int DirectTransferMainActivity = 2131558961;
            public const int EWA_TermsAndConditions_Activity = 2131558962;
            public const int FlagImageView = 2131558963;
            public const int FragmentBalanceCard = 2131558964;
            public const int FragmentContactUsCard = 2131558965;
            public const int FragmentLoyalty = 2131558966;
            public const int FragmentMoneyTransferChargePhillippines = 2131558967;
            public const int FragmentRecentTransfer = 2131558968;
            public const int FreeTransferExpiryCardFragment = 2131558969;
            public const int FullScreenVideoActivity = 2131558970;
            public const int GoldIncentiveCardFragment = 2131558971;
            public const int ILOE_PaymentOptions_CellView = 2131558972;
            public const int ILOE_SelectPremium_Activity = 2131558973;
            public const int ILOE_Summary_Activity = 2131558974;
            public const int ILOE_TermsAndConditions_Activity = 2131558975;
            public const int InitialsAndCountryLayout = 2131558976;
            public const int InputField_Layout = 2131558977;
            public const int International_Calling_Card_Select_Operator_Screen = 2131558978;
            public const int International_Calling_Card_View = 2131558979;
            public const int International_Recharge_Select_Product_Screen = 2131558980;
            public const int ItemCardTransaction = 2131558981;
            public const int Item_subscription_security_sms_feature = 2131558982;
            public const int Items_CardType = 2131558983;
            public const int LayoutMoneyTransferRateSendMoney = 2131558984;
            public const int Layout_Tab_Header = 2131558985;
            public const int ListItem_KYC_Requirement = 2131558986;
            public const int LocalRechargeSelectCreditLayout = 2131558987;
            public const int Local_Recharge_Main_Screen = 2131558988;
            public const int LoyaltyView = 2131558989;
            public const int LuckyDrawWinnerActivity = 2131558990;
            public const int MT_SearchBank_Toolbar = 2131558991;
            public const int MobileRechargeDetailsCell = 2131558992;
            public const int MobileRechargeSelectBundleLayout = 2131558993;
            public const int MobileRechargeStatusCell = 2131558994;
            public const int MobileRechargeStatusCellAlignLeft = 2131558995;
            public const int MoneyTransferBankSearchBranchItemLayout = 2131558996;
            public const int MoneyTransferBankSearchToolbarLayout = 2131558997;
            public const int MoneyTransferBeneficiaryBankAccountView = 2131558998;
            public const int MoneyTransferBeneficiaryReview = 2131558999;
            public const int MoneyTransferBeneficiarySelectOption = 2131559000;
            public const int MoneyTransferDetails = 2131559001;
            public const int MoneyTransferDetailsItemCell = 2131559002;
            public const int MoneyTransferReasonItemView = 2131559003;
            public const int MoneyTransferReasonsView = 2131559004;
            public const int MoneyTransferReferralProgramActivity = 2131559005;
            public const int MoneyTransferSearchBankBranchActivity = 2131559006;
            public const int MoneyTransferSelectMethodActivity = 2131559007;
            public const int MoneyTransferToolbar = 2131559008;
            public const int MoneyTransferTypeItem = 2131559009;
            public const int MoneyTransfer_FreeTransferVideoActivity = 2131559010;
            public const int MoneyTransfer_GoldIncentiveVideoActivity = 2131559011;
            public const int MoneyTransfer_GoldTicketActivity = 2131559012;
            public const int MoneyTransfer_SearchBank = 2131559013;
            public const int MoneyTransfer_SpinWheelActivity = 2131559014;
            public const int Page_IdPhotoHelp = 2131559015;
            public const int Page_IdRequirements = 2131559016;
            public const int Page_PrepareSignUp = 2131559017;
            public const int Page_SelectCardType = 2131559018;
            public const int Page_SignUp_Selfie = 2131559019;
            public const int Page_SignUp_Selfie_Confirmation = 2131559020;
            public const int Screen_SubscriptionDetails = 2131559021;
            public const int Splash_Activity = 2131559022;
            public const int SynoTiaToolbarLayout = 2131559023;
            public const int TabItemLayout = 2131559024;
            public const int ToolbarWithBackAndTitle = 2131559025;
            public const int ToolbarWithBackAndTitleAndHelp = 2131559026;
            public const int ToolbarWithJustBackButtonStyle = 2131559027;
            public const int Toolbar_Stepper_CloseButton = 2131559028;
            public const int Toolbar_black_with_help = 2131559029;
            public const int TransparentButtonWithImageLayout = 2131559030;
            public const int ValuePropsQuavoZoActivity = 2131559031;
            public const int activityMoneyTransferLoyaltyStatus = 2131559032;
            public const int activity_add_nominee_quavozo = 2131559033;
            public const int activity_all_payslips = 2131559034;
            public const int activity_base_with_viewpager = 2131559035;
            public const int activity_bill_payment_biller_detail = 2131559036;
            public const int activity_bill_payment_biller_review = 2131559037;
            public const int activity_bill_payment_select_category = 2131559038;
            public const int activity_bill_payments_select_providers = 2131559039;
            public const int activity_block_card = 2131559040;
            public const int activity_cameraX = 2131559041;
            public const int activity_cameraX_selfie = 2131559042;
            public const int activity_card_number_v2 = 2131559043;
            public const int activity_card_security_code = 2131559044;
            public const int activity_check_user_data = 2131559045;
            public const int activity_contactus = 2131559046;
            public const int activity_dashboard = 2131559047;
            public const int activity_direct_transfer_amount = 2131559048;
            public const int activity_direct_transfer_details = 2131559049;
            public const int activity_document_preview = 2131559050;
            public const int activity_donation_campaigns = 2131559051;
            public const int activity_edit_beneficiaries = 2131559052;
            public const int activity_email = 2131559053;
            public const int activity_generic_video_screen_quavozo = 2131559054;
            public const int activity_id_photo_back = 2131559055;
            public const int activity_id_photo_front = 2131559056;
            public const int activity_ilo_e_old_policy_details = 2131559057;
            public const int activity_iloe_policy_details = 2131559058;
            public const int activity_iloe_policy_status = 2131559059;
            public const int activity_international_calling_card_activation_info = 2131559060;
            public const int activity_international_calling_card_select_amount = 2131559061;
            public const int activity_introductive_page = 2131559062;
            public const int activity_leaveRequestNotSubscribedUser = 2131559063;
            public const int activity_leaveRequestsNewRequest = 2131559064;
            public const int activity_leaverequests_main = 2131559065;
            public const int activity_life_insurance_relationship_picker_quavozo = 2131559066;
            public const int activity_life_insurance_result_status_quavozo = 2131559067;
            public const int activity_login = 2131559068;
            public const int activity_mobile_recharge_main = 2131559069;
            public const int activity_mobile_recharge_summary = 2131559070;
            public const int activity_mobilerecharge_beneficiary_details = 2131559071;
            public const int activity_mobilerecharge_congratulations = 2131559072;
            public const int activity_mobilerecharge_details = 2131559073;
            public const int activity_money_transfer_aquisition_gold_ticket = 2131559074;
            public const int activity_money_transfer_beneficiary_detail = 2131559075;
            public const int activity_money_transfer_beneficiary_personal_details = 2131559076;
            public const int activity_money_transfer_cash_pickup_info = 2131559077;
            public const int activity_money_transfer_fraud_warning = 2131559078;
            public const int activity_money_transfer_rates = 2131559079;
            public const int activity_money_transfer_summary = 2131559080;
            public const int activity_mt_fullscreen_video = 2131559081;
            public const int activity_new_password = 2131559082;
            public const int activity_nol_recharge = 2131559083;
            public const int activity_nol_recharge_amount_selection = 2131559084;
            public const int activity_nol_summary = 2131559085;
            public const int activity_nominee_policy_details_quavozo = 2131559086;
            public const int activity_onboarding = 2131559087;
            public const int activity_onboarding_quavozo = 2131559088;
            public const int activity_payslip_not_subscribed = 2131559089;
            public const int activity_pin_congratulations = 2131559090;
            public const int activity_pin_number = 2131559091;
            public const int activity_profile = 2131559092;
            public const int activity_request_card = 2131559093;
            public const int activity_see_atm_pin_now = 2131559094;
            public const int activity_soft_copy = 2131559095;
            public const int activity_statement_purchased = 2131559096;
            public const int activity_statements = 2131559097;
            public const int activity_transactions = 2131559098;
            public const int activity_try_again = 2131559099;
            public const int activity_unsibscribe_quavozo = 2131559100;
            public const int activity_unsibscribe_status_quavozo = 2131559101;
            public const int activity_unsubscribe_cancellation_full_screen_video = 2131559102;
            public const int activity_video = 2131559103;
            public const int activity_wizard_step_number = 2131559104;
            public const int app_unblock_enter_pin = 2131559105;
            public const int beneficiary_direct_list_item_layout = 2131559106;
            public const int beneficiary_list_item_layout = 2131559107;
            public const int beneficiary_options_item_layout = 2131559108;
            public const int beneficiarydetails_listitem = 2131559109;
            public const int benefits_item = 2131559110;
            public const int bill_payments_input_amount_activity = 2131559111;
            public const int biometric_login_device_confirmation_activity = 2131559112;
            public const int biometric_login_permission_activity = 2131559113;
            public const int bnpl_order_summary_activity = 2131559114;
            public const int bws_button = 2131559115;
            public const int c3_control_bottom_sheet = 2131559116;
            public const int c3_control_status_cell = 2131559117;
            public const int c3_paypluscountrypicker_page = 2131559118;
            public const int c3_payplusonboardingvideo_page = 2131559119;
            public const int c3_payplusvideo_page = 2131559120;
            public const int c3_text_view_welcome_card_carousel_title = 2131559121;
            public const int c_viewpager_tab_layout = 2131559122;
            public const int card_renewal_faq_list_item = 2131559123;
            public const int cardc3webview = 2131559124;
            public const int carousel_cell = 2131559125;
            public const int cell_block_card_tip = 2131559126;
            public const int cell_edit_beneficiary_moneytransfer = 2131559127;
            public const int cell_ewa_requirements = 2131559128;
            public const int cell_money_transfer_detail = 2131559129;
            public const int cell_profile_item = 2131559130;
            public const int cell_unsubscribe_feature_item = 2131559131;
            public const int common_toolbar_blue = 2131559132;
            public const int component_toolbar_emailinofrmation = 2131559133;
            public const int con3_paypluscountrypicker_item = 2131559134;
            public const int con3_paypluscountrypicker_item_title = 2131559135;
            public const int control_bill_payment_card = 2131559136;
            public const int control_bnpl_card = 2131559137;
            public const int control_expiring_card_renewal = 2131559138;
            public const int control_ilore_card = 2131559139;
            public const int control_middle_nav = 2131559140;
            public const int customDialog_EmiratesIdStatus = 2131559141;
            public const int custom_toolbar_white_exit_quavozo = 2131559142;
            public const int custom_toolbar_yellow_get_help_quavozo = 2131559143;
            public const int dashboard_money_back_guarantee_card = 2131559144;
            public const int dashboard_social_proofing_card = 2131559145;
            public const int donation_amounts_item = 2131559146;
            public const int enter_donation_amount_activity = 2131559147;
            public const int ewa_amount = 2131559148;
            public const int ewa_congratulations = 2131559149;
            public const int ewa_eligibility_check_activity = 2131559150;
            public const int ewa_eligibility_check_result_activity = 2131559151;
            public const int ewa_requirements = 2131559152;
            public const int ewa_summary = 2131559153;
            public const int ewa_whats_your_progress_video = 2131559154;
            public const int fragment_atm_pin_card = 2131559155;
            public const int fragment_bill_payments_history = 2131559156;
            public const int fragment_c3pp_life_insurance = 2131559157;
            public const int fragment_c3toc3_card = 2131559158;
            public const int fragment_carousel_card = 2131559159;
            public const int fragment_edit_beneficiaries = 2131559160;
            public const int fragment_introductive_page_signup = 2131559161;
            public const int fragment_leaverequest_balance = 2131559162;
            public const int fragment_leaverequest_history = 2131559163;
            public const int fragment_mobile_recharge_beneficiaries = 2131559164;
            public const int fragment_mobile_recharge_history = 2131559165;
            public const int fragment_mobile_recharge_main_feature_card = 2131559166;
            public const int fragment_money_transfer_direct_beneficiaries = 2131559167;
            public const int fragment_moneytransfer_history = 2131559168;
            public const int fragment_moneytransfer_rates_card = 2131559169;
            public const int fragment_nol_beneficiaries_1 = 2131559170;
            public const int fragment_nol_recharge_history = 2131559171;
            public const int fragment_onboarding = 2131559172;
            public const int fragment_referral_program_card = 2131559173;
            public const int fragment_repeat_transfers_card = 2131559174;
            public const int fragment_salary_advance_card = 2131559175;
            public const int fragment_security_sms_awareness = 2131559176;
            public const int fragment_security_sms_migration = 2131559177;
            public const int fragment_security_sms_migration_confirmation = 2131559178;
            public const int fragment_tip = 2131559179;
            public const int fragment_viewpager = 2131559180;
            public const int fragmnet_lucky_draw_c3pp = 2131559181;
            public const int ftd_mobile_recharge_automatic_recharge_bundles = 2131559182;
            public const int ftd_mobile_recharge_deactivate_bundle_video = 2131559183;
            public const int ftd_mobile_recharge_operator_selection = 2131559184;
            public const int fullscreen_video_layout = 2131559185;
            public const int generic_progress_bar_view = 2131559186;
            public const int ilo_policy_installment_row = 2131559187;
            public const int ilo_video = 2131559188;
            public const int iloe_payment_status = 2131559189;
            public const int iloe_processing_payment = 2131559190;
            public const int in_app_rating_activity = 2131559191;
            public const int inputfield_digit_list_item = 2131559192;
            public const int item_bill_payment = 2131559193;
            public const int item_bill_payment_details = 2131559194;
            public const int item_bill_payment_provider = 2131559195;
            public const int item_bill_payments_options = 2131559196;
            public const int item_biller = 2131559197;
            public const int item_bnpl_product_detail = 2131559198;
            public const int item_donations_campaign = 2131559199;
            public const int item_label_details_key_value = 2131559200;
            public const int item_lucky_draw_winner_cash = 2131559201;
            public const int item_lucky_draw_winner_goldencoin = 2131559202;
            public const int item_mobilerecharge_history = 2131559203;
            public const int item_money_transfer_country = 2131559204;
            public const int item_money_transfer_method = 2131559205;
            public const int item_money_transfer_search_bank = 2131559206;
            public const int item_money_transfer_search_bank_header = 2131559207;
            public const int item_nol_card = 2131559208;
            public const int item_operator = 2131559209;
            public const int item_payslip = 2131559210;
            public const int item_payslip_pdf_preview = 2131559211;
            public const int item_prepaid_fee = 2131559212;
            public const int item_view_ilo_e_old_policy_item = 2131559213;
            public const int item_view_quickactions = 2131559214;
            public const int layout_activity_video_helper = 2131559215;
            public const int layout_bottom_sheet_TermsAndConditions_QuavoZo = 2131559216;
            public const int layout_dashboard_money_transfer_charge = 2131559217;
            public const int layout_dashboard_repeat_transfer = 2131559218;
            public const int layout_dashboard_tips_card = 2131559219;
            public const int layout_nolvideotips = 2131559220;
            public const int layout_number_instruction_tips_item = 2131559221;
            public const int layout_onlinepurchaselimits = 2131559222;
            public const int layout_salaryadvance_eligibilitycheckresult = 2131559223;
            public const int layout_viewpager_next_previous = 2131559224;
            public const int list_item_lifeinsurance_available_details_quavozo = 2131559225;
            public const int listitem_leaverequest_balance = 2131559226;
            public const int listitem_leaverequests_history = 2131559227;
            public const int listitem_tablayout_viewpager = 2131559228;
            public const int main_menu_item = 2131559229;
            public const int main_money_transfer_details_cell = 2131559230;
            public const int main_money_transfer_totals_cell = 2131559231;
            public const int max_attempts_reached = 2131559232;
            public const int minimal_toolbar_with_close = 2131559233;
            public const int mobile_operator_item = 2131559234;
            public const int mobile_recharge_auto_renewal_activity = 2131559235;
            public const int mobile_recharge_automatic_recharge_deactivation_activity_item = 2131559236;
            public const int mobile_recharge_beneficiaries_v2_fragment = 2131559237;
            public const int mobile_recharge_beneficiary_list_item = 2131559238;
            public const int mobile_recharge_bundle_item = 2131559239;
            public const int mobile_recharge_bundle_v2_item = 2131559240;
            public const int mobile_recharge_operator_list_item = 2131559241;
            public const int mobile_recharge_rates_experiment_video_activity = 2131559242;
            public const int module_edit_beneficiaries = 2131559243;
            public const int module_tab_shadow_blue = 2131559244;
            public const int money_transfer_beneficiaries_fragment = 2131559245;
            public const int money_transfer_country_selection_screen = 2131559246;
            public const int money_transfer_rate_comparison = 2131559247;
            public const int money_transfer_rate_comparison_toolbar = 2131559248;
            public const int money_transfer_rate_list_item_layout = 2131559249;
            public const int money_transfer_rates = 2131559250;
            public const int money_transfer_rates_details = 2131559251;
            public const int money_transfer_rates_view_layout = 2131559252;
            public const int money_transfer_select_option = 2131559253;
            public const int money_transfer_select_rate_toolbar = 2131559254;
            public const int money_transfers_details_cell = 2131559255;
            public const int moneytransferdetails = 2131559256;
            public const int moneytransferdetails_listitem = 2131559257;
            public const int moneytransferratecomparisonvideo = 2131559258;
            public const int new_password_help_video_activity = 2131559259;
            public const int page_card_renewal_faq = 2131559260;
            public const int page_new_nol_card_details = 2131559261;
            public const int page_old_password = 2131559262;
            public const int page_otp_code = 2131559263;
            public const int page_phone_number = 2131559264;
            public const int popup_menu = 2131559265;
            public const int raw_nominee_relationship_item = 2131559266;
            public const int raw_value_props_item_quavozo = 2131559267;
            public const int recharge_card_fragment = 2131559268;
            public const int referral_program_invite = 2131559269;
            public const int referral_program_progress_view = 2131559270;
            public const int row_money_transfer_beneficiary = 2131559271;
            public const int row_money_transfer_summary_details = 2131559272;
            public const int row_nol_recharge_history = 2131559273;
            public const int salari_advance_amount_activity = 2131559274;
            public const int salari_advance_unavailable_activity = 2131559275;
            public const int salary_advance_aecb_detected = 2131559276;
            public const int salary_advance_congratulations = 2131559277;
            public const int salary_advance_eligibility_check = 2131559278;
            public const int salary_advance_requirement_cell = 2131559279;
            public const int salary_advance_requirements = 2131559280;
            public const int salary_advance_requirements_toolbar = 2131559281;
            public const int salary_advance_summary = 2131559282;
            public const int salary_advance_video = 2131559283;
            public const int salary_advance_video_confirmation = 2131559284;
            public const int screen_login_video = 2131559285;
            public const int screen_pinreveal_requirements = 2131559286;
            public const int security_alert_subscription_screen = 2131559287;
            public const int select_amounts_activity_option_cell = 2131559288;
            public const int select_language_activity = 2131559289;
            public const int select_language_cell = 2131559290;
            public const int sms_services_alert_item = 2131559291;
            public const int sms_services_card_fragment = 2131559292;
            public const int spinner_dropdown_item = 2131559293;
            public const int subscription_feature_item = 2131559294;
            public const int subscription_item = 2131559295;
            public const int subscription_points_pay_plus_item = 2131559296;
            public const int subscriptions_screen = 2131559297;
            public const int terms_and_conditions_view = 2131559298;
            public const int toolbar_basic_title = 2131559299;
            public const int toolbar_close_back = 2131559300;
            public const int toolbar_create_account_wizard = 2131559301;
            public const int toolbar_forgot_password = 2131559302;
            public const int toolbar_free = 2131559303;
            public const int toolbar_layout_quavozo = 2131559304;
            public const int toolbar_main_with_shadow = 2131559305;
            public const int toolbar_money_transfer_send = 2131559306;
            public const int toolbar_my_c3_view = 2131559307;
            public const int toolbar_signup = 2131559308;
            public const int toolbar_with_options_control = 2131559309;
            public const int v2_validator_cell = 2131559310;
            public const int v_rmt_dialog = 2131559311;
            public const int view_base_toolbar = 2131559312;
            public const int view_call_to_action = 2131559313;
            public const int view_call_to_action_highlighted = 2131559314;
            public const int view_document_preview_toolbar = 2131559315;
            public const int view_list_item = 2131559316;
            public const int view_mobile_recharge_beneficiaries_item = 2131559317;
            public const int view_mobile_recharge_methos_item = 2131559318;
            public const int view_money_transfer_beneficiary_details_item = 2131559319;
            public const int view_money_transfer_confirm_item = 2131559320;
            public const int view_toolbar_spacing = 2131559321;
            public const int Page_Congratulations = 2131559322;
        }
    }
}
#pragma warning restore 1591
