/*
 * Screen offering to turn on biometric login. On start it reads the device's biometry type, which
 * picks Face ID or Touch ID wording for the dialogs. Enabling checks biometrics availability and
 * may send the user to settings or enrollment; only when biometrics are available does it run an
 * authentication prompt. Success stores IsBiometricLoginEnabled in secure storage, and the handled
 * outcomes record a BiometricsStatus value on the tracked user profile before moving on. Skipping
 * moves on directly, using the same cached-profile routing as the device confirmation step.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Commands;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Utilities;
using BelteZo.Base.ViewModels;
using BelteZo.Base.ViewServices;
using BelteZo.Base.ViewServices.Navigation;
using BelteZo.Core.Helpers;
using BelteZo.Core.Services.Biometrics;
using BelteZo.Core.Services.Users;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Consts;
using Xamarin.Essentials;

namespace BelteZo.Core.Modules.BiometricLogin
{
    public class BiometricLoginPermissionViewModel : ViewModelBase
    {
        private readonly IUsersService _usersService;
        private readonly ISecureStorage _secureStorage;
        private readonly IBiometricsService _biometricsService;
        private readonly IPlatformService _platformService;
        private readonly IDialogService _dialogService;

        private BiometricLoginType _biometryType;
        public BiometricLoginType BiometryType
        {
            get => _biometryType;
            set => Set(ref _biometryType, value);
        }

        public IAsyncCommand EnableAsyncCommand { get; }
        public IAsyncCommand SkipAsyncCommand { get; }

        public override string NavigationKey => "BiometricLoginPermission";

        public BiometricLoginPermissionViewModel(
            ITaskManagerFactory taskManagerFactory,
            IBiometricsService biometricService,
            ISecureStorage secureStorageService,
            IPlatformService platformService,
            IUsersService usersService,
            IDialogService dialogService,
            INavigationService navigationService)
            : base(taskManagerFactory, navigationService)
        {
            EnableAsyncCommand = Command.Async(ExecuteEnableCommandAsync, DefaultCanExecuteAsync);
            SkipAsyncCommand = Command.Async(ExecuteSkipCommandAsync, DefaultCanExecuteAsync);
            _biometricsService = biometricService;
            _secureStorage = secureStorageService;
            _usersService = usersService;
            _platformService = platformService;
            _dialogService = dialogService;
        }

        protected override async Task StartAsync(CancellationToken cancellationToken)
        {
            await base.StartAsync(cancellationToken);
            EventTracker?.Log("biometric_ask_screen_open");
            CanContinue = true;
            // Kept in a bindable property and read later to choose the wording: Face gives the
            // Face ID string, and any other type gives the Touch ID string.
            BiometryType = _biometricsService.GetBiometricLoginType();
        }

        /// <summary>
        /// Skip records a reject event and continues without touching the biometric settings in
        /// secure storage.
        /// </summary>
        private async Task ExecuteSkipCommandAsync()
        {
            await TaskManager.ExecuteWithCancellationToken(ExecuteSkipCommandAsync);
        }

        private async Task ExecuteSkipCommandAsync(CancellationToken cancellationToken)
        {
            EventTracker?.Log("biometric_ask_screen_reject");
            await NavigateNextAsync(cancellationToken);
        }

        private async Task ExecuteEnableCommandAsync()
        {
            await TaskManager.ExecuteWithCancellationToken(ExecuteEnableCommandAsync);
        }

        private async Task ExecuteEnableCommandAsync(CancellationToken cancellationToken)
        {
            try
            {
                EventTracker?.Log("biometric_ask_screen_confirm");
                var availability = _biometricsService.GetBiometricsAvailability(false);

                // On iOS a NoHardware result is handled as missing permission: the user is told,
                // then sent to settings. Execution then reaches the check below, where NoHardware
                // is not an accepted state, so the method returns without navigating.
                if (availability == BiometricsAvailability.NoHardware 
                    && DeviceInfo.Platform == DevicePlatform.iOS)
                {
                    var title = LocalizationHelpers.GetString("BiometricLogin_PermissionRequired");

                    var biometry = BiometryType == BiometricLoginType.Face
                        ? Strings.BiometricLogin_FaceID
                        : Strings.BiometricLogin_TouchID;
                    var message = string.Format(LocalizationHelpers.GetString("BiometricLogin_PermissionRequired_Message"), biometry);

                    await _dialogService.ShowAsync(
                        title,
                        message,
                        Strings.CTA_Ok,
                        cancellationToken);

                    await _biometricsService.OpenSettingsAsync();
                }

                // Only NoneEnrolled, NoKeyguard and Available get past this point; any other
                // availability ends the attempt with no further dialog or navigation, leaving the
                // user on this screen.
                if (availability != BiometricsAvailability.NoneEnrolled
                    && availability != BiometricsAvailability.NoKeyguard
                    && availability != BiometricsAvailability.Available)
                {
                    return;
                }

                if (availability == BiometricsAvailability.NoneEnrolled
                    || availability == BiometricsAvailability.NoKeyguard)
                {
                    // On Android, enrollment starts straight away with no dialog and the method
                    // returns, so the user stays on this screen without authenticating.
                    if (Globals.DevicePlatform == DevicePlatform.Android)
                    {
                        _biometricsService.EnrollBiometrics();
                        return;
                    }
                    
                    // On other platforms the user is asked first; both the title and the message
                    // insert the biometry name into the localized text through string.Format.
                    var biometry = BiometryType == BiometricLoginType.Face
                        ? Strings.BiometricLogin_FaceID
                        : Strings.BiometricLogin_TouchID;
                    
                    var title = string.Format(
                        LocalizationHelpers.GetString("BiometricLogin_EnrollBiometrics_Title"),
                        biometry);
                    
                    var message = string.Format(
                        LocalizationHelpers.GetString("BiometricLogin_EnrollBiometrics_Message"),
                        biometry);

                    var result = await _dialogService.ShowAsync(
                        title,
                        message,
                        Strings.CTA_NotNow,
                        Strings.CTA_Settings,
                        false,
                        cancellationToken);

                    // Enrollment starts only on an Ok response; either way the method returns
                    // without authenticating or navigating.
                    if (result == DialogResponse.Ok)
                    {
                        _biometricsService.EnrollBiometrics();
                    }

                    return;
                }

                // Reached only when availability is Available. Only the Success case writes
                // IsBiometricLoginEnabled; the failure cases leave any stored value as it was.
                var biometricsAuthResult = await _biometricsService.AuthenticateAsync(false);

                // A result outside the listed cases leaves the switch with nothing recorded and no
                // navigation.
                switch (biometricsAuthResult)
                {
                    // Unknown, Failed, Canceled and TooManyAttempts are all treated as declining:
                    // the status is recorded as false.ToString(), which is "False", and the flow
                    // still moves on rather than staying for a retry.
                    case BiometricsAuthResult.Unknown:
                    case BiometricsAuthResult.Failed:
                    case BiometricsAuthResult.Canceled:
                    case BiometricsAuthResult.TooManyAttempts:
                    {
                        EventTracker?.UpdateUserProfileAsync("BiometricsStatus", false.ToString());
                        await NavigateNextAsync(cancellationToken);
                        break;
                    }
                    case BiometricsAuthResult.Success:
                    {
                        // true.ToString() records "True" as the BiometricsStatus profile value.
                        EventTracker?.UpdateUserProfileAsync("BiometricsStatus", true.ToString());
                        await _secureStorage.SetAsync("IsBiometricLoginEnabled", true);
                        await NavigateNextAsync(cancellationToken);
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                // On any exception the error is handled and the status is recorded as false, but
                // the flow does not move on, so the user stays on this screen.
                await ErrorHandler.HandleErrorAsync(e, cancellationToken);
                EventTracker?.UpdateUserProfileAsync("BiometricsStatus", false.ToString());
            }
        }

        private async Task NavigateNextAsync(CancellationToken cancellationToken)
        {
            // The cached profile decides the next step; a true result from the security SMS
            // awareness helper ends the method before the ATM PIN or dashboard choice.
            var userProfile = await _usersService.GetUserProfileFromCacheAsync(cancellationToken);

            if (await LoginHelpers.CheckAndNavigateToSecuritySMSAwarenessAsync(userProfile, cancellationToken))
            {
                return;
            }

            if (userProfile.AtmPinPopupEnabled)
            {
                // Origin is set to Login in shared parameters before the ATM PIN screen opens.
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
