/*
 * Gives screens one shared, process-wide place to pass keys, data and flags while navigating.
 * Constant strings serve as parameter keys, and each nameof constant evaluates to its own simple
 * name, so nested keys such as MoneyTransfer.SelectedCountry and MobileRecharge.SelectedCountry
 * have the same text. Static fields and properties keep their values until some code overwrites
 * them, and nothing here resets or locks them. Nested classes group this state by feature. Several
 * of them keep separate copies of similar values, such as a tab index stored both at the top level
 * and inside a feature class.
 */
using BelteZo.Models.Api;
using BelteZo.Models.Consts;
using BelteZo.Models.KYC;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch;
using System.Collections.Generic;
using BelteZo.Models.InputFields;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Models.Donations;
using BelteZo.Models.BNPL;
using BelteZo.Models.BillPayments;
using BelteZo.Models.ILOE.ILOEOld;
using BelteZo.Models.ILOE;
using BelteZo.Models.CardRenewal;
using BelteZo.Models.User;
using BelteZo.Models.SalaryAdvance;
using BelteZo.Models.Stories;
using BelteZo.Models.MobileRecharge;
using BelteZo.Models.QuavoZo;

namespace BelteZo.Models
{
    public static class NavigationServiceParameters
    {
        /// <summary>
        /// This is the only key written as a literal. Its text matches its name, so it behaves like
        /// the nameof keys, but renaming the constant leaves this text unchanged, whereas nameof
        /// keys change with the rename.
        /// </summary>
        public const string SelectCountryDismissModalDestination = "SelectCountryDismissModalDestination";
        /// <summary>
        /// nameof yields the bare identifier, so the value is "KYC_EmiratesIdFrontScanFileName".
        /// Renaming any such constant changes the key text, which is harmless only when every
        /// writer and reader refers to the constant rather than to a literal.
        /// </summary>
        public const string KYC_EmiratesIdFrontScanFileName = nameof(KYC_EmiratesIdFrontScanFileName);
        public const string KYC_EmiratesIdBackScanFileName = nameof(KYC_EmiratesIdBackScanFileName);
        public const string KYC_SelfieFileName = nameof(KYC_SelfieFileName);
        public const string KYC_IsIdealFaceMatchPercentage = nameof(KYC_IsIdealFaceMatchPercentage);
        public const string KYC_EmiratesIdData = nameof(KYC_EmiratesIdData);
        public const string KYC_UpdateEmiratesId_Destination = nameof(KYC_UpdateEmiratesId_Destination);
        public const string SelectLanguage = nameof(SelectLanguage);
        public const string VideoLanguage = nameof(VideoLanguage);
        /// <summary>
        /// Starts at Unknown until a flow sets it, and keeps its value across screens until it is
        /// replaced.
        /// </summary>
        public static InAppRatingFlows InAppRatingFlow = InAppRatingFlows.Unknown;
        /// <summary>
        /// Both wizard flow fields start null, so readers must handle null as well as any value
        /// that has been set.
        /// </summary>
        public static string WizardFlow = null;
        public static string WizardFlowOld = null;
        /// <summary>
        /// These keep the string default, null, until a screen assigns them.
        /// </summary>
        public static string ResumeToNavigationKey;
        public static string CurrentNavigationKey;
        public static EmailUpdateMode EmailUpdateMode = EmailUpdateMode.None;
        /// <summary>
        /// These tab indexes start at -1 rather than the int default of 0, so an unset index is
        /// distinct from 0. Each is its own field: MoneyTransfer_SelectedTopTab here and
        /// MoneyTransfer.International_SelectedTopTab below are stored separately.
        /// </summary>
        public static int MoneyTransfer_SelectedTopTab = -1;
        public static int LeaveRequests_SelectedTopTab = -1;
        /// <summary>
        /// These are separate from MobileRecharge.SelectedTopTab and
        /// MobileRecharge.Products_SelectedTopTab inside the nested class, so setting one pair
        /// leaves the other unchanged.
        /// </summary>
        public static int MobileRecharge_SelectedTopTab = -1;
        public static int MobileRecharge_Products_SelectedTopTab = -1;
        /// <summary>
        /// Its value "MoneyTransfer_TransactionId" differs from MoneyTransfer.TransactionId and
        /// MobileRecharge.TransactionId, which both evaluate to "TransactionId", so the prefixed
        /// key and the nested keys do not match.
        /// </summary>
        public const string MoneyTransfer_TransactionId = nameof(MoneyTransfer_TransactionId);
        public const string MoneyTransfer_Type = nameof(MoneyTransfer_Type);
        public const string MoneyTransfer_AddMyselfAsBeneficiary = nameof(MoneyTransfer_AddMyselfAsBeneficiary);
        /// <summary>
        /// A mutable static field, not a key constant, that starts as "Dashboard". Whatever was
        /// last assigned is what the next reader sees.
        /// </summary>
        public static string SubscriptionDetails_MainMenuTab = "Dashboard";
        /// <summary>
        /// Same text as ILOE.Subscription, since both resolve to "Subscription".
        /// </summary>
        public const string Subscription = nameof(Subscription);
        /// <summary>
        /// Starts as an empty string, not null, and DeepLink and DeepLinkingPath below do the same.
        /// </summary>
        public static string DeepLinkedNavigationKey = string.Empty;
        public static bool Dashboard_ShowPopup = false;
        public static string CountrySelectionOrigin = string.Empty;
        /// <summary>
        /// These URL fields start null, unlike LoginVideoUrl, which starts empty.
        /// </summary>
        public static string DocumentUrl;
        public static string InternalDocumentUrl;
        public static string PayslipUrl;
        public static string PartnerLogoUrl;
        public static string LoginVideoUrl = string.Empty;
        public static StatementFee SoftCopyStatementFee { get; set; }
        public static MoneyTransferBank SelectedBankDetials { get; set; }
        /// <summary>
        /// SelectCountryTransferType starts empty, and the two flags after it start false.
        /// </summary>
        public static string SelectCountryTransferType = string.Empty;
        public static bool IsMoneyTransferChangeCountryEvent = false;
        public static bool SkipOtpCheck = false;
        /// <summary>
        /// Its value "SelectedCountry" equals MoneyTransfer.SelectedCountry and
        /// MobileRecharge.SelectedCountry, so the three keys cannot be told apart wherever they are
        /// used.
        /// </summary>
        public const string SelectedCountry = nameof(SelectedCountry);
        public const string IsWesternUnionSelectBank = nameof(IsWesternUnionSelectBank);
        /// <summary>
        /// Starts false and changes only when some other code assigns it.
        /// </summary>
        public static bool IsUserLoggedIn = false;
        public const string MainMenu_SelectedTab = nameof(MainMenu_SelectedTab);
        public static string OTPReason;
        public static bool IgnoreOTP = false;
        public static string SignUpTermsAndConditionLink;
        public const string UserId = nameof(UserId);
        public const string EmiratesIdStatus = nameof(EmiratesIdStatus);
        public static bool IsProgressBarExperimentLogin;
        /// <summary>
        /// Starts null until an experiment is assigned.
        /// </summary>
        public static Experiment LoginVideoExperiment = null;
        /// <summary>
        /// Holds money transfer state and keys. Every member is static, so all screens share one
        /// copy.
        /// </summary>
        public static class MoneyTransfer
        {
            public static string Method { get; set; }

            public static MoneyTransferCorridorMethod TransferMethod { get; set; }

            public static bool IsWesternUnion { get; set; }

            public static string Rate { get; set; }

            public static IReadOnlyList<Multimedia> GuidedWalkthroughMultimedia { get; set; }

            public static string GuidedWalkthroughCountry { get; set; }

            public static bool IsInMTGuidedWalkthrough { get; set; }

            /// <summary>
            /// Fully qualified because inside NavigationServiceParameters the bare name
            /// MoneyTransfer binds to the nested static class, not to the namespace that holds this
            /// response type.
            /// </summary>
            public static BelteZo.Models.MoneyTransfer.MoneyTransfer MoneyTransferResponse { get; set; }

            public static MoneyTransferSmartDefaultResponse BeneficiarySmartDefault { get; set; }


            /// <summary>
            /// Destination and InfoType are public fields, not properties, unlike most members of
            /// this class.
            /// </summary>
            public static MoneyTransferDestination Destination;
            public static MoneyTransferInfoTypes InfoType;
            public static bool IsProgressBarExperiment { get; set; }
            public static string SelectedWalletProviderName { get; set; }
            public static string SelectedWalletProviderLogo { get; set; }
            public static string SelectedProviderName { get; set; }
            public static IReadOnlyList<FieldGroup> MoneyTransferInputFields { get; set; }

            public static ReviewScreenDetails MoneyTransferReviewDetails { get; set; }
            public static bool IsRemoveBeneficiaryStepEnabled { get; set; }

            public static IReadOnlyList<Multimedia> MTStoriesMultimedia { get; set; }

            /// <summary>
            /// Starts false, and MTStoriesExperimentGroup starts null, while MTStoryVideoConfig has
            /// no initializer and so also defaults to null.
            /// </summary>
            public static bool IsMTStoriesEnabled = false;

            public static StoryVideoConfig MTStoryVideoConfig { get; set; }

            public static string MTStoriesExperimentGroup = null;

            public static bool IsStoryVideoShownFromHelpClick { get; set; }

            public static string GoldIncentiveAcquisitionVideoUrl { get; set; }

            /// <summary>
            /// SelectedBeneficiary and TransactionId have the same text as their MobileRecharge
            /// counterparts, and SelectedCountry also matches the top-level key.
            /// </summary>
            public const string SelectedBeneficiary = nameof(SelectedBeneficiary);
            public const string NewestRates = nameof(NewestRates);
            public const string BankBranches = nameof(BankBranches);
            public const string ReferralCode = nameof(ReferralCode);
            public const string TotalDebitAmount = nameof(TotalDebitAmount);
            public const string FeeAmount = nameof(FeeAmount);
            public const string TransactionId = nameof(TransactionId);
            public const string SummaryBeneficiaryDetails = nameof(SummaryBeneficiaryDetails);
            public const string SummaryTransferDetails = nameof(SummaryTransferDetails);
            public const string SendAmount = nameof(SendAmount);
            public const string IsFirstTransfer = nameof(IsFirstTransfer);
            public const string IsFirstTransferForBeneficiary = nameof(IsFirstTransferForBeneficiary);
            public const string FinalSummaryTransferDetails = nameof(FinalSummaryTransferDetails);
            public const string BankBranchFromIFSC = nameof(BankBranchFromIFSC);
            public const string ExistingBeneficiaries = nameof(ExistingBeneficiaries);
            public const string RepeatTransferCardBalanceCache = nameof(RepeatTransferCardBalanceCache);
            public const string SelectedCountry = nameof(SelectedCountry);
            public const string SelectedBank = nameof(SelectedBank);
            public const string CashPickupPinInfo = nameof(CashPickupPinInfo);
            public const string BeneficiaryFirstName = nameof(BeneficiaryFirstName);
            public const string BeneficiaryLastName = nameof(BeneficiaryLastName);
            public const string BeneficiaryCountry = nameof(BeneficiaryCountry);
            public const string BeneficiarySharePinMessageContent = nameof(BeneficiarySharePinMessageContent);
            public const string CashPickupPin = nameof(CashPickupPin);
            /// <summary>
            /// Both start at -1, like the top-level tab fields, but are stored separately from
            /// them.
            /// </summary>
            public static int International_SelectedTopTab = -1;
            public static int C3ToC3_SelectedTopTab = -1;

        }

        /// <summary>
        /// Holds mobile recharge state and keys. MethodType is set to null explicitly, which is
        /// also its default.
        /// </summary>
        public static class MobileRecharge
        {
            public static string MethodType { get; set; } = null;
            public const string TransactionId = nameof(TransactionId);
            public const string SelectedBeneficiary = nameof(SelectedBeneficiary);
            public const string BeneficiaryToAdd = nameof(BeneficiaryToAdd);
            public const string Success = nameof(Success);
            public const string InternationalCallingCardPin = nameof(InternationalCallingCardPin);
            public const string SelectedProduct = nameof(SelectedProduct);
            public const string SelectedMobileOperator = nameof(SelectedMobileOperator);
            public const string Beneficiaries = nameof(Beneficiaries);
            public const string SelectedOperatorCode = nameof(SelectedOperatorCode);
            public const string PhoneNumberValidationRegex = nameof(PhoneNumberValidationRegex);
            public const string SelectedCountry = nameof(SelectedCountry);
            public const string IsAutoRenewalEnabled = nameof(IsAutoRenewalEnabled);
            public const string IsEligibleForAutoRenewal = nameof(IsEligibleForAutoRenewal);
            public const string MRAutoRenewalDetails = nameof(MRAutoRenewalDetails);
            public static MobileRechargeAutoRenewalDeactivationDetails MRAutoRenewalBundleDetails { get; set; }
            public static IReadOnlyList<VideoDetails> MRAutoRenewalVideoDetails { get; set; }
            public static MobileRechargeRenewalsBundle MRAutoRenewalSelectedBundle { get; set; }
            /// <summary>
            /// Separate from the top-level MobileRecharge_SelectedTopTab, although both start at
            /// -1.
            /// </summary>
            public static int SelectedTopTab = -1;
            public static int Products_SelectedTopTab = -1;
            /// <summary>
            /// Starts empty, not null.
            /// </summary>
            public static string MRAutoRenewalDeactivationVideoSelectionOrigin = string.Empty;
        }

        /// <summary>
        /// Declared as a plain class rather than a static one, so it can be instantiated, but every
        /// member is static and an instance carries no state. BillPayments and Nol below are
        /// declared the same way.
        /// </summary>
        public class PinReveal
        {
            /// <summary>
            /// Pin starts empty, while Origin starts null.
            /// </summary>
            public static string Pin = string.Empty;
            public static string Origin;

            /// <summary>
            /// Its value is just "Destination".
            /// </summary>
            public const string Destination = nameof(Destination);
        }

        /// <summary>
        /// The Amount, Status and Fee keys are bare words, so C3ToC3.Amount is "Amount" with no
        /// feature prefix to tell it apart.
        /// </summary>
        public static class C3ToC3
        {
            public static bool TransferCanceled { get; set; }
            public const string Amount = nameof(Amount);
            public const string Status = nameof(Status);
            public const string Fee = nameof(Fee);
        }

        /// <summary>
        /// Groups HR state, where LeaveManagement and Documents each hold their own static members.
        /// </summary>
        public static class HR
        {
            public static class LeaveManagement
            {
                public static bool NoRequestLeave { get; set; }

                public const string LeavesBalance = nameof(LeavesBalance);
            }
            public static class Documents
            {
                public static string DocumentName { get; set; }
            }
        }
        public static string DeepLink = string.Empty;
        public static string DeepLinkingPath = string.Empty;
        /// <summary>
        /// The property shares its name with its type, CardPlasticType. The static initializer runs
        /// before the class is first used, so the starting value is BlackV1.
        /// </summary>
        public static CardPlasticType CardPlasticType { get; set; } = CardPlasticType.BlackV1;
        public const string ContactUs_BackDestination = nameof(ContactUs_BackDestination);
        public const string IsUnblockingCard = nameof(IsUnblockingCard);
        /// <summary>
        /// Starts false, and the two detail objects after it start null.
        /// </summary>
        public static bool SecuritySmsMigrationCancel = false;
        public static SecuritySmsAwarenessDetails SecuritySmsAwarenessDetails = null;
        public static SecuritySmsMigrationVideoDetails SecuritySmsMigrationVideoDetails = null;
        /// <summary>
        /// Bill payment keys kept at the top level, each equal to its own name.
        /// </summary>
        public const string BillPayments_PaymentId = nameof(BillPayments_PaymentId);
        public const string BillPaymentsDetail_NavigationSource = nameof(BillPaymentsDetail_NavigationSource);
        public const string AddBillerDetails = nameof(AddBillerDetails);
        public const string BillPaymentSelectedBiller = nameof(BillPaymentSelectedBiller);
        public const string BillPaymentsReview = nameof(BillPaymentsReview);
        public const string BillAmountToPay = nameof(BillAmountToPay);
        public const string BillPaymentsProcessPaymentResponse = nameof(BillPaymentsProcessPaymentResponse);
        public const string NolPaymentSelectedCard = nameof(NolPaymentSelectedCard);
        /// <summary>
        /// Shares its name with the BillProcessPaymentResponse type, and as a nameof key its value
        /// is that same word.
        /// </summary>
        public const string BillProcessPaymentResponse = nameof(BillProcessPaymentResponse);
        public class BillPayments
        {
            public static BillProcessPaymentResponse BillPaymentResponse { get; private set; }
            public const string SelectedCategory = nameof(SelectedCategory);
            public const string SelectedProvider = nameof(SelectedProvider);
            public const string BillPaymentsSelectedCountry = nameof(BillPaymentsSelectedCountry);

            /// <summary>
            /// SelectedTopTab starts at -1, while SelectedSubProviderId starts at 0.
            /// </summary>
            public static int SelectedTopTab = -1;

            public static int SelectedSubProviderId = 0;
        }

        public class Nol
        {
            /// <summary>
            /// The Nol tab index starts at -1, and IsNewNolFlow starts false.
            /// </summary>
            public static int SelectedTopTab = -1;
            public static bool IsNewNolFlow = false;
        }
        /// <summary>
        /// These four properties have no initializer, so the strings start null and
        /// SkipEmailInSignup starts false.
        /// </summary>
        public static string NolRechargePaymentId { get; set; }
        public static string NavigatedFrom { get; set; }
        public static string NavigatedBackFrom { get; set; }
        public static bool SkipEmailInSignup { get; set; }

        /// <summary>
        /// Holds the selected product, two order shapes, a new-order flag and a product list, none
        /// of which is initialized here.
        /// </summary>
        public static class Market
        {
            public static BNPLProduct SelectedMarketProduct { get; set; }
            public static BNPLOrder MarketOrder { get; set; }
            public static BNPLOrderWithoutAddress MarketOrderNoDeliveryAddress { get; set; }
            public static bool IsNewMarketOrder { get; set; }
            public static IReadOnlyList<BNPLProduct> MarketProducts { get; set; }
        }
        /// <summary>
        /// SubscriptionStatus and Status are two properties of the same type with separate storage,
        /// so setting one does not change the other.
        /// </summary>
        public static class ILOE
        {
            public const string Subscription = nameof(Subscription);
            public static ILOEPaymentOption SelectedPaymentOption { get; set; }
            public static ILOESubscriptionDetailsV2 PolicyDetails { get; set; }
            public static ILOEOldPolicyDetails OldPolicyDetails { get; set; }
            public static IReadOnlyList<VideoDetails> VideosList { get; set; }
            public static ILOESubscriptionStatus SubscriptionStatus { get; set; }
            public static ILOESubscriptionStatus Status { get; set; }
            public static PaymentResponse PaymentResponse { get; set; }
            public static bool IsPayingForInstallment { get; set; }
            public static ILOEPolicyInstallment Installment { get; set; }
        }
        public static class CardRenewal
        {
            public static CardRenewalInfo cardRenewalInfo { get; set; }
        }
        public static class Donations
        {
            public static Donation DonationCampaign { get; set; }
        }

        public static class Configuration
        {
            public static string UserRole { get; set; }
        }

        public static class DeviceBinding
        {
            public static DeviceIdValidationResponse DeviceBindingValidationResponse { get; set; }
            public static bool IsDeviceBindingCvvVideo { get; set; }
        }

        /// <summary>
        /// Mixes public fields and properties. NavigationType is nullable and starts null, and the
        /// loop count starts at 0.
        /// </summary>
        public static class QuavoZo
        {
            public static int VideoHelperScreenVideoLoopCount;
            public static ValuePropsQuavoZo ValuePropsResponse;
            public static SubscribeResponseQuavoZo SubscribeResponseQuavoZo;
            public static UnSubscribeResponseQuavoZo UnSubscribeResponseQuavoZo;
            public static IReadOnlyList<QuavoZoBenefitsDetails> QuavoZoBenefitsDetails;
            public static LifeInsuranceRelationshipQuavoZoResponse LifeInsuranceRelationshipQuavoZoResponse;
            public static LifeInsuranceAddNomineeRequestQuavoZo LifeInsuranceAddNomineeRequestQuavoZo { get; set; }
            public static LifeInsuranceAddNomineeDataResponseQuavoZo LifeInsuranceAddNomineeDataResponseQuavoZo;
            public static string AddNomineeFlowSelectedCountryCode { get; set; }
            public static string LifeInsurancNomineeName { get; set; }
            public static string LifeInsurancNomineePhone { get; set; }
            public static string LifeInsuranceNomineeId { get; set; }
            /// <summary>
            /// Inside QuavoZo, this name means this key class and hides any type with the same
            /// name.
            /// </summary>
            public static class LifeInsuranceUpdateNomineeRequestQuavoZo
            {
                public const string NomineeName = nameof(NomineeName);
                public const string NomineeRelationship = nameof(NomineeRelationship);
                public const string NomineeRelationshipId = nameof(NomineeRelationshipId);
                public const string CountryCode = nameof(CountryCode);
                public const string NomineePhoneNumber = nameof(NomineePhoneNumber);
                public const string NomineeId = nameof(NomineeId);
                public const string SelectedNomineeRelationship = nameof(SelectedNomineeRelationship);
            }

            public static GenericVideoType GenericVideoTypeQuavoZo { get; set; }
            public static QuavoZoStatusNavigationType? NavigationType;
            public static bool isUserNavigatingFromLandingPage;
        }

        /// <summary>
        /// Keeps amounts as int and the fee as decimal. Its EligibilityCheckResult key has the same
        /// text as SalaryAdvance.EligibilityCheckResult.
        /// </summary>
        public static class EWA
        {
            public static int Amount;
            public static decimal Fee;
            public static int MinLoanAmount;
            public static int MaxLoanAmount;
            public static string PostLoanResponse;
            public static int EWAEarnedSalaryDays;
            public const string EligibilityCheckResult = nameof(EligibilityCheckResult);
        }
        /// <summary>
        /// These keys use bare names, so KYC.SelfieFileName is "SelfieFileName" while the top-level
        /// KYC_SelfieFileName is "KYC_SelfieFileName", and the two do not match. AllowPassport
        /// starts false.
        /// </summary>
        public static class KYC
        {
            public static string FinishDestinationKey;
            public static string CancelDestinationKey;
            public static IdentificationUpdateMode IdentificationUpdateMode;
            public static IdentificationDocumentType IdentificationDocumentType;
            public const string FrontScanFileName = nameof(FrontScanFileName);
            public const string BackScanFileName = nameof(BackScanFileName);
            public const string SelfieFileName = nameof(SelfieFileName);
            public const string IsIdealFaceMatchPercentage = nameof(IsIdealFaceMatchPercentage);
            public const string IdentificationData = nameof(IdentificationData);
            public const string ImageString = nameof(ImageString);
            public static bool AllowPassport;
        }
        /// <summary>
        /// Both strings start null until a screen sets them.
        /// </summary>
        public static class MultiLanguage
        {
            public static string LanguageSelectionOrigin;
            public static string LanguageSelectReason;
        }
        public static class QuickActions
        {
            public const string QuickAction = nameof(QuickAction);
        }
        /// <summary>
        /// Shares most fields with EWA but is separate storage, so setting EWA.Amount leaves
        /// SalaryAdvance.Amount unchanged.
        /// </summary>
        public static class SalaryAdvance
        {
            public static int Amount;
            public static decimal Fee;
            public static int MinLoanAmount;
            public static int MaxLoanAmount;
            public static string PostLoanResponse;
            /// <summary>
            /// ReceiptUrl exists here but has no counterpart in EWA.
            /// </summary>
            public static string ReceiptUrl;
            public const string EligibilityCheckResult = nameof(EligibilityCheckResult);
        }
    }
}
