/*
 * Drives the closing screen of several wizard flows, choosing its title and its next destination
 * from the WizardFlow string held in the shared navigation parameters. StartAsync reads earlier
 * results from navigation parameters, either the KYC face and name match checks or a bill payment
 * response, and stores them in Success, DaysToProcessBill and BillStatus. Setting Success or
 * BillStatus raises StepWizardTitle, so the title chosen in GetStepWizardTitle follows those
 * values. A successful ILOE ID update skips the screen and moves straight on. NavigateNextAsync
 * then routes by flow to a logout, a root screen, an in-app rating prompt, or a KYC and card PIN
 * check, all inside the busy counter.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Base.Bootstrap;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.ILOE;
using BelteZo.Core.Services.InAppRating;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.BillPayments;
using BelteZo.Models.Card;
using BelteZo.Models.Consts;
using BelteZo.Models.ILOE;
using BelteZo.Models.KYC;

namespace BelteZo.Core.Modules
{
    public class CongratulationsViewModel : WizardStepViewModelBase
    {
        private readonly ILoginService _loginService;
        private readonly IInAppRatingService _ratingService;
        private readonly IUsersService _usersService;
        /// <summary>
        /// True only when both the face match and the name match passed in a KYC flow. It stays
        /// false in every other flow, so GetStepWizardTitle falls through to the flow-specific
        /// messages.
        /// </summary>
        private bool _success;
        private int _daysToProcessBill;
        private string _billStatus;

        /// <summary>
        /// Leaves the wizard and makes Dashboard the new navigation root, whatever the flow.
        /// </summary>
        public IAsyncCommand SeeLaterAsyncCommand { get; }

        public bool Success
        {
            get => _success;
            private set
            {
                Set(ref _success, value, true, nameof(Success));
                // StepWizardTitle is raised here because GetStepWizardTitle returns the generic
                // congratulations text whenever Success is true.
                RaisePropertyChanged(nameof(StepWizardTitle));
            }
        }

        public int DaysToProcessBill
        {
            get => _daysToProcessBill;
            private set => Set(ref _daysToProcessBill, value);
        }

        public string BillStatus
        {
            get => _billStatus;
            private set
            {
                Set(ref _billStatus, value);
                // In the BillPayments flow the title depends on this status, so the title is
                // raised with it.
                RaisePropertyChanged(nameof(StepWizardTitle));
            }
        }

        public override string NavigationKey => "Congratulations";

        public CongratulationsViewModel(
            ITaskManagerFactory taskManagerFactory,
            IInAppRatingService ratingService,
            INavigationService navigationService,
            IUsersService usersService,
            ILoginService loginService)
            : base(taskManagerFactory, navigationService)
        {
            _loginService = loginService;
            _ratingService = ratingService;
            _usersService = usersService;

            SeeLaterAsyncCommand = Command.Async(ExecuteSeeLaterCommandAsync);
        }

        private async Task ExecuteSeeLaterCommandAsync()
        {
            await NavigateToAsync("Dashboard", NavigationLink.Root);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            var wizardFlow = NavigationServiceParameters.WizardFlow;

            // These three flows end a KYC identity check, so Success is worked out only for them.
            // Every other flow leaves it false.
            if (wizardFlow == "SignUp" ||
                wizardFlow == "UpdateEmiratesId" ||
                wizardFlow == "IloeUpdateEmiratesId")
            {
                // Evaluate if KYC passed the verification
                var identification = NavigationService.GetParameter<ScanEmiratesIdResponse>("IdentificationData");
                var isFaceValidationSuccess = NavigationService.GetParameter<bool>("IsIdealFaceMatchPercentage");
                // A missing identification response counts as a failed name match.
                var isNameValidationSuccess = identification?.IsIdealNameMatchPercentage ?? false;
                // Both checks must pass. For example, a face match of true with a name match of
                // false gives Success false, logs "kyc_success_alternate" and leaves the title to
                // the flow-specific text.
                Success = isFaceValidationSuccess && isNameValidationSuccess;
                EventTracker?.Log(Success ? "kyc_success" : "kyc_success_alternate");

                // This branch returns before CanContinue is set, because it navigates away at once
                // instead of waiting for the user.
                if (Success && wizardFlow == "IloeUpdateEmiratesId")
                {
                    // resolving the service without including it as a dependency to avoid circular references.
                    var iloeService = Container.Current.Resolve<IILOEService>();
                    ILOESubscriptionDetailsV2 policyDetails = await iloeService?.GetILOESubscriptionDetailsV2Async(cancellationToken);
                    EventTracker?.Log("video_duration");

                        // 1 - Policy exists.
                    if (policyDetails != null && (policyDetails.SubscriptionStatus.Equals(ILOESubscriptionStatus.Expired) ||
                        policyDetails.SubscriptionStatus.EqualsCI("EXPIRED") ||
                        policyDetails.SubscriptionStatus.EqualsCI("CANCELLED")))
                    {
                        // The fetched details are stored in the shared ILOE parameters before
                        // navigating.
                        NavigationServiceParameters.ILOE.PolicyDetails = policyDetails;
                        await NavigateNextAsync("ILOEPolicyDetails", cancellationToken);

                        // 2 - Policy non-existent and AE id flow.
                    }
                    else
                    {
                        await NavigateNextAsync("ILOEVideo", cancellationToken);
                    }

                    // early finish.
                    return;
                }
            }
            else
            {
                if (wizardFlow == "BillPayments")
                {
                    // If the response parameter is absent, DaysToProcessBill stays 0 and
                    // BillStatus stays null, so the title shows the in-process text.
                    var billPaymentResponse = NavigationService.GetParameter<BillProcessPaymentResponse>("BillProcessPaymentResponse");
                    if (billPaymentResponse != null)
                    {
                        DaysToProcessBill = billPaymentResponse.DaysToProcessBill;
                        BillStatus = billPaymentResponse.Status;
                    }
                }
            }

            // Lies outside the KYC/else branches, so it runs for ActivateNewCard after neither
            // branch has changed any state.
            if (wizardFlow == "ActivateNewCard")
            {
                EventTracker?.Log("Activatenewcard_congratulations_screen_open");
            }

            // Enables continuing for every flow except the ILOE early return above.
            CanContinue = true;
        }

        /// <summary>
        /// A true Success always yields CreateAccount_Congratulations. Otherwise flows are tested
        /// in order, and a flow or sub-case with no match, such as UpdateEmiratesId with an Unknown
        /// document type, also ends on that default.
        /// </summary>
        protected override string GetStepWizardTitle()
        {
            if (!Success)
            {
                var wizardFlow = NavigationServiceParameters.WizardFlow;

                if (wizardFlow == "BillPayments")
                {
                    // The status comparison ignores case, so "SUCCESSFUL" also counts as paid. A
                    // null status or any other value shows the in-process title.
                    if (BillStatus?.EqualsCI("Successful") == true)
                    {
                        return LocalizationHelpers.GetString("BillPayments_BillPaid");
                    }

                    return LocalizationHelpers.GetString("BillPayments_BillInProcess");
                }

                // Both check-amount flows share one title and are matched without regard to case,
                // unlike the exact comparisons used for the other flows.
                if (wizardFlow.EqualsCI("BillPaymentsCheckAmount") || wizardFlow.EqualsCI("NolAccountCheckAmount")) // FAB [Enter Amount Manually]
                {
                    return LocalizationHelpers.GetString("BillPayments_CheckAmount_StepWizardTitle");
                }

                if (wizardFlow == "ActivateNewCard")
                {
                    return LocalizationHelpers.GetString("ActivateNewCard_Congratulations_Title");
                }

                if (wizardFlow == "SignUp")
                {
                    return LocalizationHelpers.GetString("VerifyingWait24Hours");
                }

                if (wizardFlow == "UpdateEmiratesId")
                {
                    // A passport, or a new Emirates ID, shows the 24-hour wait text. An Emirates
                    // ID renewal shows the shorter "Verifying" text.
                    var documentType = NavigationServiceParameters.KYC.IdentificationDocumentType;
                    if (documentType == IdentificationDocumentType.Passport)
                    {
                        return LocalizationHelpers.GetString("VerifyingWait24Hours");
                    }

                    if (documentType == IdentificationDocumentType.EmiratesId)
                    {
                        var updateMode = NavigationServiceParameters.KYC.IdentificationUpdateMode;
                        if (updateMode == IdentificationUpdateMode.New)
                        {
                            return LocalizationHelpers.GetString("VerifyingWait24Hours");
                        }

                        if (updateMode == IdentificationUpdateMode.Renewal)
                        {
                            return LocalizationHelpers.GetString("Verifying");
                        }
                    }
                }

                if (wizardFlow == "IloeUpdateEmiratesId")
                {
                    // This event is logged each time the title is worked out for this flow, not
                    // only once.
                    EventTracker?.Log("video_duration");
                    return LocalizationHelpers.GetString("EmiratesId_Validating_Alert_Text");
                }

                if (wizardFlow == "LeaveManagement")
                {
                    return Strings.LeaveRequests_SuccessInstructionTitle;
                }
            }

            // Default message if user success, to avoid an empty Title.
            return LocalizationHelpers.GetString("CreateAccount_Congratulations");
        }

        /// <summary>
        /// Picks the next screen from WizardFlow. A flow not listed here navigates nowhere, but it
        /// still increments and decrements the busy counter.
        /// </summary>
        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            try
            {
                // Matched by the finally block, so the counter is decremented even after an
                // exception or the early return in the BillPayments branch.
                IncrementBusyCounter();

                var wizardFlow = NavigationServiceParameters.WizardFlow;

                if (wizardFlow == "ChangePassword")
                {
                    EventTracker?.Log("change_password_congratulations");
                    // ChangePassword, ChangeMobileNumber, ForgotPassword and AppUnblock all end by
                    // logging out with the Navigation reason. ResetPassword instead goes to
                    // Dashboard.
                    await _loginService.LogoutAsync(LogoutReasons.Navigation);
                }
                else if (wizardFlow == "ChangeMobileNumber")
                {
                    EventTracker?.Log("change_mobile_number_congratulations");
                    await _loginService.LogoutAsync(LogoutReasons.Navigation);
                }
                else if (wizardFlow == "ResetPassword")
                {
                    EventTracker?.Log("reset_password_congratulations");
                    await NavigateToAsync("Dashboard", NavigationLink.Root);
                }
                else if (wizardFlow == "ForgotPassword")
                {
                    EventTracker?.Log("forgot_congratulations");
                    await _loginService.LogoutAsync(LogoutReasons.Navigation);
                }
                else if (wizardFlow == "AppUnblock")
                {
                    EventTracker?.Log("autounblock_congratulations");
                    await _loginService.LogoutAsync(LogoutReasons.Navigation);
                }
                else if (wizardFlow == "UpdateEmiratesId" || wizardFlow == "IloeUpdateEmiratesId")
                {
                    // Update AE ID - When user did update using the ACCOUNT > PROFILE > EMIRATES ID flow
                    // Use NavigationServiceParameters.KYC.FinishDestinationKey.
                    var finishDestinationKey = NavigationServiceParameters.KYC.FinishDestinationKey;
                    // Cleared before navigating so a later KYC run cannot reuse it. A null or
                    // blank key falls back to "Profile", and a key such as "Settings" is used as
                    // given.
                    NavigationServiceParameters.KYC.FinishDestinationKey = null;
                    var nextDestinationKey = !string.IsNullOrWhiteSpace(finishDestinationKey)
                        ? finishDestinationKey
                        : "Profile";

                    // Clear parameters.
                    NavigationHelpersCore.ClearKYCNavigationParameters(NavigationService);
                    
                    // Navigate to Profile view.
                    await NavigateToAsync(nextDestinationKey, NavigationLink.Root);
                }
                else if (wizardFlow == "LeaveManagement")
                {
                    // The history tab is preselected so the request just submitted is shown.
                    NavigationServiceParameters.LeaveRequests_SelectedTopTab = LeaveRequestsMainTabs.History;
                    await NavigateToAsync("LeaveRequestsMain", NavigationLink.Root);
                }
                else if (wizardFlow == "BillPayments")
                {
                    // Reset first, so the bill payment rating flow is set only when the rating
                    // service says a prompt may be shown.
                    NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.Unknown;

                    var biller = NavigationService.GetParameter<Biller>("BillPaymentSelectedBiller");
                    var dictionary = new Dictionary<string, string>()
                    {
                        { "Biller", biller?.ProviderName ?? string.Empty }
                    };
                    // The biller name is logged, or an empty string when no biller parameter
                    // exists.
                    EventTracker?.Log("bills_checkstatus", dictionary);

                    try
                    {
                        // Failures of the rating check are caught here, not by the outer handler,
                        // so the user still reaches the bill status tab.
                        var showRatingResponse = await _ratingService.GetShowRatingAsync(cancellationToken);
                        if (showRatingResponse?.CanShowInApp == true)
                        {
                            NavigationServiceParameters.InAppRatingFlow = InAppRatingFlows.InAppRating_BillPayment;

                            // Disable control returns -> remove BusyView.
                            await NavigateToAsync("InAppRating", NavigationLink.Root);
                        }
                        else
                        {
                            NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.BillStatus;

                            // Disable control returns -> remove BusyView.
                            await NavigateToAsync("BillPaymentsMain", NavigationLink.Root);
                        }
                    }
                    catch (Exception ex)
                    {
                        await EventTracker.ErrorAsync(ex);

                        // Always navigate to pending tab.
                        NavigationServiceParameters.BillPayments.SelectedTopTab = BillPaymentsMainTabs.BillStatus;
                        await NavigateToAsync("BillPaymentsMain", NavigationLink.Root);
                    }
                    // Leaves early; the finally block still decrements the busy counter.
                    return;
                }
                else if (wizardFlow == "BillPaymentsCheckAmount")
                {
                    // Biller that was forwarded to this screen when the flow began.
                    var biller = NavigationService.GetParameter<Biller>("BillPaymentSelectedBiller");
                    var dictionary = new Dictionary<string, string>()
                    {
                        { "Biller", biller?.ProviderName ?? string.Empty }
                    };
                    // Logged before leaving for the main bill payments screen.
                    EventTracker?.Log("bills_fetch", dictionary);

                    // Disable control returns -> remove BusyView.
                    await NavigateToAsync("BillPaymentsMain", NavigationLink.Root);
                }
                else if (wizardFlow == "NolAccountCheckAmount")
                {
                    // Check-amount for a Nol account returns to the Nol recharge screen as the new
                    // root.
                    await NavigateToAsync("NolRechargeMain", NavigationLink.Root);
                }
                else if (wizardFlow == "ActivateNewCard")
                {

                    // New card activation checks the cached verification state before revealing
                    // the PIN.
                    await VerifyKYCStatusAsync(cancellationToken);
                }
                else if (wizardFlow == "SignUp")
                {
                    // Sign-up goes on to the email step, in sign-up mode.
                    NavigationServiceParameters.EmailUpdateMode = EmailUpdateMode.Signup;
                    await NavigateToAsync("Email", NavigationLink.Root);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, with no navigation, so the user stays on this screen.
                await EventTracker?.ErrorAsync(ex);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        // not in use
        protected override Task ExecuteGoBackCommandAsync()
        {
            return Task.CompletedTask;
        }

        //---------------------
        // Helpers / private
        //---------------------

        private async Task VerifyKYCStatusAsync(CancellationToken cancellationToken)
        {
            // The profile comes from the users service's cached copy, not from a new request.
            var response = await _usersService.GetUserProfileFromCacheAsync(cancellationToken).ConfigureAwait(false);
            var isVerified = response.IsVerified;

            if (isVerified)
            {
                // A verified user goes on to the card PIN. An unverified user is sent through the
                // Emirates ID update flow first.
                await CheckCardStatusAndNavigate(cancellationToken);
            }
            else
            {
                // If user Not Verified, then start Update Emirates ID flow.
                await StartUpdateIdFlowAsync(cancellationToken);
            }
        }

        private Task StartUpdateIdFlowAsync(CancellationToken cancellationToken)
        {
            // The document type is reset to Unknown and then immediately set to EmiratesId.
            // AllowPassport still lets the user switch to a passport.
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.Unknown;

            // Workaround -> mandatory in this flow.
            NavigationServiceParameters.KYC.IdentificationDocumentType = IdentificationDocumentType.EmiratesId;
            NavigationServiceParameters.KYC.AllowPassport = true;
            NavigationServiceParameters.KYC.CancelDestinationKey = null;

            // Calls the base NavigateNextAsync directly, bypassing this class's override that
            // routes by WizardFlow, and navigates to the front ID photo screen.
            return base.NavigateNextAsync("IdPhotoFront", cancellationToken);
        }

        private async Task CheckCardStatusAndNavigate(CancellationToken cancellationToken)
        {
            try
            {
                // The card number and security code are read as navigation parameters, keyed by
                // name.
                var cardNumber = NavigationService.GetParameter("CardNumberV2");
                var cvc = NavigationService.GetParameter("CardSecurityCode");

                var cardPin = await _usersService.GetCardPinAsync(cardNumber, cvc, cancellationToken);
                // A null PIN result leaves the user on this screen without navigating. Exceptions
                // go to the shared error handler rather than the event tracker.
                if (cardPin != null)
                {
                    NavigationServiceParameters.PinReveal.Pin = cardPin?.Pin;
                    await NavigateToAsync("PinNumber", NavigationLink.Root);
                }
            }
            catch (Exception ex)
            {
                await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
            }
        }
    }
}
