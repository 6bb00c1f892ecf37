/*
 * Holds the screen and section keys used for navigation as string constants, each valued by nameof
 * as its own identifier. Nested static classes group keys by feature. nameof gives only the simple
 * name, though, so the class path never enters the value: NavigationKeys.HR.AllPayslips is just
 * "AllPayslips". All keys therefore share one flat string space, and two constants with the same
 * simple name produce the same string. Being const, the values are inlined into callers and can
 * serve as switch case labels. A rename changes the string, and dependent code must be rebuilt to
 * see it.
 */
namespace BelteZo.Models.Navigation
{
	public static class NavigationKeys
	{
        /// <summary>
        /// These values are "Root" and "Start". A stored key must match that spelling and case to
        /// compare equal under ordinal comparison.
        /// </summary>
        public const string Root = nameof(Root);
        public const string Start = nameof(Start);		
		
		public const string Dashboard = nameof(Dashboard);
		public const string MobileRechargeMain = nameof(MobileRechargeMain);
		public const string MoneyTransferMain = nameof(MoneyTransferMain);
		public const string Profile = nameof(Profile);
		public const string IntroductivePage = nameof(IntroductivePage);
		public const string UpdateMobileNumber = nameof(UpdateMobileNumber);
		/// <summary>
		/// "Email" is also the value of the profile property of the same name under Monitoring.
		/// These are distinct constants in unrelated classes that hold equal strings.
		/// </summary>
		public const string Email = nameof(Email);
		public const string IdRequirements = nameof(IdRequirements);
		public const string PrepareSignUp = nameof(PrepareSignUp);
		public const string SelectCardType = nameof(SelectCardType);

		public const string PhoneNumber = nameof(PhoneNumber);
		public const string OtpCode = nameof(OtpCode);
		public const string NewPassword = nameof(NewPassword);
		public const string NewPasswordHelpVideo = nameof(NewPasswordHelpVideo);
		public const string TermsAndConditions = nameof(TermsAndConditions);
		/// <summary>
		/// IdPhotoFront, IdPhotoBack and the Camera keys below are all separate strings. Nothing in
		/// this class ties a photo key to a camera key.
		/// </summary>
		public const string IdPhotoFront = nameof(IdPhotoFront);
		public const string IdPhotoBack = nameof(IdPhotoBack);
		public const string CameraFront = nameof(CameraFront);
		public const string CameraFrontConfirmation = nameof(CameraFrontConfirmation);
		public const string CameraBack = nameof(CameraBack);
		public const string CameraSelfie = nameof(CameraSelfie);
		public const string IdPhotoHelp = nameof(IdPhotoHelp);
		public const string CheckUserData = nameof(CheckUserData);
		public const string Selfie = nameof(Selfie);
		public const string SelfieHelp = nameof(SelfieHelp);
		public const string SelfieConfirmation = nameof(SelfieConfirmation);
		public const string Congratulations = nameof(Congratulations);
		public const string Onboarding = nameof(Onboarding);
		public const string ContactUs = nameof(ContactUs);
		public const string DeleteAccount = nameof(DeleteAccount);
		public const string OldPassword = nameof(OldPassword);
		/// <summary>
		/// Many top-level keys start with MoneyTransfer, and more live in the nested MoneyTransfer
		/// class further down. Both sets sit in the same flat string space.
		/// </summary>
		public const string MoneyTransferDetails = nameof(MoneyTransferDetails);
		public const string CountrySelection = nameof(CountrySelection);
		public const string MoneyTransferRates = nameof(MoneyTransferRates);
		public const string MoneyTransferSelectRate = nameof(MoneyTransferSelectRate);
		public const string MoneyTransferSummary = nameof(MoneyTransferSummary);
		public const string MoneyTransferInfo = nameof(MoneyTransferInfo);
		public const string MoneyTransferBeneficiaryPersonalDetails = nameof(MoneyTransferBeneficiaryPersonalDetails);
		public const string MoneyTransferBeneficiaryBankDetails = nameof(MoneyTransferBeneficiaryBankDetails);
		public const string MoneyTransferBeneficiaryBankAccount = nameof(MoneyTransferBeneficiaryBankAccount);
		public const string MoneyTransferReasons = nameof(MoneyTransferReasons);
		public const string MoneyTransferBeneficiaryReview = nameof(MoneyTransferBeneficiaryReview);
		public const string MoneyTransferLoyaltyStatus = nameof(MoneyTransferLoyaltyStatus);
		public const string MoneyTransferFraudWarning = nameof(MoneyTransferFraudWarning);
		public const string ManageSubscriptions = nameof(ManageSubscriptions);
		public const string SubscriptionDetails = nameof(SubscriptionDetails);
		public const string EditBeneficiaries = nameof(EditBeneficiaries);
		public const string MobileRechargeHistory = nameof(MobileRechargeHistory);
		public const string MobileRechargeCongratulations = nameof(MobileRechargeCongratulations);
		public const string MobileRechargeStatus = nameof(MobileRechargeStatus);
		public const string MobileRechargeBeneficiaryDetails = nameof(MobileRechargeBeneficiaryDetails);
		public const string InternationalCallingCardRecharge = nameof(InternationalCallingCardRecharge);
		public const string InternationalCallingCardSelectOperator = nameof(InternationalCallingCardSelectOperator);
		public const string InternationalCallingCardSelectAmount = nameof(InternationalCallingCardSelectAmount);
		public const string InternationalCallingCardActivationInfo = nameof(InternationalCallingCardActivationInfo);
		public const string LocalRechargeMain = nameof(LocalRechargeMain);
		public const string MobileRechargeSummary = nameof(MobileRechargeSummary);
		public const string InternationalRechargeSelectProduct = nameof(InternationalRechargeSelectProduct);
		public const string BlockCard = nameof(BlockCard);
		public const string RequestCard = nameof(RequestCard);
		public const string Transactions = nameof(Transactions);
		public const string Statements = nameof(Statements);
		public const string SoftCopy = nameof(SoftCopy);
		public const string StatementPurchased = nameof(StatementPurchased);

		/// <summary>
		/// The value is simply "DestinationKey", kept in the same set as the screen keys.
		/// </summary>
		public const string DestinationKey = nameof(DestinationKey);
		public const string SeeAtmPinNow = nameof(SeeAtmPinNow);
		public const string PinRevealRequirements = nameof(PinRevealRequirements);
		/// <summary>
		/// The V2 suffix is part of the value, so "CardNumberV2" matches no key that lacks it.
		/// </summary>
		public const string CardNumberV2 = nameof(CardNumberV2);
		public const string PinNumber = nameof(PinNumber);
		public const string CardSecurityCode = nameof(CardSecurityCode); 
		public const string PinRevealCongratulations = nameof(PinRevealCongratulations);
		public const string PinRevealTryAgain = nameof(PinRevealTryAgain);
		public const string FeesAndCharges = nameof(FeesAndCharges);
		public const string MoneyTransferSelectMethod = nameof(MoneyTransferSelectMethod);
		public const string MoneyTransferRateSendMoney = nameof(MoneyTransferRateSendMoney);
		public const string MoneyTransferHistory = nameof(MoneyTransferHistory);
		public const string EnterAtmPin = nameof(EnterAtmPin);
		public const string AppUnblockMaxAttempts = nameof(AppUnblockMaxAttempts);
		public const string ReferralProgramInvite = nameof(ReferralProgramInvite);
		public const string MoneyTransferSelectType = nameof(MoneyTransferSelectType);
		public const string DirectTransferAmount = nameof(DirectTransferAmount);
		public const string DirectTransferDetails = nameof(DirectTransferDetails);
		public const string DirectTransferMain = nameof(DirectTransferMain);
		public const string Loan = nameof(Loan);
		/// <summary>
		/// This key and MobileRechargeBeneficiariesV2 below are both defined, as two different
		/// strings.
		/// </summary>
		public const string MobileRechargeBeneficiaries = nameof(MobileRechargeBeneficiaries);
		public const string MoneyTransferBeneficiaries = nameof(MoneyTransferBeneficiaries);
		public const string MoneyTransferReferralProgram = nameof(MoneyTransferReferralProgram);
		public const string OnlinePurchaseLimits = nameof(OnlinePurchaseLimits);
		public const string BiometricLoginPermission = nameof(BiometricLoginPermission);
		public const string BiometricLoginDeviceConfirmation = nameof(BiometricLoginDeviceConfirmation);
		public const string SecurityAlertSubscription = nameof(SecurityAlertSubscription);
		public const string Login = nameof(Login);
		public const string InAppRating = nameof(InAppRating);

		public const string MobileRechargeOperatorSelection = nameof(MobileRechargeOperatorSelection);

        /// <summary>
        /// SecuritySMSSubscription, the SecuritySMS keys further down and SecurityAlertSubscription
        /// above share prefixes but are separate values.
        /// </summary>
        public const string SecuritySMSSubscription = nameof(SecuritySMSSubscription);

		public const string MoneyTransferBeneficiarySelectOption = nameof(MoneyTransferBeneficiarySelectOption);

		public const string MobileRechargeBeneficiariesV2 = nameof(MobileRechargeBeneficiariesV2);

		public const string DeepLinking = nameof(DeepLinking);

		public const string MoneyTransferCashPickupInfo = nameof(MoneyTransferCashPickupInfo);

		public const string DeviceBindingVideoHelper = nameof(DeviceBindingVideoHelper);
		
		public const string SecuritySMSAwareness = nameof(SecuritySMSAwareness);
		public const string SecuritySMSMigrationVideo = nameof(SecuritySMSMigrationVideo);
		public const string SecuritySMSMigrationConfirmation = nameof(SecuritySMSMigrationConfirmation);
		public const string MobileRechargeAutoRenewalVideo = nameof(MobileRechargeAutoRenewalVideo);
		public const string MobileRechargeRatesExperimentVideo = nameof(MobileRechargeRatesExperimentVideo);
		public const string AutomaticRechargeBundles = nameof(AutomaticRechargeBundles);
		public const string DeactivateRechargeBundleVideo = nameof(DeactivateRechargeBundleVideo);


		/// <summary>
		/// Keys for the ILOE screens. Each value carries the ILOE prefix only because its
		/// identifier does, so NavigationKeys.ILOE.ILOESummary is "ILOESummary".
		/// </summary>
		public static class ILOE
		{
			public const string ILOEIntroduction = nameof(ILOEIntroduction);
			public const string ILOESelectPremium = nameof(ILOESelectPremium);
			public const string ILOESummary = nameof(ILOESummary);
			public const string ILOECongratulations = nameof(ILOECongratulations);
			public const string ILOEPolicyStatus = nameof(ILOEPolicyStatus);
			public const string ILOETermsAndConditions = nameof(ILOETermsAndConditions);
			public const string ILOEPolicyDetails = nameof(ILOEPolicyDetails);
			public const string ILOEOldPolicyDetails = nameof(ILOEOldPolicyDetails);
			public const string ILOEVideo = nameof(ILOEVideo);
			public const string ILOEProcessingPayment = nameof(ILOEProcessingPayment);
			public const string ILOEPaymentStatus = nameof(ILOEPaymentStatus);

		}

		/// <summary>
		/// HR keys carry no HR tag in their values. AllPayslips is "AllPayslips", so a top-level
		/// key with the same name would produce the same string.
		/// </summary>
		public static class HR
		{
			public const string AllPayslips = nameof(AllPayslips);
			public const string DocumentPreview = nameof(DocumentPreview);
			public const string PayslipsNotSubscribed = nameof(PayslipsNotSubscribed);

			/// <summary>
			/// This class is nested two levels deep, yet its values stay flat:
			/// NavigationKeys.HR.LeaveManagement.LeaveRequestsMain is "LeaveRequestsMain".
			/// </summary>
			public static class LeaveManagement
			{
				public const string LeaveRequestsMain = nameof(LeaveRequestsMain);
				public const string LeaveRequestsHistory = nameof(LeaveRequestsHistory);
				public const string LeaveRequestsBalance = nameof(LeaveRequestsBalance);
				public const string LeaveRequestsNewRequest = nameof(LeaveRequestsNewRequest);
				/// <summary>
				/// The value is the identifier exactly as spelled, "NotSubscibedUser", so any
				/// stored key must use that same spelling.
				/// </summary>
				public const string NotSubscibedUser = nameof(NotSubscibedUser);
			}
		}

		/// <summary>
		/// The EWA keys run parallel to the SalaryAdvance set: eligibility check, result, amount,
		/// summary, congratulations, video, requirements and terms. The two sets remain separate
		/// strings.
		/// </summary>
		public static class EWA
		{
			public const string EWAEligibilityCheck = nameof(EWAEligibilityCheck);
			public const string EWAEligibilityCheckResult = nameof(EWAEligibilityCheckResult);
			public const string EWAAmount = nameof(EWAAmount);
			public const string EWASummary = nameof(EWASummary);
			public const string EWACongratulations = nameof(EWACongratulations);
			public const string EWAVideo = nameof(EWAVideo);
			public const string EWARequirements = nameof(EWARequirements);
			public const string EWATermsAndConditions = nameof(EWATermsAndConditions);
		}

		/// <summary>
		/// Bill payment keys sit at top level between nested classes. Only some carry the
		/// BillPayments prefix; PaymentDetail, SelectProvider and BillSummary do not.
		/// </summary>
		public const string BillPaymentsMain = nameof(BillPaymentsMain);
		public const string BillPaymentsAllBills = nameof(BillPaymentsAllBills);
		public const string BillPaymentsStatus = nameof(BillPaymentsStatus);
		public const string PaymentDetail = nameof(PaymentDetail);
		public const string SelectBillerCategory = nameof(SelectBillerCategory);
		public const string SelectProvider = nameof(SelectProvider);
		public const string BillerDetail = nameof(BillerDetail);
		public const string BillerReview = nameof(BillerReview);
		public const string BillSummary = nameof(BillSummary);
		public const string BillPaymentsNoKYC = nameof(BillPaymentsNoKYC);
		public const string BillPaymentsInputAmount = nameof(BillPaymentsInputAmount);
		public const string BillPaymentsPackages = nameof(BillPaymentsPackages);

		/// <summary>
		/// The NOL class adds no tag to its values. The NolRechargeStatus here and the top-level
		/// NolRechargeStatus below both equal "NolRechargeStatus", so they name one and the same
		/// key.
		/// </summary>
		public static class NOL
		{
			public const string NolRechargeAmountSelection = nameof(NolRechargeAmountSelection);
			public const string NolRechargeSummary = nameof(NolRechargeSummary);
			public const string NolRecharge = nameof(NolRecharge);
			public const string EnterNewNolCardDetails = nameof(EnterNewNolCardDetails);
			public const string NolRechargeStatus = nameof(NolRechargeStatus);
            public const string NolRechargeMain = nameof(NolRechargeMain);
        }
        /// <summary>
        /// NolVideoTips sits at top level rather than in NOL. Placement changes only how the
        /// constant is referenced, never its value.
        /// </summary>
        public const string NolVideoTips = nameof(NolVideoTips);
        /// <summary>
        /// This holds the same string as NavigationKeys.NOL.NolRechargeStatus. One switch cannot
        /// list both as case labels, because the compiler rejects duplicate case values.
        /// </summary>
        public const string NolRechargeStatus = nameof(NolRechargeStatus);
        public const string SelectLanguage = nameof(SelectLanguage);

		/// <summary>
		/// Most keys here end with QuavoZo, but a few, such as the lucky draw and life insurance
		/// containers, do not carry that tag.
		/// </summary>
		public static class QuavoZo
		{
			public const string QuavoZoVideoHelper = nameof(QuavoZoVideoHelper);
			public const string QuavoZoCongratulations = nameof(QuavoZoCongratulations);
			public const string ValuePropsQuavoZo = nameof(ValuePropsQuavoZo);
			public const string OnboardingQuavoZo = nameof(OnboardingQuavoZo);
			public const string OnboardingVideoHelperQuavoZo = nameof(OnboardingVideoHelperQuavoZo);
			public const string LuckyDrawContainer = nameof(LuckyDrawContainer);
			public const string LifeInsuranceContainer = nameof(LifeInsuranceContainer);
			public const string LuckyDrawWinnerQuavoZo = nameof(LuckyDrawWinnerQuavoZo);
			public const string LifeInsuranceAddNomineeQuavoZo = nameof(LifeInsuranceAddNomineeQuavoZo);
			public const string LifeInsuranceRelationshipPickerQuavoZo = nameof(LifeInsuranceRelationshipPickerQuavoZo);
			public const string LifeInsuranceResultStatusQuavoZo = nameof(LifeInsuranceResultStatusQuavoZo);
			public const string CountryPickerQuavoZo = nameof(CountryPickerQuavoZo);
			public const string NomineePolicyDetailsQuavoZo = nameof(NomineePolicyDetailsQuavoZo);
			public const string UnsubscribeQuavoZo = nameof(UnsubscribeQuavoZo);
			public const string UnsubscribeVideoHelperQuavoZo = nameof(UnsubscribeVideoHelperQuavoZo);
			public const string UnsubscribeStatusQuavoZo = nameof(UnsubscribeStatusQuavoZo);
			public const string GenericVideoScreenQuavoZo = nameof(GenericVideoScreenQuavoZo);
        }

		public static class DashboardCards
		{
			public const string DashboardCardsAtmPin = nameof(DashboardCardsAtmPin);
			public const string DashboardCardsBalance = nameof(DashboardCardsBalance);
			public const string DashboardCardsContactUs = nameof(DashboardCardsContactUs);
			public const string DashboardCardsDirectTransfer = nameof(DashboardCardsDirectTransfer);
			public const string DashboardCardsLoyaltyProgram = nameof(DashboardCardsLoyaltyProgram);
			public const string DashboardCardsMoneyTransfer = nameof(DashboardCardsMoneyTransfer);
			public const string DashboardCardsRecentMoneyTransfer = nameof(DashboardCardsRecentMoneyTransfer);
			public const string DashboardCardsMobileRecharge = nameof(DashboardCardsMobileRecharge);
			public const string DashboardCardsReferralProgram = nameof(DashboardCardsReferralProgram);
			public const string DashboardCardsEWA = nameof(DashboardCardsEWA);
			public const string DashboardCardsSmsServices = nameof(DashboardCardsSmsServices);
			public const string DashboardCardsTips = nameof(DashboardCardsTips);
			/// <summary>
			/// This value begins with DashboardCard, not DashboardCards, so a prefix test on
			/// "DashboardCards" would miss it.
			/// </summary>
			public const string DashboardCardCarousel = nameof(DashboardCardCarousel);
            /// <summary>
            /// This key and DashboardCardsReferralProgram are distinct strings; the Light suffix
            /// alone separates them.
            /// </summary>
            public const string DashboardCardsReferralProgramLight = nameof(DashboardCardsReferralProgramLight);
			public const string DashboardCardsBNPL = nameof(DashboardCardsBNPL);
			public const string DashboardCardsQuickActions = nameof(DashboardCardsQuickActions);
			public const string DashboardCardsRepeatTransfers = nameof(DashboardCardsRepeatTransfers);
			public const string DashboardCardsFreeTransferExpiry = nameof(DashboardCardsFreeTransferExpiry);
			public const string DashboardCardsGoldIncentive = nameof(DashboardCardsGoldIncentive);
		}

		/// <summary>
		/// Only ExpiringCardRenewalSection repeats the class name; the other values are short
		/// names like CardRenewalFAQ.
		/// </summary>
		public static class ExpiringCardRenewal
		{
			public const string ExpiringCardRenewalSection = nameof(ExpiringCardRenewalSection);
			public const string CardRenewalFAQ = nameof(CardRenewalFAQ);
			public const string ProcessingNewCardActivation = nameof(ProcessingNewCardActivation);
		}

		/// <summary>
		/// This nested class has the same simple name as the BelteZo.Models.MoneyTransfer
		/// namespace. Inside NavigationKeys the name MoneyTransfer binds to this class, so the
		/// namespace must be reached by its full name there.
		/// </summary>
		public static class MoneyTransfer
		{
			public const string MoneyTransferSearchBank = nameof(MoneyTransferSearchBank);
			public const string MoneyTransferSearchBankBranch = nameof(MoneyTransferSearchBankBranch);
			public const string MoneyTransferCountrySelection = nameof(MoneyTransferCountrySelection);
			/// <summary>
			/// BeneficiaryDetails has no MoneyTransfer prefix. It is a different string from
			/// MobileRechargeBeneficiaryDetails and MoneyTransferBeneficiaryPersonalDetails above.
			/// </summary>
			public const string BeneficiaryDetails = nameof(BeneficiaryDetails);
			public const string MoneyTransferStoriesVideo = nameof(MoneyTransferStoriesVideo);
			public const string MoneyTransferFreeTransferVideo = nameof(MoneyTransferFreeTransferVideo);
			public const string MoneyTransferSpinWheel = nameof(MoneyTransferSpinWheel);
			public const string MoneyTransferGoldTicket = nameof(MoneyTransferGoldTicket);
			public const string MoneyTransferGoldIncentiveVideo = nameof(MoneyTransferGoldIncentiveVideo);
			public const string MoneyTransferAcquisitionGoldTicket = nameof(MoneyTransferAcquisitionGoldTicket);
		}

		/// <summary>
		/// Every value here begins with SalaryAdvance, so none can equal an EWA key even where the
		/// steps match.
		/// </summary>
		public static class SalaryAdvance
		{
			public const string SalaryAdvanceEligibilityCheck = nameof(SalaryAdvanceEligibilityCheck);
			public const string SalaryAdvanceEligibilityCheckResult = nameof(SalaryAdvanceEligibilityCheckResult);
			public const string SalaryAdvanceAmount = nameof(SalaryAdvanceAmount);
			public const string SalaryAdvanceRequirements = nameof(SalaryAdvanceRequirements);
			public const string SalaryAdvanceOnboarding = nameof(SalaryAdvanceOnboarding);
			public const string SalaryAdvanceSummary = nameof(SalaryAdvanceSummary);
			public const string SalaryAdvanceCongratulations = nameof(SalaryAdvanceCongratulations);
			public const string SalaryAdvanceTermsAndConditions = nameof(SalaryAdvanceTermsAndConditions);
			public const string SalaryAdvanceUnavailable = nameof(SalaryAdvanceUnavailable);
			public const string SalaryAdvanceVideo = nameof(SalaryAdvanceVideo);
			public const string SalaryAdvanceAECB = nameof(SalaryAdvanceAECB);
			public const string SalaryAdvanceVideoConfirmation = nameof(SalaryAdvanceVideoConfirmation);
		}
		
		/// <summary>
		/// The class is Donation, singular, while its first key is "Donations". The class name is
		/// part of neither value.
		/// </summary>
		public static class Donation
		{
			public const string Donations = nameof(Donations);
			public const string DonationAmount = nameof(DonationAmount);
		}

		/// <summary>
		/// BNPL keys stay at top level rather than in a nested class. Only the identifier, never
		/// the placement, decides each value.
		/// </summary>
		public const string BNPLProductList = nameof(BNPLProductList);
		public const string BNPLOrderSummary = nameof(BNPLOrderSummary);
		public const string BNPLDeliveryForm = nameof(BNPLDeliveryForm);
		public const string BNPLOrderSuccessful = nameof(BNPLOrderSuccessful);
		/// <summary>
		/// LoginVideo is a separate key from Login; the two strings only share a prefix.
		/// </summary>
		public const string LoginVideo = nameof(LoginVideo);
	}
}
