/*
 * Provides a password-entry step of a wizard used in the change-password, forgot-password and
 * change-mobile-number flows. The view passes typed text through UpdatePasswordAsyncCommand, which
 * stores it and recomputes CanContinue. Before moving on, ShouldPerformNavigationAsync requires a
 * non-blank password. Only in the change-mobile-number flow does it also confirm the password with
 * the users service; failures there are routed by exception message to an incorrect-password
 * dialog, a locked-account dialog or the general error handler. Moving forward always targets the
 * phone-number step and carries the password as a navigation parameter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Modules.Base;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;

namespace BelteZo.Core.Modules.ChangePassword
{
    public class OldPasswordViewModel : WizardStepViewModelBase
    {
        private readonly IDialogService _dialogService;
        private readonly IUsersService _usersService;
        private readonly ILoginService _loginService;
        private readonly IPlatformService _platformService;

        private string _password;

        public OldPasswordViewModel(
            IPlatformService platformService,
            ITaskManagerFactory taskManagerFactory,
            INavigationService navigationService,
            IDialogService dialogService,
            IUsersService usersService,
            ILoginService loginService)
            : base(taskManagerFactory, navigationService)
        {
            _dialogService = dialogService;
            _usersService = usersService;
            _loginService = loginService;
            _platformService = platformService;

            ForgotPasswordCommand = Command.Async(ExecuteForgotPasswordCommandAsync);
            UpdatePasswordAsyncCommand = Command<string>.Async(ExecuteUpdatePasswordCommandAsync);
        }

        public IAsyncCommand ForgotPasswordCommand { get; }

        public IAsyncCommand<string> UpdatePasswordAsyncCommand { get; }

        public override string NavigationKey => "OldPassword";

        /// <summary>
        /// Clears the held password before base cleanup so it does not outlive the step.
        /// </summary>
        public override void Cleanup()
        {
            _password = string.Empty;

            base.Cleanup();
        }

        /// <summary>
        /// In the change-mobile-number flow a blank password returns false without a service call;
        /// the other flows never call the service and only check for a non-blank password.
        /// </summary>
        protected override async Task<bool> ShouldPerformNavigationAsync(CancellationToken cancellationToken)
        {
            SetCanContinue();

            if (NavigationServiceParameters.WizardFlow == "ChangeMobileNumber")
            {
                if (CanContinue)
                {
                    return await VerifyPasswordAsync(cancellationToken);
                }
            }

            return CanContinue;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);

            // Recomputed on start so a revisited step reflects whatever password is still held.
            SetCanContinue();
        }

        /// <summary>
        /// Ignores destinationKey and always goes to the phone-number step; the password is stored
        /// under this step's key, "OldPassword", for later steps to read.
        /// </summary>
        protected override Task NavigateNextAsync(string destinationKey, CancellationToken cancellationToken)
        {
            NavigationService.AddParameter(NavigationKey, _password);

            return base.NavigateNextAsync("PhoneNumber", cancellationToken);
        }

        protected override string GetTitle()
        {
            // Any flow other than these three yields a null title.
            return NavigationServiceParameters.WizardFlow switch
            {
                "ChangePassword" => LocalizationHelpers.GetString("ChangePassword"),
                "ForgotPassword" => LocalizationHelpers.GetString("ForgotPassword"),
                "ChangeMobileNumber" => LocalizationHelpers.GetString("UpdateMobileNumber"),
                _ => null,
            };
        }

        protected override string GetStepWizardTitle()
        {
            return LocalizationHelpers.GetString("EnterYourPassword");
        }

        private void SetCanContinue()
        {
            CanContinue = !string.IsNullOrWhiteSpace(_password);
        }

        /// <summary>
        /// Returns true only when the service answers exactly "ValidPassword"; any other answer, or
        /// any exception, gives false.
        /// </summary>
        private async Task<bool> VerifyPasswordAsync(CancellationToken cancellationToken)
        {
            string passwordVerificationResult = string.Empty;

            try
            {
                // Paired with DecrementBusyCounter in the finally block, so the busy indicator is
                // released on both success and failure.
                IncrementBusyCounter();

                // The password is lower-cased before verification, so "Secret1" is sent as
                // "secret1"; a null password stays null.
                var password = _password?.ToLowerInvariant();

                passwordVerificationResult = await _usersService.VerifyRegisteredPasswordAsync(password, cancellationToken);

            }
            catch (Exception ex)
            {
                passwordVerificationResult = string.Empty;

                await HandleExceptionAsync(ex, cancellationToken);
            }
            finally
            {
                DecrementBusyCounter();
            }

            return passwordVerificationResult == "ValidPassword";
        }

        /// <summary>
        /// Switches the wizard to the forgot-password flow and records the change-mobile-number
        /// flow as the previous one. It then jumps to the phone-number step directly rather than
        /// through NavigateNextAsync, so no password parameter is added.
        /// </summary>
        private Task ExecuteForgotPasswordCommandAsync()
        {
            NavigationServiceParameters.WizardFlowOld = "ChangeMobileNumber";
            NavigationServiceParameters.WizardFlow = "ForgotPassword";

            return NavigateToAsync(destinationKey: "PhoneNumber", NavigationLink.Simple);
        }

        /// <summary>
        /// Called for each update of the entry text; it completes synchronously.
        /// </summary>
        private Task ExecuteUpdatePasswordCommandAsync(string password)
        {
            _password = password;
            SetCanContinue();

            return Task.CompletedTask;
        }

        private async Task HandleExceptionAsync(Exception ex, CancellationToken cancellationToken)
        {
            // Dispatches on the exception's message text, so only exceptions whose message is
            // exactly one of these codes get special handling.
            switch (ex.Message)
            {
                case "UserAccountLockedOut":
                    await HandleUserAccountLockedOutAsync(cancellationToken);
                    break;
                case "InvalidPassword":
                    await _dialogService.ShowAsync(LocalizationHelpers.GetError("IncorrectPassword"),
                        LocalizationHelpers.GetString("CTA_TryAgain"),
                        cancellationToken);
                    // Clears the held password once the incorrect-password dialog has been
                    // awaited.
                    _password = string.Empty;
                    break;
                default:
                    await ErrorHandler.HandleErrorAsync(ex, cancellationToken);
                    break;
            }
        }

        /// <summary>
        /// Logs a blocked-user error, then shows a message chosen by role; a missing cached profile
        /// is handled like the ExchangeHouseUser role.
        /// </summary>
        private async Task HandleUserAccountLockedOutAsync(CancellationToken cancellationToken)
        {
            await EventTracker?.ErrorAsync(new Exception(Errors.UserBlocked));

            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            var description = (userProfile == null || userProfile.Role.EqualsCI("ExchangeHouseUser"))
                ? LocalizationHelpers.GetError("EH_AccountBlocked")
                : LocalizationHelpers.GetError("AccountBlocked");

            // Two buttons are offered: Ok and contact-us.
            var response = await _dialogService.ShowAsync(
                null,
                description,
                Strings.CTA_Ok,
                LocalizationHelpers.GetString("CTA_ContactUs"),
                false,
                ct: cancellationToken);

            // A DialogResponse.Ok answer leads to contact: a phone call for ExchangeHouseUser or
            // unknown profiles, otherwise the contact-us screen with the intro page as its back
            // destination. Any other answer logs the user out with the FromApi reason.
            if (response == DialogResponse.Ok)
            {
                if (userProfile == null || userProfile.Role.EqualsCI("ExchangeHouseUser"))
                {
                    await _platformService.DialPhoneNumberAsync("+1 555 0100");
                }
                else
                {
                    NavigationService.AddParameter("ContactUs_BackDestination", "IntroductivePage");
                    await NavigateToAsync(destinationKey: "ContactUs", NavigationLink.Simple);
                }
            }
            else
            {
                await _loginService.LogoutAsync(LogoutReasons.FromApi);
            }
        }
    }
}
