/*
 * Screen asking whether the device belongs to the user, storing the answer under the
 * secure-storage key IsUserPersonalDevice. Answering yes runs biometric authentication: success
 * stores true and moves on, and any other result stores false and logs the user out. Answering no,
 * or going back, stores false and moves on. Moving on reads the cached user profile and goes to
 * the security SMS awareness step, the ATM PIN screen or the dashboard, checked in that order.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Biometrics;
using BelteZo.Core.Services.Login;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;

namespace BelteZo.Core.Modules.BiometricLogin
{
    public class BiometricLoginDeviceConfirmationViewModel : ViewModelBase
    {
        private readonly ISecureStorage _secureStorage;
        private readonly IUsersService _usersService;
        private readonly IBiometricsService _biometricsService;
        private readonly ILoginService _loginService;

        public readonly IAsyncCommand DisapproveAsyncCommand;

        public override string NavigationKey => "BiometricLoginDeviceConfirmation";

        public BiometricLoginDeviceConfirmationViewModel(
            IUsersService usersService,
            ITaskManagerFactory taskManagerFactory,
            ISecureStorage secureStorage,
            INavigationService navigationService,
            IBiometricsService biometricsService,
            ILoginService loginService)
            : base(taskManagerFactory, navigationService)
        {
            _secureStorage = secureStorage;
            _usersService = usersService;
            _biometricsService = biometricsService;
            _loginService = loginService;
            DisapproveAsyncCommand = Command.Async(ExecuteDisapproveCommandAsync);
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            // Set on start with nothing to validate, so the continue action is open as soon as the
            // screen shows.
            CanContinue = true;
            EventTracker?.Log("biometric_deviceowner_screen_open");
        }

        /// <summary>
        /// Back counts as a no answer: it stores false and continues, but it logs a back event
        /// instead of a device_owner response. The token-taking NavigateNextAsync is run through
        /// the task manager to get its cancellation token.
        /// </summary>
        protected override async Task ExecuteGoBackCommandAsync()
        {
            EventTracker?.Log("biometric_deviceowner_back");
            await _secureStorage.SetAsync("IsUserPersonalDevice", false);
            await TaskManager.ExecuteWithCancellationToken(NavigateNextAsync);
        }

        private async Task ExecuteDisapproveCommandAsync()
        {
            await TaskManager.ExecuteWithCancellationToken(ExecuteDisapproveCommandAsync);
        }

        protected override async Task ExecuteContinueCommandAsync(CancellationToken cancellationToken)
        {
            var data = new Dictionary<string, string>
            {
                ["device_owner"] = Strings.CTA_Yes
            };

            EventTracker?.Log("biometric_deviceowner_response", data);
            var result = await _biometricsService.AuthenticateAsync(false);

            // The stored flag mirrors the authentication outcome, so a failed or cancelled prompt
            // records the device as not personal even though the user answered yes.
            await _secureStorage.SetAsync("IsUserPersonalDevice", result == BiometricsAuthResult.Success);

            if (result == BiometricsAuthResult.Success)
            {
                await NavigateNextAsync(cancellationToken);
            }
            else
            {
                // A yes answer that fails authentication does not continue into the app; it ends
                // the session instead.
                await _loginService.LogoutAsync(LogoutReasons.NotSpecified);
            }
        }

        private async Task ExecuteDisapproveCommandAsync(CancellationToken cancellationToken)
        {
            var data = new Dictionary<string, string>
            {
                ["device_owner"] = Strings.CTA_No
            };

            EventTracker?.Log("biometric_deviceowner_response", data);
            await _secureStorage.SetAsync("IsUserPersonalDevice", false);
            await NavigateNextAsync(cancellationToken);
        }

        private async Task NavigateNextAsync(CancellationToken cancellationToken)
        {
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            // A true result from the helper ends the method, so the ATM PIN and dashboard branches
            // below run only when it returns false.
            if (await LoginHelpers.CheckAndNavigateToSecuritySMSAwarenessAsync(userProfile, cancellationToken))
            {
                return;
            }

            if (userProfile.AtmPinPopupEnabled)
            {
                // The origin is written to shared parameters before the ATM PIN screen opens,
                // marking that the screen was reached from login.
                NavigationServiceParameters.PinReveal.Origin = "Login";
                await NavigateToAsync("SeeAtmPinNow");
            }
            else
            {
                await NavigateToAsync("Dashboard");
            }
        }
    }
}
