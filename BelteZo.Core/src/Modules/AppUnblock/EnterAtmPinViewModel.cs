/*
 * One wizard step where the user enters a four-digit ATM PIN. NavigateNextAsync refreshes
 * CanContinue, then dispatches on NavigationServiceParameters.WizardFlow to one verification per
 * flow. Each verification combines the PIN with values earlier steps stored as navigation
 * parameters, calls a service, and navigates on success. Exceptions from any flow reach
 * HandleErrorAsync. It tracks the failure, logs a per-flow event, then logs out, opens the
 * max-attempts screen, or offers a retry dialog. NavigateNextAsyncCommand is a separate forgot-PIN
 * path that goes to ContactUs without verifying anything.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Models;
using BelteZo.Models.AppUnblock;
using BelteZo.Models.Consts;
using BelteZo.Core.Helpers;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.UserDeviceService;
using BelteZo.Core.Services.Users;
using BelteZo.Core.Services.Verification;
using BelteZo.Localization;

using Xamarin.Essentials;

namespace BelteZo.Core.Modules.AppUnblock
{
    public class EnterAtmPinViewModel : NumberWizardStepViewModelBase
    {
        #region Services

        private readonly IDialogService _dialogService;
        private readonly ILoginService _loginService;
        private readonly IUsersService _usersService;
        private readonly IVerificationService _verificationService;
        private readonly IPlatformService _platformService;
        private readonly ISecureStorage _secureStorage;
        private readonly IUserDeviceService _userDeviceService;

        #endregion

        #region Properties

        public override string NavigationKey => "EnterAtmPin";
        protected override uint NumberLength => 4;
        public IAsyncCommand NavigateNextAsyncCommand { get; }

        #endregion

        #region Constructor

        public EnterAtmPinViewModel(
            ILoginService loginService,
            ITaskManagerFactory taskManager,
            INavigationService navigationService,
            IDialogService dialogService,
            IUsersService usersService,
            IVerificationService verificationService,
            IPlatformService platformService,
            ISecureStorage secureStorage,
            IUserDeviceService userDeviceService)
            : base(taskManager, navigationService)
        {
            _dialogService = dialogService;
            _loginService = loginService;
            _usersService = usersService;
            _verificationService = verificationService;
            _platformService = platformService;
            _secureStorage = secureStorage;
            _userDeviceService = userDeviceService;

            // Bound to the forgot-PIN action: it logs an event and opens ContactUs, with no check
            // on the entered number.
            NavigateNextAsyncCommand = Command.Async(ExecuteNavigateNextCommandAsync);
        }

        #endregion

        #region Command Methods

        private async Task ExecuteNavigateNextCommandAsync()
        {
            EventTracker?.Log("device_binding_forgotatmpin_submit", null);

            await NavigateToAsync("ContactUs", NavigationLink.Simple);
        }

        #endregion

        #region Overrides

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Clears any error text left from an earlier visit, after the base start has run.
            NumberFieldError = string.Empty;
        }

        protected override string GetStepWizardTitle()
            => LocalizationHelpers.GetString("AppUnblock_EnterPinTitle");

        /// <summary>
        /// ForgotPassword and AppUnblock share one title. DeviceBinding and any unlisted flow get a
        /// null title.
        /// </summary>
        protected override string GetTitle()
        {
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "ChangePassword":
                    return LocalizationHelpers.GetString("ChangePassword");
                case "ForgotPassword":
                case "AppUnblock":
                    return LocalizationHelpers.GetString("ForgotPassword");
                case "ChangeMobileNumber":
                    return LocalizationHelpers.GetString("UpdateMobileNumber");
                default:
                    return null;
            }
        }

        protected override async Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            SetCanContinue();

            // When CanContinue is false the step returns without touching the busy counter, the
            // validity flag or the error text.
            if (!CanContinue)
            {
                return;
            }

            try
            {
                // Incremented inside the try so the finally always balances it, even when
                // verification throws.
                IncrementBusyCounter();
                // Reset on entry to each attempt; HandleErrorAsync sets IsNumberValid back to
                // false on failure.
                IsNumberValid = true;
                NumberFieldError = string.Empty;

                // An unlisted flow does nothing: no call, no navigation, no error.
                switch (NavigationServiceParameters.WizardFlow)
                {
                    case "ForgotPassword":
                        await NavigateNextForgotPasswordAsync(cancellationToken);
                        break;
                    case "AppUnblock":
                        await NavigateNextAppUnblockAsync(cancellationToken);
                        break;
                    case "ChangeMobileNumber":
                        await NavigateNextChangeMobileNumberAsync(cancellationToken);
                        break;
                    case "ChangePassword":
                        await NavigateNextChangePasswordAsync(cancellationToken);
                        break;
                    case "DeviceBinding":
                        await NavigateNextDeviceBindingAsync(cancellationToken);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Every exception lands here, cancellations included, so they too are tracked and
                // marked invalid.
                await HandleErrorAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }
        }

        private async Task NavigateNextAppUnblockAsync(CancellationToken cancellationToken)
        {
            // Card number, CVC and phone are read from the parameters saved by earlier steps under
            // these keys. The phone is reformatted for the API.
            var payload = new VerifyAutoUnblockDetailsRequest
            {
                CardNumber = NavigationService.GetParameter("CardNumberV2"),
                CVC = NavigationService.GetParameter("CardSecurityCode"),
                PhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(NavigationService.GetParameter("PhoneNumber")),
                PinNumber = Number
            };

            var userId = await _loginService.VerifyAppUnblockDetailsAsync(payload, cancellationToken, true);
            // The returned id may arrive JSON-quoted; removing quote characters turns "\"123\""
            // into 123 before it is saved as the UserId parameter.
            userId = userId?.Replace("\"", string.Empty);

            NavigationService.AddParameter("UserId", userId);

            Dictionary<string, string> optionalParams = new Dictionary<string, string>
            {
                { "Status", "success"}
            };

            EventTracker?.Log("autounblock_atmpin_submit", optionalParams);

            await NavigateToAsync("NewPassword", NavigationLink.Simple);
        }

        private async Task NavigateNextForgotPasswordAsync(CancellationToken cancellationToken)
        {
            var payload = new VerifyForgotPasswordDetailsRequest
            {
                CardNumber = NavigationService.GetParameter("CardNumberV2"),
                CVC = NavigationService.GetParameter("CardSecurityCode"),
                PhoneNumber = PhoneNumberHelpers.FormatUaePhoneNumberForApiCall(NavigationService.GetParameter("PhoneNumber")),
                PinNumber = Number
            };

            var verified = await _loginService.VerifyForgotPasswordDetailsAsync(payload, cancellationToken, true);
            // Only a case-insensitive "PinVerified" proceeds. Any other answer that does not throw
            // leaves the user on this step, with no message and no event.
            if (verified.EqualsCI("PinVerified"))
            {
                // Reuses the UserId parameter already present, strips quotes and writes it back
                // under the same key.
                var userId = NavigationService.GetParameter("UserId");
                userId = userId?.Replace("\"", string.Empty);

                NavigationService.AddParameter("UserId", userId);

                Dictionary<string, string> optionalParams = new Dictionary<string, string>
                {
                    { "Status", "success"}
                };

                EventTracker?.Log("forgot_atmpin_submit", optionalParams);
                await NavigateToAsync("NewPassword", NavigationLink.Simple);
            }
        }

        private async Task NavigateNextChangeMobileNumberAsync(CancellationToken cancellationToken)
        {
            var cardNumber = NavigationService.GetParameter("CardNumberV2");
            var cvc = NavigationService.GetParameter("CardSecurityCode");
            var response = await _usersService.VerifyCardDetailsAsync(cardNumber, cvc, Number, cancellationToken);

            // Three answers are accepted here: Verified, Eligible and "PinVerified".
            var isCardEligible = response.EqualsCI(CardSecurityResponseCodes.Verified);
            var isCardVerifying = response.EqualsCI(CardSecurityResponseCodes.Eligible);
            var isCardPinVerified = response.EqualsCI("PinVerified");

            if (isCardEligible || isCardVerifying || isCardPinVerified)
            {
                await NavigateToAsync("OldPassword", NavigationLink.Simple);
            }
            else
            {
                // Any other answer is turned into an exception with the InvalidCombination code as
                // its message, so HandleErrorAsync decides what the user sees.
                throw new Exception(CardSecurityResponseCodes.InvalidCombination);
            }
        }

        private async Task NavigateNextChangePasswordAsync(CancellationToken cancellationToken)
        {
            var cardNumber = NavigationService.GetParameter("CardNumberV2");
            var cvc = NavigationService.GetParameter("CardSecurityCode");
            var response = await _usersService.VerifyCardDetailsAsync(cardNumber, cvc, Number, cancellationToken);
            // Unlike ChangeMobileNumber, this flow does not accept Eligible; only Verified or
            // "PinVerified" lead to NewPassword.
            if (response.EqualsCI(CardSecurityResponseCodes.Verified) || response.EqualsCI("PinVerified"))
            {
                await NavigateToAsync("NewPassword", NavigationLink.Simple);
            }
            else
            {
                throw new Exception(CardSecurityResponseCodes.InvalidCombination);
            }
        }

        private async Task HandleErrorAsync(Exception ex, CancellationToken cancellationToken)
        {
            // The exception is tracked before the step is marked invalid and before any navigation
            // or dialog.
            await EventTracker?.ErrorAsync(ex, null)!;

            IsNumberValid = false;

            Dictionary<string, string> optionalParams = new Dictionary<string, string>
            {
                { "Status", "fail" },
                { "Error Message", ex.Message }
            };

            // DeviceBinding and unlisted flows log no fail event here.
            switch (NavigationServiceParameters.WizardFlow)
            {
                case "AppUnblock":
                    EventTracker?.Log("autounblock_atmpin_submit", optionalParams);
                    break;
                case "ForgotPassword":
                    EventTracker?.Log("forgot_atmpin_submit", optionalParams);
                    break;
                case "ChangeMobileNumber":
                    EventTracker?.Log("change_mobile_number_pin_submit", optionalParams);
                    break;
                case "ChangePassword":
                    EventTracker?.Log("change_password_pin_submit", optionalParams);
                    break;
            }

            // Message checks are case-insensitive. UserBlocked logs the user out and skips the
            // dialog.
            if (ex.Message.EqualsCI("UserBlocked"))
            {
                await _loginService.LogoutAsync(LogoutReasons.UserBlocked);
                return;
            }
            else if (ex.Message.EqualsCI("MaxAttemptsReached") || ex.Message.EqualsCI("BlockedTooManyFailedAttempts"))
            {
                await NavigateToAsync("AppUnblockMaxAttempts", NavigationLink.Simple);
            }
            else
            {
                // Any other failure, including the InvalidCombination exceptions thrown above,
                // gets the wrong-combination text.
                var message = LocalizationHelpers.GetError("WrongCombination", true);
                string ctaOk = LocalizationHelpers.GetString("CTA_Ok");
                string ctaTryAgain = LocalizationHelpers.GetString("CTA_TryAgain");
                // Ok is the result of the second button, Try Again in this call.
                // DeviceBinding goes back one step; the other flows go back to card-number entry.
                var response = await _dialogService.ShowAsync(message, ctaOk, ctaTryAgain, false, cancellationToken);

                // Any response other than Ok keeps the user on this step, with the entry marked
                // invalid.
                if (response == DialogResponse.Ok)
                {
                    if (NavigationServiceParameters.WizardFlow == "DeviceBinding")
                    {
                        await NavigationService.NavigateBackAsync(null);
                    }
                    else
                    {
                        await NavigationService.NavigateBackAsync("CardNumberV2");
                    }
                }
            }
        }

        private async Task NavigateNextDeviceBindingAsync(CancellationToken cancellationToken)
        {
            // Logged before verification, so it appears whether or not the PIN is accepted.
            EventTracker?.Log("device_binding_atmpin_submit", null);

            var request = new VerifyUniqueDeviceIdRequest
            {
                CVC = NavigationService.GetParameter("CardSecurityCode"),
                PinNumber = Number
            };

            // Only the CVC and PIN are sent; card number and phone are not part of this request.
            var response = await _verificationService.VerifyATMPinWithCVVAsync(request, cancellationToken, false);

            if (response.EqualsCI("PinVerified"))
            {
                EventTracker?.Log("device_binding_atmpin_verified", null);

                // Failures while reading or saving the device id are swallowed, so a verified PIN
                // always continues to the dashboard.
                try
                {
                    var deviceId = await _platformService.GetDeviceUniqueIdAsync().ConfigureAwait(false);

                    if (!string.IsNullOrWhiteSpace(deviceId))
                    {
                        // The id is saved through the user device service. On iOS it is also
                        // written to secure storage under "UniqueDeviceId".
                        await _userDeviceService.SaveUniqueDeviceId(deviceId, cancellationToken, true);

                        if (Globals.DevicePlatform.Equals(DevicePlatform.iOS))
                        {
                            await _secureStorage.SetAsync("UniqueDeviceId", deviceId).ConfigureAwait(false);
                        }
                    }
                    else
                    {
                        EventTracker?.Log("device_binding_empty_device_Id", null);
                    }
                }
                catch
                {
                }

                // The dashboard is chosen from the cached user profile.
                var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

                await LoginHelpers.NavigateToDashboardAsync(userProfile, cancellationToken);
            }
            else
            {
                // An answer other than "PinVerified" shows a generic error and logs the user out,
                // with no retry. Exceptions from the verification call go to HandleErrorAsync
                // instead.
                await _dialogService?.ShowErrorAsync(LocalizationHelpers.GetError(Errors.Generic, true), cancellationToken)!;
                await _loginService?.LogoutAsync(LogoutReasons.NotSpecified)!;
            }
        }

        #endregion
    }
}
