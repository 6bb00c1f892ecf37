/*
 * Handles the phone-number step of several wizard flows, chosen by
 * NavigationServiceParameters.WizardFlow. On Next, the number is checked, stored as a navigation
 * parameter under this step's key, and passed to a handler for the current flow. The sign-up,
 * change-number and change-password handlers each turn a service result or an exception message
 * into a status string. The shared private NavigateNextAsync then either logs out a blocked user
 * or sets SkipOtpCheck and moves to the OtpCode step. The forgot-password and unblock handler
 * instead asks the login service for eligibility, and may rewrite the flow, OTP reason and UserId
 * before navigating or showing a dialog.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.SignUp;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using StringsHelpers = BelteZo.Base.Services.Helpers.StringsHelpers;

namespace BelteZo.Core.Modules
{
    public class PhoneNumberViewModel : NumberWizardStepViewModelBase
    {
        private readonly ISignUpService _signupService;
        private readonly ILoginService _loginService;
        private readonly IUsersService _usersService;
        private readonly IDialogService _dialogService;
        private readonly IPlatformService _platformService;

        /// <summary>
        /// Compared case-insensitively with an exception message in the forgot-password path. A
        /// match sends the user on with IgnoreOTP set and an empty UserId, instead of showing the
        /// ineligible dialog.
        /// </summary>
        private const string UserNotFoundErrorCode = "UserNotFound";

        protected override uint NumberLength => 9;

        /// <summary>
        /// Also the parameter name under which the entered Number is stored before leaving this
        /// step, so a later step that reads this key depends on this exact string.
        /// </summary>
        public override string NavigationKey => "PhoneNumber";

        public PhoneNumberViewModel(ITaskManagerFactory taskManagerFactory, INavigationService navigationService, ISignUpService signupService, IUsersService usersService, ILoginService loginService, IDialogService dialogService, IPlatformService platformService) : base(taskManagerFactory, navigationService)
        {
            _signupService = signupService;
            _usersService = usersService;
            _loginService = loginService;
            _dialogService = dialogService;
            _platformService = platformService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Clears any number left from an earlier visit, so each start begins with an empty
            // field.
            Number = string.Empty;

            // Only sign-up sets a progress value here; other flows keep whatever the base start
            // left.
            if (NavigationServiceParameters.WizardFlow == "SignUp")
            {
                StepsProgress = 32;
            }
        }

        protected override string GetStepWizardTitle()
        {
            // ChangePassword, ForgotPassword and AppUnblock share one title key. Any other flow,
            // including a null one, falls to default and yields null.
            return NavigationServiceParameters.WizardFlow switch
            {
                "SignUp" => LocalizationHelpers.GetString("CreateAccount_PhoneNumberStepTitle"),
                "ChangePassword" or "ForgotPassword" => LocalizationHelpers.GetString("ChangePassword_PhoneNumberStepTitle"),
                "ChangeMobileNumber" => LocalizationHelpers.GetString("ChangeMobileNumber_New_Number_Title"),
                "AppUnblock" => LocalizationHelpers.GetString("ChangePassword_PhoneNumberStepTitle"),

                _ => default
            };
        }

        protected override string GetTitle()
        {
            // SignUp has no case here, so it gets a null title, unlike the step title above.
            return NavigationServiceParameters.WizardFlow switch
            {
                "ChangePassword" => LocalizationHelpers.GetString("ChangePassword"),
                "AppUnblock" or "ForgotPassword" => LocalizationHelpers.GetString("ForgotPassword"),
                "ChangeMobileNumber" => LocalizationHelpers.GetString("UpdateMobileNumber"),

                _ => default
            };
        }

        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            // Recomputes CanContinue from the current Number before reading it, so a flag left
            // over from an earlier edit can't let the step move on.
            SetCanContinue();

            if (!CanContinue)
            {
                return;
            }

            NavigationService.AddParameter(NavigationKey, Number);

            // Resets OTP state from a previous attempt. Each handler sets its own OTPReason, and
            // the shared NavigateNextAsync sets SkipOtpCheck again unless the user is blocked.
            NavigationServiceParameters.SkipOtpCheck = false;
            NavigationServiceParameters.OTPReason = string.Empty;

            switch (NavigationServiceParameters.WizardFlow)
            {
                case "SignUp":
                    await NavigateNextSignupAsync(cancellationToken);
                    break;

                case "AppUnblock":
                case "ForgotPassword":
                    await NavigateNextForgotPasswordAsync(cancellationToken);
                    break;

                case "ChangeMobileNumber":
                    await NavigateNextChangeMobileNumberAsync(cancellationToken);
                    break;

                case "ChangePassword":
                    await NavigateNextChangePasswordAsync(cancellationToken);
                    break;

                default:
                    // An unrecognized flow makes no service call and goes straight to OtpCode with
                    // status Unknown, which sets SkipOtpCheck to true.
                    await NavigateNextAsync(false, "Unknown");
                    break;
            }
        }

        protected override Task ExecuteGoBackCommandAsync()
        {
            // Restores the flow saved in WizardFlowOld and clears it before going back. If nothing
            // is saved, WizardFlow is left unchanged.
            if (!string.IsNullOrWhiteSpace(NavigationServiceParameters.WizardFlowOld))
            {
                NavigationServiceParameters.WizardFlow = NavigationServiceParameters.WizardFlowOld;
                NavigationServiceParameters.WizardFlowOld = null;
            }

            return base.ExecuteGoBackCommandAsync();
        }

        /// <summary>
        /// Shared final step for the sign-up, change-number and change-password handlers. A blocked
        /// user is logged out and no navigation happens. Otherwise SkipOtpCheck is true for every
        /// status except Eligible (compared case-insensitively): Unknown gives true, while Eligible
        /// or eligible gives false.
        /// </summary>
        private async Task NavigateNextAsync(bool userBlocked, string registrationStatus)
        {
            if (userBlocked)
            {
                await _loginService.LogoutAsync(LogoutReasons.AutoUnblockLimitExceeded);
                return;
            }

            NavigationServiceParameters.SkipOtpCheck = !StringsHelpers.EqualsCI(registrationStatus, "Eligible");

            await NavigateToAsync("OtpCode", NavigationLink.Simple);
        }

        private async Task NavigateNextSignupAsync(CancellationToken cancellationToken)
        {
            NavigationServiceParameters.OTPReason = "SignUp";

            // Stays Unknown if the call below returns null or a null Status.
            string registrationStatus = "Unknown";
            bool userBlocked = false;

            try
            {
                IncrementBusyCounter();

                var eventParams = new System.Collections.Generic.Dictionary<string, string> { { "Number Entered", Number } };
                // The submit event carries the entered number and is logged before the status
                // call, so it is recorded even when that call throws.
                EventTracker?.Log("v2_signup_mobilenumber_submit", eventParams);

                var result = await _signupService.GetPhoneNumberRegistrationStatusAsync(Number, cancellationToken);
                registrationStatus = result?.Status ?? "Unknown";
            }
            catch (Exception exception)
            {
                // The exception message doubles as a status. A message of UserBlocked, in any
                // case, marks the user as blocked. In every case the message itself is passed on
                // as the status.
                string exceptionMessage = exception?.Message ?? string.Empty;
                userBlocked = StringsHelpers.EqualsCI(exceptionMessage, "UserBlocked");
                registrationStatus = exceptionMessage ?? string.Empty;
            }
            finally
            {
                // Success is logged only for an Eligible status, so a thrown exception or a null
                // result logs the error event.
                string eventName = StringsHelpers.EqualsCI(registrationStatus, "Eligible") ? "v2_signup_mobilenumber_success" : "v2_signup_mobilenumber_error";
                EventTracker?.Log(eventName, null);

                // Navigation runs in finally, so it happens after success and after an exception
                // alike. The busy counter drops only once that navigation has been awaited.
                await NavigateNextAsync(userBlocked, registrationStatus);

                DecrementBusyCounter();
            }
        }

        private async Task NavigateNextChangeMobileNumberAsync(CancellationToken cancellationToken)
        {
            NavigationServiceParameters.OTPReason = "ChangePhoneNumber";

            string registrationStatus = "Unknown";
            bool userBlocked = false;

            try
            {
                IncrementBusyCounter();

                string currentPhoneNumber = await _usersService.GetUserPhoneNumberAsync(cancellationToken);
                // The current and entered numbers go through the same short formatter, so they are
                // compared in the same form.
                string currentPhoneNumberTrimmed = PhoneNumberHelpers.FormatUaePhoneNumberShort(currentPhoneNumber);
                string newPhoneNumberTrimmed = PhoneNumberHelpers.FormatUaePhoneNumberShort(Number);

                // Only a number that differs from the current one is sent to the service. Entering
                // the current number leaves the status as Unknown, so SkipOtpCheck ends up true.
                if (newPhoneNumberTrimmed != currentPhoneNumberTrimmed)
                {
                    var result = await _usersService.GetPhoneNumberRegistrationStatusAsync(newPhoneNumberTrimmed, cancellationToken);
                    registrationStatus = result?.Status ?? "Unknown";
                }
            }
            catch (Exception exception)
            {
                string exceptionMessage = exception?.Message ?? string.Empty;
                userBlocked = StringsHelpers.EqualsCI(exceptionMessage, "UserBlocked");
                registrationStatus = exceptionMessage ?? string.Empty;
            }
            finally
            {
                await NavigateNextAsync(userBlocked, registrationStatus);

                DecrementBusyCounter();
            }
        }

        private async Task NavigateNextChangePasswordAsync(CancellationToken cancellationToken)
        {
            NavigationServiceParameters.OTPReason = "ChangePassword";

            string registrationStatus = "Unknown";
            bool userBlocked = false;

            try
            {
                IncrementBusyCounter();

                string currentPhoneNumber = await _usersService.GetUserPhoneNumberAsync(cancellationToken);
                string currentPhoneNumberTrimmed = PhoneNumberHelpers.FormatUaePhoneNumberShort(currentPhoneNumber);
                string newPhoneNumberTrimmed = PhoneNumberHelpers.FormatUaePhoneNumberShort(Number);

                // Works the other way from the change-number check. Only a number equal to the
                // account's current one becomes Eligible and keeps the OTP check. Any other number
                // keeps Unknown and sets SkipOtpCheck to true.
                if (newPhoneNumberTrimmed == currentPhoneNumberTrimmed)
                {
                    registrationStatus = "Eligible";
                }
            }
            catch (Exception exception)
            {
                string exceptionMessage = exception?.Message ?? string.Empty;
                userBlocked = StringsHelpers.EqualsCI(exceptionMessage, "UserBlocked");
                registrationStatus = exceptionMessage ?? string.Empty;
            }
            finally
            {
                await NavigateNextAsync(userBlocked, registrationStatus);

                DecrementBusyCounter();
            }
        }

        private async Task NavigateNextForgotPasswordAsync(CancellationToken cancellationToken)
        {
            // Removes UserId from any earlier attempt. It is added back only through
            // StartForgotPasswordFlowAsync.
            NavigationService.DeleteParameter("UserId");

            // Starts as success. Each failing branch overwrites Status, and the single log call in
            // finally records the final state.
            var eventParams = new System.Collections.Generic.Dictionary<string, string> { ["Status"] = "success" };

            try
            {
                IncrementBusyCounter();

                // Resets the flag so that only the user-not-found branch below can leave it true.
                NavigationServiceParameters.IgnoreOTP = false;

                var result = await _loginService.VerifyPhoneNumberForAppUnblockAsync(Number, cancellationToken);

                string eligibility = result?.Eligibility ?? string.Empty;
                eventParams["Account Status"] = eligibility;

                // Eligibility values are compared case-insensitively. A null result or Eligibility
                // becomes an empty string and falls to the final else, which shows the ineligible
                // dialog.
                if (StringsHelpers.EqualsCI(eligibility, "EligibleForAutoUnblock"))
                {
                    var cardPlasticType = result.CardPlasticType;
                    await StartAutoUnblockFlowAsync(cardPlasticType);
                }
                else if (StringsHelpers.EqualsCI(eligibility, "EligibleForForgotPassword"))
                {
                    string userId = result.UserId;

                    // A missing or whitespace id, or one whose text equals Guid.Empty in any case,
                    // is treated as unverified and leads to the ineligible dialog.
                    if (string.IsNullOrWhiteSpace(userId) || StringsHelpers.EqualsCI(userId, System.Guid.Empty.ToString()))
                    {
                        eventParams["Status"] = "fail";
                        eventParams["Error Message"] = "CouldNotVerifyUser";
                        await DenyAutoUnblockAsync(cancellationToken);
                    }
                    else
                    {
                        await StartForgotPasswordFlowAsync(userId, false);
                    }
                }
                else
                {
                    eventParams["Status"] = "fail";
                    await DenyAutoUnblockAsync(cancellationToken);
                }
            }
            catch (Exception exception)
            {
                eventParams["Status"] = "fail";
                // Both entries take the raw message, so the logged account status is the error
                // text instead of an eligibility value.
                eventParams["Error Message"] = exception?.Message;
                eventParams["Account Status"] = exception?.Message;

                // Only a user-not-found message continues without a dialog. The forgot-password
                // flow starts with an empty UserId and IgnoreOTP set to true. Any other exception
                // shows the ineligible dialog.
                if (!string.IsNullOrWhiteSpace(exception?.Message) && StringsHelpers.EqualsCI(exception.Message, UserNotFoundErrorCode))
                {
                    NavigationServiceParameters.IgnoreOTP = true;
                    await StartForgotPasswordFlowAsync(string.Empty, false);
                }
                else
                {
                    await DenyAutoUnblockAsync(cancellationToken);
                }
            }
            finally
            {
                // Logged in finally, after any navigation or dialog above has completed, with the
                // last values written to eventParams.
                EventTracker?.Log("forgot_mobile_number_submit", eventParams);
                DecrementBusyCounter();
            }
        }

        /// <summary>
        /// Switches the flow to ForgotPassword and sets the OTP state before navigating to OtpCode.
        /// Every caller in this class passes false for skipOtpCheck.
        /// </summary>
        private Task StartForgotPasswordFlowAsync(string userId, bool skipOtpCheck)
        {
            NavigationServiceParameters.WizardFlow = "ForgotPassword";

            NavigationService.AddParameter("UserId", userId);

            NavigationServiceParameters.OTPReason = "ForgotPassword";
            NavigationServiceParameters.SkipOtpCheck = skipOtpCheck;

            return NavigateToAsync("OtpCode", NavigationLink.Simple);
        }

        /// <summary>
        /// Moves the wizard into the AppUnblock flow and passes the card plastic type on as a
        /// navigation parameter for the OTP step.
        /// </summary>
        private Task StartAutoUnblockFlowAsync(CardPlasticType cardPlasticType)
        {
            NavigationServiceParameters.WizardFlow = "AppUnblock";
            NavigationServiceParameters.OTPReason = "AutoUnblock";
            NavigationServiceParameters.CardPlasticType = cardPlasticType;

            return NavigateToAsync("OtpCode", NavigationLink.Simple);
        }

        private async Task DenyAutoUnblockAsync(CancellationToken cancellationToken)
        {
            // The arguments are the message, then the Close and Call button labels, then false,
            // then the token. The branch below depends on which response comes back.
            var response = await _dialogService.ShowAsync(
                LocalizationHelpers.GetString("AppUnblock_Ineligible"),
                LocalizationHelpers.GetString("Close"),
                LocalizationHelpers.GetString("CTA_Call"),
                false,
                cancellationToken);

            // An Ok response dials the support number. Any other response returns to login.
            if (response == DialogResponse.Ok)
            {
                // Before dialing, Android records IntroductivePage as the resume key, while iOS
                // returns to login first. On any other platform the number is only dialed.
                if (Globals.DevicePlatform == Xamarin.Essentials.DevicePlatform.Android)
                {
                    NavigationServiceParameters.ResumeToNavigationKey = "IntroductivePage";
                }
                else if (Globals.DevicePlatform == Xamarin.Essentials.DevicePlatform.iOS)
                {
                    await NavigationService.GoToLoginAsync();
                }

                await _platformService.DialPhoneNumberAsync("+971 6000 00000");
            }
            else
            {
                await NavigationService.GoToLoginAsync();
            }
        }
    }
}
