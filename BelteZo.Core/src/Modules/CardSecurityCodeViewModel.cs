/*
 * Drives the wizard step where the user enters a card's three-digit security code, and routes the
 * flow based on which wizard flow is active. StartAsync sets up the screen, reading remote
 * configuration that decides whether the help video and its wait time apply in device binding.
 * NavigateNextAsync stores the entered code as a navigation parameter and dispatches to one
 * handler per flow. Some handlers verify the card with a service; others only navigate onward. Any
 * exception from a handler is caught there and passed to HandleErrorAsync, which clears the entry,
 * logs a flow-specific event, and shows a field error, a dialog or the blocked-account call
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
using BelteZo.Base.Commands;
using BelteZo.Base.ErrorManagement;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.CardRenewal;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.SignUp;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.AppUnblock;
using BelteZo.Models.Card;
using BelteZo.Models.Consts;
using Xamarin.Essentials;
using BelteZoDevice = Xamarin.Essentials.DeviceInfo;

namespace BelteZo.Core.Modules
{
    public class CardSecurityCodeViewModel : NumberWizardStepViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly ISignUpService _signupService;
        private readonly IDialogService _dialogService;
        private readonly IPlatformService _platformService;
        private readonly ILoginService _loginService;
        private readonly IRemoteConfigurationService _remoteConfigurationService;
        private readonly IExpiringCardRenewalService _expiringCardRenewalService;
        /// <summary>
        /// Set from remote configuration in StartAsync and read again in ExecuteGoBackCommandAsync,
        /// so the back target in device binding matches the help-video setup chosen on open.
        /// </summary>
        private bool _enableDeviceBindingVideo = false;
        /// <summary>
        /// Fallback seconds for WaitTimeBeforeGW, used when the remote value is blank, unparsable
        /// or zero.
        /// </summary>
        private int _defaultWaitTimeBeforeGW = 20;
        /// <summary>
        /// Stays at the int default of 0 unless StartAsync runs the device-binding branch with the
        /// video enabled.
        /// </summary>
        public int WaitTimeBeforeGW
        {
            get;
            private set;
        }

        /// <summary>
        /// Tells the number-entry base class that this step takes three digits.
        /// </summary>
        protected override uint NumberLength => 3;

        /// <summary>
        /// Enable the Need Help Section for Card Security Code page
        /// </summary>
        public bool EnableHelp
        {
            get;
            private set;
        }

        /// <summary>
        /// Need Help Command navigation to the help video page
        /// </summary>
        public IAsyncCommand NeedHelpAsyncCommand
        {
            get;
        }
        /// <summary>
        /// Also used as the navigation parameter key for the entered code, which the unblock and
        /// forgot-password handlers read back as "CardSecurityCode".
        /// </summary>
        public override string NavigationKey => "CardSecurityCode";

        public CardSecurityCodeViewModel(ITaskManagerFactory taskManager,
            INavigationService navigationService,
            IUsersService usersService,
            ISignUpService signUpService,
            IPlatformService platformService,
            IDialogService dialogService,
            ILoginService loginService,
            IRemoteConfigurationService remoteConfigurationService,
            IExpiringCardRenewalService expiringCardRenewalService)
            : base(taskManager, navigationService)
        {
            _usersService = usersService;
            _signupService = signUpService;
            _dialogService = dialogService;
            _platformService = platformService;
            _loginService = loginService;
            _remoteConfigurationService = remoteConfigurationService;
            _expiringCardRenewalService = expiringCardRenewalService;
            // The command is created once here, so bindings keep one instance for the view model's
            // lifetime.
            NeedHelpAsyncCommand = Command.Async(ExecuteNeedHelpCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Runs the number-update command with an empty string without awaiting it; failures
            // are routed to ErrorHandler.
            UpdateNumberAsyncCommand?.ExecuteAsync(string.Empty).FireAndForgetSafeAsync(ErrorHandler);

            if (NavigationServiceParameters.WizardFlow == WizardFlow.SignUp)
            {
                // Sets the sign-up progress value this step shows.
                StepsProgress = 24;
            }

            if (NavigationServiceParameters.WizardFlow == WizardFlow.DeviceBinding)
            {
                this.EventTracker?.Log("device_binding_securitycode_screen_open");
            }

            // CVV/GW duration is defined in Remote Config for NeedHelp visibilty purpose
            var configName = FirebaseRemoteConfiguration.GetKey("enable_device_binding_video", true);
            // Defaults to false when the key has no value, so the help section stays hidden unless
            // the config turns it on.
            this._enableDeviceBindingVideo = await _remoteConfigurationService?.GetBooleanAsync(configName, false);
            if (this._enableDeviceBindingVideo && NavigationServiceParameters.WizardFlow == WizardFlow.DeviceBinding)
            {
                var durationConfigName = FirebaseRemoteConfiguration.GetKey("cvv_gw_duration", true);
                var duration = await _remoteConfigurationService?.GetStringAsync(durationConfigName);
                // Examples: "35" gives 35 seconds; "0" parses but falls back to 20; "", whitespace
                // or "abc" skip parsing and also give 20.
                if (!string.IsNullOrWhiteSpace(duration) && Int32.TryParse(duration, out int result))
                {
                    WaitTimeBeforeGW = result == 0 ? this._defaultWaitTimeBeforeGW : result;
                }
                else
                {
                    WaitTimeBeforeGW = this._defaultWaitTimeBeforeGW;
                }

                EnableHelp = true;
                // EnableHelp is a plain auto-property, so the view is told about the change
                // explicitly.
                RaisePropertyChanged(nameof(EnableHelp));
            }

        }

        protected override async Task ExecuteGoBackCommandAsync()
        {
            // Only the two pin-reveal flows log a back event; the flow name is compared
            // case-insensitively.
            if (NavigationServiceParameters.WizardFlow.EqualsCI(WizardFlow.PinReveal) || NavigationServiceParameters.WizardFlow.EqualsCI(WizardFlow.PinRevealUpdateEmiratesId))
            {
                this.EventTracker?.Log("atmpin_securitycode_back");
            }

            // With the help video enabled, device binding returns to the introductory page instead
            // of using the wizard's normal back step.
            if (this._enableDeviceBindingVideo && NavigationServiceParameters.WizardFlow == WizardFlow.DeviceBinding)
            {
                await NavigateToAsync("IntroductivePage", NavigationLink.Simple);
            }
            else
            {
                await base.ExecuteGoBackCommandAsync();
            }
        }
        /// <summary>
        /// Stores the code first so it is kept even when validation fails below.
        /// </summary>
        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            // Save the number for potential later navigation
            NavigationService.AddParameter(NavigationKey, this.Number);

            try
            {
                // Set CanContinue & validate number
                SetCanContinue();

                // Returns before IncrementBusyCounter, so no matching decrement is needed on this
                // path.
                if (!CanContinue)
                {
                    return;
                }

                IncrementBusyCounter();

                // Clears any error from an earlier attempt before the flow handler runs.
                IsNumberValid = true;
                NumberFieldError = string.Empty;

                // Flows not listed here leave the method after the busy counter is released,
                // without navigating.
                switch (NavigationServiceParameters.WizardFlow)
                {
                    case WizardFlow.PinReveal:
                    case WizardFlow.PinRevealUpdateEmiratesId:
                        await NavigateNextPinRevealAsync(cancellationToken);
                        break;

                    case WizardFlow.SignUp:
                        await NavigateNextSignupAsync(cancellationToken);
                        break;

                    case WizardFlow.ChangeMobileNumber:
                        this.EventTracker?.Log("change_mobile_number_security_code_submit");
                        await NavigateToAsync("EnterAtmPin", NavigationLink.Simple);
                        break;

                    case WizardFlow.ChangePassword:
                        this.EventTracker?.Log("change_password_security_code_submit");
                        await NavigateToAsync("EnterAtmPin", NavigationLink.Simple);
                        break;

                    case WizardFlow.AppUnblock:
                        this.EventTracker?.Log("autounblock_security_code_submit");
                        await StartAppUnblockFlowAsync(cancellationToken);
                        break;

                    case WizardFlow.ForgotPassword:
                        this.EventTracker?.Log("forgot_security_code_submit");
                        await StartForgotPasswordFlowAsync(cancellationToken);
                        break;

                    case WizardFlow.DeviceBinding:
                        await NavigateNextDeviceBindingAsync(cancellationToken);
                        break;

                        // v2 renewal card
                    case WizardFlow.ActivateNewCard:
                        await NavigateNextActivateNewCardAsync(cancellationToken);
                        break;
                }

                // The counter is released on both the success and the exception path, so each
                // increment above has one decrement.
                DecrementBusyCounter();
            }
            catch (Exception ex)
            {
                DecrementBusyCounter();
                // Exceptions thrown by the flow handlers, including status codes raised as
                // exception messages, end up here to be mapped to user feedback.
                await HandleErrorAsync(ex, cancellationToken);
            }
        }

        /// <summary>
        /// Either passes control to the ATM PIN screen or verifies the card, code and phone number
        /// directly, depending on a remote flag.
        /// </summary>
        private async Task StartAppUnblockFlowAsync(CancellationToken cancellationToken)
        {
            var configName = FirebaseRemoteConfiguration.GetKey("enable_card_pin_validation", true);
            var isPinValidationEnable = await _remoteConfigurationService?.GetBooleanAsync(configName, false);

            // Navigate to enter pin screen if pin validation feature is on
            if (isPinValidationEnable)
            {
                // With PIN validation on, verification is left to the next screen and no request
                // is sent here.
                await NavigateToAsync("EnterAtmPin", NavigationLink.Simple);
                return;
            }

            // Card number, security code and phone number are navigation parameters stored by
            // earlier wizard steps.
            var request = new VerifyAutoUnblockDetailsRequest
            {
                CardNumber = NavigationService.GetParameter("CardNumberV2"),
                CVC = NavigationService.GetParameter("CardSecurityCode"),
                PhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(NavigationService.GetParameter("PhoneNumber"))
            };

            var userId = await _loginService?.VerifyAppUnblockDetailsAsync(request, cancellationToken, false);
            // Strips double quotes from the returned id, for example a value of "\"ab12\"" becomes
            // ab12, before storing it for later steps.
            userId = userId?.Replace("\"", string.Empty);
            NavigationService.AddParameter("UserId", userId);

            var trackedProperties = new Dictionary<string, string>
            {
                { "Status", "success" }
            };
            this.EventTracker?.Log("autounblock_atmpin_submit", trackedProperties);

            await NavigateToAsync("NewPassword", NavigationLink.Simple);
        }

        /// <summary>
        /// Mirrors StartAppUnblockFlowAsync, but the verify call returns a status string and the
        /// user id comes from an existing parameter.
        /// </summary>
        private async Task StartForgotPasswordFlowAsync(CancellationToken cancellationToken)
        {
            var configName = FirebaseRemoteConfiguration.GetKey("enable_card_pin_validation", true);
            var isPinValidationEnable = await _remoteConfigurationService?.GetBooleanAsync(configName, false);

            // Navigate to enter pin screen if pin validation feature is on
            if (isPinValidationEnable)
            {
                await NavigateToAsync("EnterAtmPin", NavigationLink.Simple);
                return;
            }

            var request = new VerifyForgotPasswordDetailsRequest
            {
                CardNumber = NavigationService.GetParameter("CardNumberV2"),
                CVC = NavigationService.GetParameter("CardSecurityCode"),
                PhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(NavigationService.GetParameter("PhoneNumber"))
            };

            var data = await _loginService?.VerifyForgotPasswordDetailsAsync(request, cancellationToken, false);

            // Any other status, such as null or an unknown value, ends the method with no
            // navigation and no error shown.
            if (data.EqualsCI("PinVerified"))
            {
                var userId = NavigationService.GetParameter("UserId");
                // Stores the existing UserId parameter again with double quotes removed.
                userId = userId?.Replace("\"", string.Empty);
                NavigationService.AddParameter("UserId", userId);

                var trackedProperties = new Dictionary<string, string>
                {
                    { "Status", "success" }
                };
                this.EventTracker?.Log("forgot_atmpin_submit", trackedProperties);

                await NavigateToAsync("NewPassword", NavigationLink.Simple);
            }
        }

        protected override string GetStepWizardTitle()
        {
            return LocalizationHelpers.GetString("Enter_Security_Code");
        }
        /// <summary>
        /// Returns null for flows without a specific title, including sign-up, pin reveal and
        /// device binding.
        /// </summary>
        protected override string GetTitle()
        {
            switch (NavigationServiceParameters.WizardFlow)
            {
                case WizardFlow.ChangePassword:
                    return LocalizationHelpers.GetString("ChangePassword");

                case WizardFlow.AppUnblock:
                case WizardFlow.ForgotPassword:
                    return LocalizationHelpers.GetString("ForgotPassword");

                case WizardFlow.ChangeMobileNumber:
                    return LocalizationHelpers.GetString("UpdateMobileNumber");

                default:
                    return null;
            }
        }

        private async Task NavigateNextSignupAsync(CancellationToken cancellationToken)
        {
            this.EventTracker?.Log("v2_signup_security_code_submit");

            var cardNumber = NavigationService.GetParameter("CardNumberV2");
            // Sends the card number from the earlier step together with the three digits entered
            // here.
            var result = await _signupService.VerifyCardDetailsAsync(cardNumber, Number, cancellationToken);
            // A null result or null status counts as not verified and not eligible.
            var isCardVerified = result?.Status.EqualsCI(CardSecurityResponseCodes.Verified) ?? false;
            var isCardEligible = result?.Status.EqualsCI(CardSecurityResponseCodes.Eligible) ?? false;
            // v2 validation response includes the TermsAndConditionsLink to be used in the sign up
            NavigationServiceParameters.SignUpTermsAndConditionLink = result.TermsAndConditionsLink;
            if (isCardVerified || isCardEligible)
            {
                this.EventTracker?.Log("v2_signup_security_code_success");
                await NavigateToAsync("PhoneNumber", NavigationLink.Simple);
            }
            else
            {
                // The status becomes the exception message, which HandleErrorAsync compares
                // against the known card security codes.
                throw new Exception(result?.Status);
            }
        }

        private async Task NavigateNextPinRevealAsync(CancellationToken cancellationToken)
        {
            var cardNumber = NavigationService.GetParameter("CardNumberV2");

            // Throw exception if the server could not return the Pin or
            // the Pin is Null
            var pinResult = await _usersService.GetCardPinAsync(cardNumber, Number, cancellationToken);
            // The pin is stored as an empty string when the result or pin is null, before the
            // check below throws.
            NavigationServiceParameters.PinReveal.Pin = pinResult?.Pin ?? string.Empty;
            if (string.IsNullOrWhiteSpace(pinResult?.Pin))
            {
                // This message matches none of the known codes, so HandleErrorAsync shows a
                // generic error dialog for it.
                throw new Exception("[BE] NULL pin returned from backend");
            }

            var trackedProperties = new Dictionary<string, string>
            {
                { "Status", "success" }
            };
            this.EventTracker?.Log("atmpin_securitycode", trackedProperties);

            await NavigateToAsync("PinNumber", NavigationLink.Simple);

        }

        /// <summary>
        /// Shows a call prompt after too many failed attempts and chooses where the user resumes.
        /// </summary>
        private async Task DoOnBlockedTooManyFailedAttemptsAsync(CancellationToken cancellationToken)
        {
            // Only sign-up and pin-reveal set a target; other flows keep the empty string.
            string resumeToNavigationKey = string.Empty;
            switch (NavigationServiceParameters.WizardFlow)
            {
                case WizardFlow.SignUp:
                    resumeToNavigationKey = "IntroductivePage";
                    break;

                case WizardFlow.PinReveal:
                case WizardFlow.PinRevealUpdateEmiratesId:
                    resumeToNavigationKey = "PinRevealTryAgain";
                    break;
            }

            // Show error msg
            var msg = LocalizationHelpers.GetError("SignupCVCMaxFailedAttempts");
            var callText = LocalizationHelpers.GetString("CTA_Call");
            var cancelText = LocalizationHelpers.GetString("CTA_Cancel");
            // The cancel text is passed as the first button and the call text as the second;
            // DialogResponse.Ok is treated below as the call choice.
            var result = await _dialogService.ShowAsync(msg, cancelText, callText, false, ct: cancellationToken);

            // Resume to navigation or cancel
            if (result == DialogResponse.Ok)
            {
                // Resume to key is needed to indicate where to take the user upon his return from the call page
                if (Globals.DevicePlatform == DevicePlatform.Android)
                {
                    // On Android the target is only recorded, for use when the user returns from
                    // the dialer.
                    NavigationServiceParameters.ResumeToNavigationKey = resumeToNavigationKey;
                }
                else if (Globals.DevicePlatform == DevicePlatform.iOS)
                {
                    // On iOS the app navigates to the target first and then opens the dialer.
                    await NavigateToAsync(resumeToNavigationKey);
                }
                await _platformService.DialPhoneNumberAsync("+971 600 000000");
            }
            else
            {
                // Take the user to introduction page (at registration) or enter emirates id page (at pin reveal process)
                await NavigateToAsync(resumeToNavigationKey);
            }
        }

        /// <summary>
        /// Every error clears the entered digits and marks the field invalid before any message is
        /// chosen.
        /// </summary>
        private async Task HandleErrorAsync(Exception ex, CancellationToken cancellationToken)
        {
            await this.EventTracker?.ErrorAsync(ex);

            IsNumberValid = false;

            Number = string.Empty;

            // This status short-circuits the rest: no flow-specific event is logged and the call
            // prompt is shown instead.
            if (ex.Message.EqualsCI("BlockedTooManyFailedAttempts"))
            {
                await DoOnBlockedTooManyFailedAttemptsAsync(cancellationToken);
                return;
            }

            // Device binding, activation and the change flows log no event here.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case WizardFlow.PinReveal:
                case WizardFlow.PinRevealUpdateEmiratesId:
                    var trackedPropertiesPinReveal = new Dictionary<string, string>
                    {
                        { "Status", "fail" },
                        { "Error Message", ex.Message }
                    };
                    this.EventTracker?.Log("atmpin_securitycode", trackedPropertiesPinReveal);
                    break;
                case WizardFlow.SignUp:
                    var trackedPropertiesSignUp = new Dictionary<string, string>
                    {
                        { "Error Type", ex.Message },
                    };
                    this.EventTracker?.Log("v2_signup_security_code_error", trackedPropertiesSignUp);
                    break;
                case WizardFlow.AppUnblock:
                    var trackedPropertiesAppUnblock = new Dictionary<string, string>
                    {
                        { "Status", "fail" },
                        { "Error Message", ex.Message }
                    };
                    this.EventTracker?.Log("autounblock_atmpin_submit", trackedPropertiesAppUnblock);
                    break;
                case WizardFlow.ForgotPassword:
                    var trackedPropertiesForgotPassword = new Dictionary<string, string>
                    {
                        { "Status", "fail" },
                        { "Error Message", ex.Message }
                    };
                    this.EventTracker?.Log("forgot_atmpin_submit", trackedPropertiesForgotPassword);
                    break;
            }

            // Known card-security codes become an inline field error instead of a dialog, compared
            // case-insensitively.
            if (ex.Message.EqualsCI(CardSecurityResponseCodes.IncorrectCvc2) ||
                ex.Message.EqualsCI(CardSecurityResponseCodes.InvalidCard) ||
                ex.Message.EqualsCI(CardSecurityResponseCodes.Error) ||
                ex.Message.EqualsCI(CardSecurityResponseCodes.MissingCredentials) ||
                ex.Message.EqualsCI(CardSecurityResponseCodes.InvalidCombination) ||
                ex.Message.EqualsCI(CardSecurityResponseCodes.Blocked))
            {
                // Got those error messages when registering new card or reseting user password
                NumberFieldError = LocalizationHelpers.GetError("WrongCardNumberOrCVCErrorMessage");
            }
            else if (NavigationServiceParameters.WizardFlow.EqualsCI(WizardFlow.ForgotPassword) || NavigationServiceParameters.WizardFlow.EqualsCI(WizardFlow.AppUnblock))
            {
                var msg = LocalizationHelpers.GetError("WrongCombinationWithoutPin");
                var okText = LocalizationHelpers.GetString("CTA_Ok");
                var tryAgainText = LocalizationHelpers.GetString("CTA_TryAgain");
                var result = await _dialogService.ShowAsync(msg, okText, tryAgainText, false, ct: cancellationToken);

                if (result == DialogResponse.Ok)
                {
                    // Ok sends the user back to the card number entry; the try-again choice keeps
                    // them on this screen.
                    await NavigationService.NavigateBackAsync("CardNumberV2");
                }
            }
            else
            {
                // Remaining errors use the exception message as a localization key for the dialog,
                // and the field error is cleared.
                await _dialogService.ShowErrorAsync(LocalizationHelpers.GetError(ex.Message), cancellationToken);
                NumberFieldError = string.Empty;
            }
        }

        /// <summary>
        /// Only logs and moves to the ATM PIN screen; the code is sent on with the navigation
        /// parameter saved earlier.
        /// </summary>
        private async Task NavigateNextDeviceBindingAsync(CancellationToken cancellationToken)
        {
            this.EventTracker?.Log("device_binding_securitycode_submit");
            await NavigateToAsync("EnterAtmPin", NavigationLink.Simple);
        }

        /// <summary>
        /// To navigate to Device Binding CVV Help video, this will be active when Device Binding CVV Help video is true
        /// </summary>
        private async Task ExecuteNeedHelpCommandAsync()
        {
            // Flags the shared device-binding parameters so the video page knows the request came
            // from the security code step.
            NavigationServiceParameters.DeviceBinding.IsDeviceBindingCvvVideo = true;
            await NavigateToAsync("DeviceBindingVideoHelper", NavigationLink.Simple);
        }

        /// <summary>
        /// Errors from this step are handled here with a dialog, so they do not reach
        /// HandleErrorAsync.
        /// </summary>
        private async Task NavigateNextActivateNewCardAsync(CancellationToken cancellationToken)
        {
            try
            {
                this.EventTracker?.Log("ActivateNewCard_CVV_submit");

                // Navigates only when the card number parameter is neither null nor blank;
                // otherwise the method does nothing.
                if (string.IsNullOrWhiteSpace(NavigationService.GetParameter("CardNumberV2")).Equals(false))
                {
                    await NavigateToAsync("ProcessingNewCardActivation");
                }
            }
            catch (Exception ex)
            {
                var exceptionMessage = ex.Message;

                // Several card-related messages are mapped to one localization key, so they share
                // one error text.
                if (exceptionMessage.EqualsCI("InvalidUserCardCombination") || exceptionMessage.Equals("InvalidCard") || exceptionMessage.Equals("InvalidCardNumber") || exceptionMessage.Equals("InvalidCardSerialNumber"))
                {
                    exceptionMessage = "InvalidCardNumber";
                }

                ErrorResource error = LocalizationHelpers.GetErrorResource(exceptionMessage);
                
                // Shows the localized message with a single try-again button.
                await _dialogService?.ShowAsync(error.Message, LocalizationHelpers.GetString("CTA_TryAgain"), cancellationToken);
            }
        }
    }
}
