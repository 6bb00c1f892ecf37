/*
 * Turns the platform-neutral navigation requests of NavigationServiceBase into Android activity
 * launches and finishes. NavigateToAsync filters out empty or self-targeted keys and records the
 * source key. It then picks a helper by link type and runs it on the UI thread without awaiting
 * it. Every helper maps the string key to an activity type through GetDestinationActivityType. An
 * unknown key is reported through the resolved IErrorHandler, except in DismissAsync, which logs
 * it and simply closes the current screen. All helpers act on whatever activity is current at the
 * moment they run.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Droid.Base;
using BelteZo.Droid.Core;
using BelteZo.Droid.Core.AppUnblock;
using BelteZo.Droid.Core.CardRenewal;
using BelteZo.Droid.Core.QuavoZo;
using BelteZo.Droid.Core.QuavoZo.Enrollment;
using BelteZo.Droid.Core.Donations;
using BelteZo.Droid.Core.QuavoZo.LifeInsurance;
using BelteZo.Droid.Core.Recharge;
using BelteZo.Droid.Core.BiometricLogin;
using BelteZo.Droid.Core.BillPayments;
using BelteZo.Droid.Core.BlockCard;
using BelteZo.Droid.Core.BNPL;
using BelteZo.Droid.Core.QuavoZo.Insurance;
using BelteZo.Droid.Core.QuavoZo.Insurance.CountryPicker;
using BelteZo.Droid.Core.QuavoZo.Onboarding;
using BelteZo.Droid.Core.QuavoZo.Unsubscribe;
using BelteZo.Droid.Core.Camera.CameraX;
using BelteZo.Droid.Core.MoneyTransfer;
using BelteZo.Droid.Core.MoneyTransfer.AddBeneficiary;
using BelteZo.Droid.Core.MoneyTransfer.DirectTransfer;
using BelteZo.Droid.Core.Countries;
using BelteZo.Droid.Core.DeviceBinding;
using BelteZo.Droid.Core.Dashboard;
using BelteZo.Droid.Core.Deeplinking;
using BelteZo.Droid.Core.EditBeneficiaries;
using BelteZo.Droid.Core.Email;
using BelteZo.Droid.Core.EWA;
using BelteZo.Droid.Core.HR.LeaveManagement;
using BelteZo.Droid.Core.Onboarding;
using BelteZo.Droid.Core.HR.Payslips;
using BelteZo.Droid.Core.ILOE;
using BelteZo.Droid.Core.InAppRating;
using BelteZo.Droid.Core.ContactUs;
using BelteZo.Droid.Core.NOL;
using BelteZo.Droid.Core.Nol;
using BelteZo.Droid.Core.MobileRecharge;
using BelteZo.Droid.Core.MobileRecharge.AutomaticRechargeDeactivation;
using BelteZo.Droid.Core.MobileRecharge.InternationalRecharge;
using BelteZo.Droid.Core.Multilanguage;
using BelteZo.Droid.Core.Password;
using BelteZo.Droid.Core.PinReveal;
using BelteZo.Droid.Core.Profile;
using BelteZo.Droid.Core.ReferralProgram;
using BelteZo.Droid.Core.SalaryAdvance;
using BelteZo.Droid.Core.SignUp;
using BelteZo.Droid.Core.SpendPolicies;
using BelteZo.Droid.Core.Start;
using BelteZo.Droid.Core.Start.LoginExperiment;
using BelteZo.Droid.Core.Subscriptions;
using BelteZo.Droid.Core.Transactions;

namespace BelteZo.Droid.ViewServices
{
    /// <summary>
    /// Navigation keys are screen names; the only mapping from key to screen is the switch in
    /// GetDestinationActivityType, so a key missing there cannot be shown on Android.
    /// </summary>
    public class AndroidNavigationService : NavigationServiceBase
    {
        /// <summary>
        /// Used only by DismissAsync, to log a dismiss whose key maps to no activity.
        /// </summary>
        private readonly IEventTrackingManager _eventTrackingManager;
        /// <summary>
        /// Re-read on every access rather than cached, so each step works on whichever activity is
        /// current at that moment, even after an earlier step started or finished one.
        /// </summary>
        private static Activity CurrentActivity => Application.CurrentActivity;

        /// <summary>
        /// The navigation parameters service goes to the base class; the event tracker is kept for
        /// error reporting during dismissal.
        /// </summary>
        public AndroidNavigationService(INavigationParametersService navigationParametersService,
                                        IEventTrackingManager eventTrackingManager) : base(navigationParametersService) =>
            _eventTrackingManager = eventTrackingManager;

        /// <summary>
        /// Returns at once; the navigation itself is queued onto the UI thread and not awaited, so
        /// an awaiting caller resumes before the new activity has started.
        /// </summary>
        public override Task NavigateToAsync(string sourceKey, string destinationKey,
                                             NavigationLink navigationLink = NavigationLink.Simple)
        {
            // String == is an ordinal, case-sensitive comparison, so navigating from "Dashboard"
            // to "Dashboard" is a no-op, while "dashboard" to "Dashboard" proceeds. In the no-op
            // case NavigatedFrom is not updated either.
            if (string.IsNullOrWhiteSpace(destinationKey) || sourceKey == destinationKey)
                return Task.CompletedTask;

            // Set before anything is dispatched, so it holds the source key even when the target
            // key later turns out to be unknown.
            NavigationServiceParameters.NavigatedFrom = sourceKey;

            // RunOnUiThread runs the lambda straight away when called on the UI thread and posts
            // it otherwise, because activities may only be started and finished from that thread.
            CurrentActivity.RunOnUiThread(() =>
            {
                // Each helper's task is handed to FireAndForgetSafeAsync rather than returned, so
                // a failure inside it does not surface through the task this method returns.
                switch (navigationLink)
                {
                    // For Dismiss, destinationKey names the screen being returned to, not the one
                    // being closed.
                    case NavigationLink.Dismiss:
                        TaskUtilities.FireAndForgetSafeAsync(DismissAsync(destinationKey));
                        break;

                    // Both modal links start the destination for a result, with request code 0.
                    case NavigationLink.Modal:
                    // FullScreenModal behaves exactly like Modal; both start the screen for a result.
                    case NavigationLink.FullScreenModal:
                        TaskUtilities.FireAndForgetSafeAsync(NavigateModalAsync(destinationKey));
                        break;

                    // Replaces the whole back stack with the destination.
                    case NavigationLink.Root:
                        TaskUtilities.FireAndForgetSafeAsync(NavigateRootAsync(destinationKey));
                        break;

                    // Simple, and any link value not listed above, is treated as a plain push.
                    default:
                        // The default case also catches enum values added later, so they push a
                        // plain screen unless a case is added here.
                        TaskUtilities.FireAndForgetSafeAsync(NavigateSimpleAsync(destinationKey));
                        break;
                }
            });

            return Task.CompletedTask;
        }

        /// <summary>
        /// Only the presence of a key matters, never its value. No key finishes the current
        /// activity, running a reverse transition if one is set up. Any non-blank key instead calls
        /// FinishAffinity, which also finishes the activities below it in the task that share its
        /// affinity.
        /// </summary>
        public override Task NavigateBackAsync(string destinationKey = null)
        {
            if (string.IsNullOrWhiteSpace(destinationKey))
                CurrentActivity.FinishAfterTransition();
            else
                CurrentActivity.FinishAffinity();

            // Both finish calls are synchronous requests, so nothing is awaited.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Unlike the Dismiss link of NavigateToAsync, this runs DismissAsync on the caller's
        /// thread and returns its task for the caller to await. It also leaves NavigatedFrom
        /// unchanged.
        /// </summary>
        public override Task DismissModalAsync(string destinationKey) => DismissAsync(destinationKey);

        /// <summary>
        /// A blank key does nothing. An unmapped key goes to the generic error handler, and its
        /// task is returned so the error path can be observed.
        /// </summary>
        private Task NavigateModalAsync(string destinationKey)
        {
            if (!string.IsNullOrWhiteSpace(destinationKey))
            {
                // The flag is set on the current screen before the new one starts, so ActivityBase
                // code that runs as the current screen leaves can tell this departure is a modal
                // opening.
                if (CurrentActivity is ActivityBase activity)
                    activity.IsMovingToModal = true;

                // The request code 0 below is what ties this launch to the Ok result that
                // DismissAsync sets when the modal is closed.
                Type destinationActivityType = GetDestinationActivityType(destinationKey);
                if (destinationActivityType != null)
                    CurrentActivity.StartActivityForResult(destinationActivityType, 0);
                else
                    return HandleMissingActivityTypeAsync(destinationKey);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the current screen with an Ok result and, for two destinations, also brings the
        /// destination forward. All other mapped keys only finish the current activity and rely on
        /// the one underneath being the destination.
        /// </summary>
        private async Task DismissAsync(string destinationKey)
        {
            // The result is set before finishing, because an activity started with
            // StartActivityForResult delivers its result when it finishes.
            const Result resultCode = Result.Ok;
            // Set even when the key turns out to be unknown, so the caller still receives Ok.
            CurrentActivity.SetResult(resultCode);

            // A null key reaches the switch's default case and yields null here, so it takes the
            // logging branch rather than throwing.
            Type destinationActivityType = GetDestinationActivityType(destinationKey);
            if (destinationActivityType == null)
            {
                // The error is logged and awaited before the screen is closed; no error dialog is
                // shown on this path, unlike the other helpers.
                await _eventTrackingManager.ErrorAsync($"[NAVIGATION] null destinationActivityType for {destinationKey} in DismissAsync");
                CurrentActivity.FinishAfterTransition();
            }
            else if (destinationActivityType.Equals(typeof(LeaveRequestsMainActivity)))
            {
                // Leave Management - Using direct navigation as destination is not in the modals stack
                Intent toMainIntent = new Intent(CurrentActivity, destinationActivityType);
                // ResolveActivityInfo returns null when no activity in the package matches the
                // intent. Only that match decides which launch path is used below.
                bool leaveRequestsMainActivityExists = toMainIntent.ResolveActivityInfo(CurrentActivity.PackageManager, 0) != null;

                // The current screen is finished before the destination is started, so it is not
                // left beneath the destination.
                CurrentActivity.FinishAfterTransition();

                // When the intent resolves, it is launched with ReorderToFront; otherwise the
                // screen is pushed through NavigateSimpleAsync, which maps the same key again.
                if (leaveRequestsMainActivityExists)
                {
                    // SetFlags replaces any flags already on the intent. ReorderToFront moves an
                    // existing instance in the task to the front instead of creating another on
                    // top.
                    toMainIntent.SetFlags(ActivityFlags.ReorderToFront);
                    CurrentActivity.StartActivity(toMainIntent);
                }
                else
                    TaskUtilities.FireAndForgetSafeAsync(NavigateSimpleAsync(destinationKey));
            }
            else if (destinationActivityType.Equals(typeof(CongratulationsActivity)))
            {
                // Backward navigation to Congratulations from Mobile Recharge
                CurrentActivity.FinishAfterTransition();

                // After the current screen is finished, a new Congratulations activity is pushed,
                // instead of falling back to whatever screen sits underneath.
                TaskUtilities.FireAndForgetSafeAsync(NavigateSimpleAsync(destinationKey));
            }
            else
                CurrentActivity.FinishAfterTransition();
        }

        /// <summary>
        /// Pushes the destination onto the current task, so Back returns to the screen that started
        /// it. A blank key does nothing.
        /// </summary>
        private Task NavigateSimpleAsync(string destinationKey)
        {
            if (!string.IsNullOrWhiteSpace(destinationKey))
            {
                Type destinationActivityType = GetDestinationActivityType(destinationKey);
                // This launch has no intent flags, so each call stacks a new instance, even when
                // one of that type is already in the task.
                if (destinationActivityType != null)
                    CurrentActivity.StartActivity(destinationActivityType);
                else
                    return HandleMissingActivityTypeAsync(destinationKey);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// A blank key does nothing, and an unmapped key goes to the same error handler as the
        /// other helpers.
        /// </summary>
        private Task NavigateRootAsync(string destinationKey)
        {
            if (!string.IsNullOrWhiteSpace(destinationKey))
            {
                Type destinationActivityType = GetDestinationActivityType(destinationKey);
                if (destinationActivityType != null)
                {
                    var intent = new Intent(CurrentActivity, destinationActivityType);
                    // NewTask together with ClearTask empties the task before the destination
                    // starts, so the destination becomes the only activity and Back from it leaves
                    // the task. ClearTop is also set.
                    intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.ClearTop | ActivityFlags.NewTask);
                    CurrentActivity.StartActivity(intent);
                }
                else
                    return HandleMissingActivityTypeAsync(destinationKey);
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Obtain the destination activity by checking the view model name
        /// </summary>
        /// <param name="destinationKey"></param>
        /// <returns></returns>
        private Type GetDestinationActivityType(string destinationKey)
        {
            // Ex. IntroductivePageActivity from IntroductivePage
            switch (destinationKey)
            {
                // Start Feature
                case "IntroductivePage": return typeof(IntroductivePageActivity);
                // Sign Up Feature
                case "PrepareSignUp": return typeof(PrepareSignUpActivity);
                // Keys are matched exactly and are case-sensitive. Most follow the pattern key
                // plus "Activity", but several do not, so always read the returned type here
                // instead of deriving it from the key.
                case "SelectCardType": return typeof(SelectCardTypeActivity);
                case "PhoneNumber": return typeof(PhoneNumberActivity);
                // Example of the casing rule: the key "OtpCode" returns OTPCodeActivity, while
                // "OTPCode" matches no case and returns null.
                case "OtpCode": return typeof(OTPCodeActivity);
                case "NewPassword": return typeof(NewPasswordActivity);
                case "NewPasswordHelpVideo": return typeof(NewPasswordHelpVideoActivity);
                case "TermsAndConditions": return typeof(TermsAndConditionsActivity);
                case "IdPhotoFront": return typeof(IdPhotoFrontActivity);
                // The camera keys map to the CameraX activities, so "CameraFront" opens
                // CameraXFrontActivity.
                case "CameraFront": return typeof(CameraXFrontActivity);
                case "CameraFrontConfirmation": return typeof(CameraFrontConfirmationActivity);
                case "IdPhotoBack": return typeof(IdPhotoBackActivity);
                case "CameraBack": return typeof(CameraXBackActivity);
                case "CheckUserData": return typeof(CheckUserDataActivity);
                case "Selfie": return typeof(SelfieActivity);
                case "SelfieHelp": return typeof(SelfieHelpActivity);
                case "CameraSelfie": return typeof(CameraXSelfieActivity);
                case "SelfieConfirmation": return typeof(SelfieConfirmationActivity);
                // DismissAsync tests for this type, so dismissing toward "Congratulations"
                // finishes the current screen and pushes a new one.
                case "Congratulations": return typeof(CongratulationsActivity);
                // E-mail feature
                case "Email": return typeof(EmailActivity);
                // Onboarding feature
                case "Onboarding": return typeof(OnboardingActivity);
                // Card features
                case "IdRequirements": return typeof(IdRequirementsActivity);
                case "IdPhotoHelp": return typeof(IdPhotoHelpActivity);
                case "ContactUs": return typeof(ContactUsActivity);
                case "OldPassword": return typeof(OldPasswordActivity);
                // Money Transfer
                case "MoneyTransferMain": return typeof(MoneyTransferMainActivity);
                case "CountrySelection": return typeof(CountrySelectionActivity);
                case "MoneyTransferRates": return typeof(MoneyTransferRatesActivity);
                case "MoneyTransferRateComparison": return typeof(MoneyTransferRateComparisonActivity);
                case "MoneyTransferRateComparisonVideo": return typeof(MoneyTransferRateComparisonVideoActivity);
                case "MoneyTransferSelectOption": return typeof(MoneyTransferSelectOptionActivity);
                // Dashboard
                case "Dashboard": return typeof(DashboardActivity);
                case "Profile": return typeof(ProfileActivity);
                // Subscriptions
                case "ManageSubscriptions": return typeof(SubscriptionsActivity);
                case "SubscriptionDetails": return typeof(SubscriptionDetailsActivity);
                // Mobile Recharge
                case "MobileRechargeMain": return typeof(MobileRechargeMainActivity);
                // The key and the type differ here: "MobileRechargeStatus" opens
                // MobileRechargeDetailsActivity.
                case "MobileRechargeStatus": return typeof(MobileRechargeDetailsActivity);
                case "MoneyTransferSummary": return typeof(MoneyTransferSummaryActivity);
                case "MoneyTransferInfo": return typeof(MoneyTransferInfoActivity);
                case "EditBeneficiaries": return typeof(EditBeneficiariesActivity);
                case "MoneyTransferBeneficiaryPersonalDetails": return typeof(MoneyTransferBeneficiaryPersonalDetailsActivity);
                case "MoneyTransferBeneficiaryBankDetails": return typeof(MoneyTransferBeneficiaryBankDetailsActivity);
                case "MoneyTransferBeneficiaryBankAccount": return typeof(MoneyTransferBeneficiaryBankAccountActivity);
                case "MoneyTransferBeneficiaryReview": return typeof(MoneyTransferBeneficiaryReviewActivity);
                case "MobileRechargeBeneficiaryDetails": return typeof(MobileRechargeBeneficiaryDetailsActivity);
                case "InternationalCallingCardSelectOperator": return typeof(InternationalCallingCardSelectOperatorActivity);
                case "InternationalCallingCardSelectAmount": return typeof(InternationalCallingCardSelectAmountActivity);
                case "InternationalCallingCardActivationInfo": return typeof(InternationalCallingCardActivationInfoActivity);
                case "LocalRechargeMain": return typeof(LocalRechargeMainActivity);
                case "MobileRechargeSummary": return typeof(MobileRechargeSummaryActivity);
                case "InternationalRechargeSelectProduct": return typeof(InternationalRechargeSelectProductActivity);
                case "MobileRechargeCongratulations": return typeof(MobileRechargeCongratulationsActivity);
                // Card Blocking Feature
                case "BlockCard": return typeof(BlockCardActivity);
                case "RequestCard": return typeof(RequestCardActivity);
                // Transactions
                case "Transactions": return typeof(TransactionsActivity);
                case "Statements": return typeof(StatementsActivity);
                case "SoftCopy": return typeof(SoftCopyActivity);
                case "StatementPurchased": return typeof(StatementPurchasedActivity);
                case "MoneyTransferReasons": return typeof(MoneyTransferReasonsActivity);
                case "MoneyTransferDetails": return typeof(MoneyTransferDetailsActivity);
                // "PaymentDetail" opens BillPaymentDetailsActivity.
                case "PaymentDetail": return typeof(BillPaymentDetailsActivity);
                case "SeeAtmPinNow": return typeof(SeeAtmPinNowActivity);
                // PIN Reveal
                case "PinRevealRequirements": return typeof(PinRevealRequirementsActivity);
                case "PinNumber": return typeof(PinNumberActivity);
                case "CardNumberV2": return typeof(CardNumberV2Activity);
                case "CardSecurityCode": return typeof(CardSecurityCodeActivity);
                case "PinRevealCongratulations": return typeof(PinRevealCongratulationsActivity);
                case "FeesAndCharges": return typeof(FeesAndChargesActivity);
                case "PinRevealTryAgain": return typeof(PinRevealTryAgainActivity);
                case "MoneyTransferSelectMethod": return typeof(MoneyTransferSelectMethodActivity);
                case "MoneyTransferRateSendMoney": return typeof(MoneyTransferRateSendMoneyActivity);
                case "EnterAtmPin": return typeof(EnterAtmPinActivity);
                case "AppUnblockMaxAttempts": return typeof(AppUnblockMaxAttemptsActivity);
                case "ReferralProgramInvite": return typeof(ReferralProgramInviteActivity);
                case "DirectTransferAmount": return typeof(DirectTransferAmountActivity);
                case "DirectTransferDetails": return typeof(DirectTransferDetailsActivity);
                case "DirectTransferMain": return typeof(DirectTransferMainActivity);
                // Salary Advance
                case "SalaryAdvanceEligibilityCheck": return typeof(SalaryAdvanceEligibilityCheckActivity);
                case "SalaryAdvanceEligibilityCheckResult": return typeof(SalaryAdvanceEligibilityCheckResultActivity);
                case "SalaryAdvanceAmount": return typeof(SalaryAdvanceAmountActivity);
                case "SalaryAdvanceRequirements": return typeof(SalaryAdvanceRequirementsActivity);
                case "SalaryAdvanceSummary": return typeof(SalaryAdvanceSummaryActivity);
                case "SalaryAdvanceCongratulations": return typeof(SalaryAdvanceCongratulationsActivity);
                // HR
                case "LeaveRequestsMain": return typeof(LeaveRequestsMainActivity);
                case "LeaveRequestsNewRequest": return typeof(LeaveRequestsNewRequestActivity);
                case "NotSubscibedUser": return typeof(LeaveRequestNotSubscribedUserActivity);
                case "AllPayslips": return typeof(AllPayslipsActivity);
                case "DocumentPreview": return typeof(DocumentPreviewActivity);
                case "PayslipsNotSubscribed": return typeof(PayslipsNotSubscribedActivity);
                // Language
                case "SelectLanguage": return typeof(SelectLanguageActivity);
                // Money transfer search bank and search bank branch
                case "MoneyTransferSearchBank": return typeof(MoneyTransferSearchBankActivity);
                case "MoneyTransferSearchBankBranch": return typeof(MoneyTransferSearchBankBranchActivity);
                case "OnlinePurchaseLimits": return typeof(OnlinePurchaseLimitsActivity);
                case "SalaryAdvanceTermsAndConditions": return typeof(SalaryAdvanceTermsAndConditionsActivity);
                // Money Transfer Loyalty Status
                case "MoneyTransferLoyaltyStatus": return typeof(MoneyTransferLoyaltyStatusActivity);
                case "MoneyTransferReferralProgram": return typeof(MoneyTransferReferralProgramActivity);
                // BillPayments
                case "BillPaymentsMain": return typeof(BillPaymentsMainActivity);
                case "SelectBillerCategory": return typeof(SelectCategoryActivity);
                case "SelectProvider": return typeof(SelectProviderActivity);
                case "BillerDetail": return typeof(BillerDetailActivity);
                case "BillerReview": return typeof(BillerReviewActivity);
                case "BillSummary": return typeof(BillSummaryActivity);
                case "BillPaymentsInputAmount": return typeof(BillPaymentsInputAmountActivity);
                case "BillPaymentsPackages": return typeof(BillPaymentsPackagesActivity);
                // Biometric Login
                case "BiometricLoginPermission": return typeof(BiometricLoginPermissionActivity);
                case "BiometricLoginDeviceConfirmation": return typeof(BiometricLoginDeviceConfirmationActivity);
                // Security Alert
                case "SecurityAlertSubscription": return typeof(SecurityAlertSubscriptionActivity);
                // BNPL
                case "BNPLProductList": return typeof(BNPLProductListActivity);
                case "BNPLOrderSummary": return typeof(BNPLOrderSummaryActivity);
                case "BNPLDeliveryForm": return typeof(BNPLDeliveryFormActivity);
                case "BNPLOrderSuccessful": return typeof(BNPLOrderSuccessfulActivity);
                // Login
                case "Login": return typeof(LoginActivity);
                case "InAppRating": return typeof(InAppRatingActivity);
                case "SalaryAdvanceUnavailable": return typeof(SalaryAdvanceUnavailableActivity);

                // ILOE
                case "ILOESelectPremium": return typeof(ILOESelectPremiumActivity);
                case "ILOEVideo": return typeof(ILOEVideoActivity);
                case "ILOEProcessingPayment": return typeof(ILOEProcessingPaymentActivity);
                case "ILOEPaymentStatus": return typeof(ILOEPaymentStatusActivity);
                case "ILOETermsAndConditions": return typeof(ILOETermsAndConditionsActivity);
                case "ILOESummary": return typeof(ILOESummaryActivity);
                case "ILOEPolicyStatus": return typeof(ILOEPolicyStatusActivity);
                case "ILOEPolicyDetails": return typeof(ILOEPolicyDetailsActivity);
                case "MobileRechargeOperatorSelection": return typeof(MobileRechargeOperatorSelectionActivity);
                case "SecuritySMSSubscription": return typeof(SecuritySMSSubscriptionActivity);

                // Add Beneficiary
                case "MoneyTransferBeneficiarySelectOption": return typeof(MoneyTransferBeneficiarySelectOptionActivity);

                // Salary Advance
                case "SalaryAdvanceVideo": return typeof(SalaryAdvanceVideoActivity);
                // Salary Advance AECB
                case "SalaryAdvanceAECB": return typeof(SalaryAdvanceAECBActivity);
                case "EWAEligibilityCheck": return typeof(EWAEligibilityCheckActivity);
                case "EWAEligibilityCheckResult": return typeof(EWAEligibilityCheckResultActivity);
                case "EWAAmount": return typeof(EWAAmountActivity);
                case "EWASummary": return typeof(EWASummaryActivity);
                case "EWACongratulations": return typeof(EWACongratulationsActivity);
                case "EWAVideo": return typeof(EWAVideoActivity);
                case "EWARequirements": return typeof(EWARequirementsActivity);
                case "EWATermsAndConditions": return typeof(EWATermsAndConditionsActivity);


                case "DeepLinking": return typeof(DeepLinkingActivity);
                case "LoginVideo": return typeof(LoginVideoActivity);
                case "MoneyTransferCountrySelection": return typeof(MoneyTransferCountrySelectionActivity);
                // Beneficiary details
                case "BeneficiaryDetails": return typeof(BeneficiaryDetailsActivity);
                case "MoneyTransferFraudWarning": return typeof(MoneyTransferFraudWarningActivity);
                
                // NOL
                case "NolRechargeMain": return typeof(NolRechargeMainActivity);
                // Two keys map to the same screen: "NolRecharge" and "NolRechargeMain" both return
                // NolRechargeMainActivity.
                case "NolRecharge": return typeof(NolRechargeMainActivity);
                case "EnterNewNolCardDetails": return typeof(EnterNewNolCardDetailsActivity);
                case "NolRechargeSummary": return typeof(NolRechargeSummaryActivity);
                case "NolRechargeAmountSelection": return typeof(NolRechargeAmountSelectionActivity);

                // Donations
                case "Donations": return typeof(DonationCampaignsActivity);
                case "DonationAmount": return typeof(EnterDonationAmountActivity);
                case "MoneyTransferCashPickupInfo": return typeof(MoneyTransferCashPickupInfoActivity);
                case "SalaryAdvanceVideoConfirmation": return typeof(SalaryAdvanceVideoConfirmationActivity);
                case "NolVideoTips": return typeof(NolVideoTipsActivity);
                case "NolRechargeStatus": return typeof(NolRechargeStatusActivity);
                case "ILOEOldPolicyDetails": return typeof(ILOEOldPolicyDetailsActivity);
                case "CardRenewalFAQ": return typeof(CardRenewalFAQActivity);
                case "DeviceBindingVideoHelper": return typeof(DeviceBindingVideoHelperActivity);
                case "SecuritySMSAwareness": return typeof(SecuritySMSAwarenessActivity);
                case "SecuritySMSMigrationVideo": return typeof(SecuritySMSMigrationVideoActivity);
                case "SecuritySMSMigrationConfirmation": return typeof(SecuritySMSMigrationConfirmationActivity);
                case "MoneyTransferStoriesVideo": return typeof(MoneyTransferStoriesVideoActivity);
                case "QuavoZoVideoHelper": return typeof(VideoHelperQuavoZoActivity);
                case "ValuePropsQuavoZo": return typeof(ValuePropsQuavoZoActivity);
                case "QuavoZoCongratulations": return typeof(CongratulationQuavoZoActivity);
                case "OnboardingVideoHelperQuavoZo": return typeof(OnBoardingVideoHelperQuavoZoActivity);
                case "ProcessingNewCardActivation": return typeof(ProcessingNewCardActivationActivity);
                case "OnboardingQuavoZo": return typeof(OnboardingQuavoZoActivity);
                case "MoneyTransferFreeTransferVideo": return typeof(MoneyTransferFreeTransferVideoActivity);
                case "MoneyTransferSpinWheel": return typeof(MoneyTransferSpinWheelActivity);
                case "MoneyTransferGoldTicket": return typeof(MoneyTransferGoldTicketActivity);
                case "UnsubscribeQuavoZo": return typeof(UnsubscribeQuavoZoActivity);
                case "UnsubscribeVideoHelperQuavoZo": return typeof(UnsubscribeVideoHelperActivity);
                case "UnsubscribeStatusQuavoZo": return typeof(UnsubscribeStatusQuavoZoActivity);
                case "LuckyDrawWinnerQuavoZo": return typeof(LuckyDrawWinnerQuavoZoActivity);
                case "GenericVideoScreenQuavoZo": return typeof(GenericVideoScreenQuavoZoActivity);
                case "CountryPickerQuavoZo": return typeof(CountryPickerQuavoZoActivity);
                case "NomineePolicyDetailsQuavoZo": return typeof(NomineePolicyDetailsQuavoZoActivity);
                case "MobileRechargeAutoRenewalVideo": return typeof(MobileRechargeAutoRenewalVideoActivity);
                case "MobileRechargeRatesExperimentVideo": return typeof(MobileRechargeRatesExperimentVideoActivity);
                case "MoneyTransferGoldIncentiveVideo": return typeof(MoneyTransferGoldIncentiveVideoActivity);
                case "MoneyTransferAcquisitionGoldTicket": return typeof(MoneyTransferAcquisitionGoldTicketActivity);
                case "LifeInsuranceAddNomineeQuavoZo": return typeof(LifeInsuranceAddNomineeQuavoZoActivity);
                case "LifeInsuranceRelationshipPickerQuavoZo": return typeof(LifeInsuranceRelationshipPickerQuavoZoActivity);
                case "LifeInsuranceResultStatusQuavoZo": return typeof(LifeInsuranceResultStatusQuavoZoActivity);
                case "AutomaticRechargeBundles": return typeof(AutomaticRechargeBundlesActivity);
                case "DeactivateRechargeBundleVideo": return typeof(DeactivateRechargeBundleVideoActivity);

                // Also reached for null, because a switch on a null string matches no case label.
                // The caller then takes its missing-screen path: the error handler for the
                // navigate helpers, or logging and finishing in DismissAsync.
                default: return null;
            }
        }

        /// <summary>
        /// The handler is resolved from the container on each call, and the current screen stays
        /// where it is.
        /// </summary>
        private async Task HandleMissingActivityTypeAsync(string destinationKey)
        {
            // The error key "Generic" is the only one passed from this class.
            var errorHandlerService = Container.Current.Resolve<IErrorHandler>();
            // new CancellationToken() can never be cancelled, so the handling runs to completion.
            await errorHandlerService?.HandleErrorAsync("Generic", new CancellationToken());
        }
    }
}
