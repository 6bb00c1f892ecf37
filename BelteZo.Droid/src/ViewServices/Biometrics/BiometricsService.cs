/*
 * Checks for and runs biometric login on Android. GetBiometricsAvailability works through device
 * type, API level, keyguard security and the platform fingerprint or biometric manager to pick an
 * availability value. AuthenticateAsync shows an AndroidX BiometricPrompt on the UI thread and
 * returns a task, and the class itself is the prompt's callback, completing that task on success
 * or error. Failed attempts are counted and logged without ending the prompt. Availability values
 * and refusals are also written to the user profile as BiometricsStatus, and EnrollBiometrics
 * opens the settings screen that matches the API level.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Hardware.Biometrics;
using Android.Hardware.Fingerprints;
using AndroidX.Biometric;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Core.Services.Biometrics;
using BelteZo.Droid.Helpers;
using BelteZo.Localization;
using BelteZo.Models;
using Xamarin.Essentials;
using AndroidBiometricManager = Android.Hardware.Biometrics.BiometricManager;
using BiometricManager = AndroidX.Biometric.BiometricManager;
using BiometricPrompt = AndroidX.Biometric.BiometricPrompt;
using BiometricsAvailability = BelteZo.Core.Services.Biometrics.BiometricsAvailability;
using BiometricsAuthResult = BelteZo.Core.Services.Biometrics.BiometricsAuthResult;

namespace BelteZo.Droid.ViewServices.Biometrics
{
    public class BiometricsService : BiometricPrompt.AuthenticationCallback, IBiometricsService
    {
        /// <summary>
        /// Request code passed to StartActivityForResult for the enrollment screen, so an activity
        /// result handler can recognize the enrollment result.
        /// </summary>
        internal const int EnrollBiometricsRequestCode = 999;

        private readonly IPermissionsService _permissionsService;
        private readonly IEventTrackingManager _eventTrackingManager;

        /// <summary>
        /// Counts failed attempts (a biometric read but not matched) in the current prompt. Each
        /// AuthenticateAsync call resets it, and a later error reports it.
        /// </summary>
        private int _failCount;
        /// <summary>
        /// Replaced by each AuthenticateAsync call. The callbacks complete whichever source is
        /// current, and TrySetResult keeps a second completion from throwing.
        /// </summary>
        private TaskCompletionSource<BiometricsAuthResult> _taskCompletionSource;

        /// <summary>
        /// Typed as FragmentActivity, which the BiometricPrompt constructor below takes as its
        /// host.
        /// </summary>
        private AndroidX.Fragment.App.FragmentActivity CurrentActivity => Application.CurrentActivity;

        public BiometricsService(IPermissionsService permissionsService, IEventTrackingManager eventTrackingManager)
        {
            _permissionsService = permissionsService;
            _eventTrackingManager = eventTrackingManager;
        }

        #region Callbacks

        public override void OnAuthenticationSucceeded(BiometricPrompt.AuthenticationResult result)
        {
            base.OnAuthenticationSucceeded(result);

            var eventDimensions = new Dictionary<string, string>
            {
                { "MarketingPlatformName", Globals.MarketingPlatformName },
            };
            _eventTrackingManager?.Log("bio_login_success", eventDimensions);

            // Completing the task hands Success to the caller awaiting AuthenticateAsync.
            _taskCompletionSource.TrySetResult(BiometricsAuthResult.Success);
        }

        public override void OnAuthenticationFailed()
        {
            base.OnAuthenticationFailed();

            // The counter is pre-incremented, so the first failure logs a fail_count of 1. On
            // non-physical devices, failures are neither counted nor logged.
            if (DeviceInfo.DeviceType == DeviceType.Physical)
            {
                var eventDimensions = new Dictionary<string, string>
                {
                    { "fail_count", (++_failCount).ToString() },
                };
                _eventTrackingManager?.Log("bio_login_fail", eventDimensions);
            }
        }

        public override void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString)
        {
            base.OnAuthenticationError(errorCode, errString);

            BiometricsAuthResult authResult = GetAuthResultFromBiometricErrorCode(errorCode);

            // The native code and the mapped result are both logged, along with the failures
            // counted so far in this prompt.
            var eventDimensions = new Dictionary<string, string>
            {
                { "error_code", authResult.ToString() },
                { "error_code_native", errorCode.ToString() },
                { "error_message", errString.ToString() },
                { "fail_count", _failCount.ToString() },
            };
            _eventTrackingManager?.Log("bio_login_error", eventDimensions);

            // An error is final for the prompt, so it completes the pending task, including the
            // negative button, which maps to FallbackRequested.
            _taskCompletionSource.TrySetResult(authResult);
        }

        #endregion

        public Task<BiometricsAuthResult> AuthenticateAsync(bool allowPasscode = false)
        {
            // The counter must be reset and the new completion source created before the prompt is
            // shown, because the callbacks use both.
            _failCount = 0;
            _taskCompletionSource = new TaskCompletionSource<BiometricsAuthResult>();

            try
            {
                // Emulators never show the prompt; the profile records NotSupported but the
                // caller receives Unknown.
                if (DeviceInfo.DeviceType != DeviceType.Physical)
                {
                    // The profile update is started but not awaited.
                    _eventTrackingManager.UpdateUserProfileAsync("BiometricsStatus", BiometricsAuthResult.NotSupported.ToString());
                    return Task.FromResult(BiometricsAuthResult.Unknown);
                }

                // Without the biometric permission, the caller gets UserNotAllowed at once and no
                // prompt is shown.
                if (!_permissionsService.HasPermission(BelteZo.Models.Consts.Permissions.Biometric))
                {
                    _eventTrackingManager.UpdateUserProfileAsync("BiometricsStatus", BiometricsAuthResult.UserNotAllowed.ToString());
                    return Task.FromResult(BiometricsAuthResult.UserNotAllowed);
                }

                // The prompt is built and shown on the UI thread, so this method returns the
                // pending task before the prompt appears. An exception there completes the task
                // with Unknown.
                CurrentActivity.RunOnUiThread(() =>
                {
                    try
                    {
                        // The negative button offers password entry, and confirmation is not
                        // required, so a passive modality such as face can succeed without an
                        // extra tap.
                        var promptInfoBuilder = new BiometricPrompt.PromptInfo.Builder()
                            .SetTitle(LocalizationHelpers.GetString("BiometricLogin_Title_Android"))
                            .SetNegativeButtonText(LocalizationHelpers.GetString("BiometricLogin_InputPassword"))
                            .SetConfirmationRequired(false);

                        // Above API 30, the prompt accepts only strong biometrics.
                        if (SdkVersionHelpers.RunningAboveApi30())
                        {
                            promptInfoBuilder = promptInfoBuilder.SetAllowedAuthenticators(BiometricManager.Authenticators.BiometricStrong);
                        }

                        // The prompt reports back to this instance's callback overrides.
                        var biometricPrompt = new BiometricPrompt(CurrentActivity, this);
                        BiometricPrompt.PromptInfo promptInfo = promptInfoBuilder.Build();

                        biometricPrompt.Authenticate(promptInfo);
                    }
                    catch (Exception uiException)
                    {
                        _eventTrackingManager.ErrorAsync(uiException);
                        _taskCompletionSource.TrySetResult(BiometricsAuthResult.Unknown);
                    }
                });
            }
            catch (Exception e)
            {
                // Errors from the device checks or from scheduling on the UI thread are logged and
                // return Unknown instead of the pending task.
                _eventTrackingManager.ErrorAsync(e);
                return Task.FromResult(BiometricsAuthResult.Unknown);
            }

            return _taskCompletionSource.Task;
        }

        public BiometricsAvailability GetBiometricsAvailability(bool allowPasscode = false)
        {
            // The checks run in order and the first match wins. For example, a physical API 26
            // device without a secure lock screen yields NoKeyguard before any fingerprint
            // hardware is examined.
            BiometricsAvailability biometricsAvailability = BiometricsAvailability.Unknown;

            try
            {
                if (DeviceInfo.DeviceType != DeviceType.Physical)
                {
                    biometricsAvailability = BiometricsAvailability.NotSupported;
                }
                else if (SdkVersionHelpers.RunningBelowApi23())
                {
                    biometricsAvailability = BiometricsAvailability.MinVersionRequired;
                }
                else if (!IsDeviceSecure())
                {
                    biometricsAvailability = BiometricsAvailability.NoKeyguard;
                }
                else if (SdkVersionHelpers.RunningBelowApi29())
                {
                    // Below API 29 only fingerprints are considered, through the older
                    // FingerprintManager.
                    var fingerprintManager = GetSystemService<FingerprintManager>(Context.FingerprintService);
                    if (fingerprintManager == null || !fingerprintManager.IsHardwareDetected)
                    {
                        biometricsAvailability = BiometricsAvailability.NoHardware;
                    }
                    else if (!fingerprintManager.HasEnrolledFingerprints)
                    {
                        biometricsAvailability = BiometricsAvailability.NoneEnrolled;
                    }
                    else
                    {
                        biometricsAvailability = BiometricsAvailability.Available;
                    }
                }
                else
                {
                    BiometricCode biometricResult;

                    AndroidBiometricManager biometricManager = GetSystemService<AndroidBiometricManager>(Context.BiometricService);
                    // A missing biometric service is treated like an ErrorNoHardware result.
                    if (biometricManager == null)
                    {
                        biometricResult = BiometricCode.ErrorNoHardware;
                    }
                    else if (SdkVersionHelpers.RunningBelowApi30())
                    {
                        // Below API 30 the parameterless CanAuthenticate is used. Otherwise strong
                        // or weak authenticators are passed, so either class counts as available.
                        biometricResult = biometricManager.CanAuthenticate();
                    }
                    else
                    {
                        int allowedAuthenticators = (BiometricManager.Authenticators.BiometricStrong | BiometricManager.Authenticators.BiometricWeak);
                        biometricResult = biometricManager.CanAuthenticate(allowedAuthenticators);
                    }

                    biometricsAvailability = GetBiometricsAvailabilityFromCode(biometricResult);
                }
            }
            catch (Exception e)
            {
                // Any exception resets the result to Unknown, and that status is still written to
                // the profile below.
                biometricsAvailability = BiometricsAvailability.Unknown;
                _eventTrackingManager.ErrorAsync(e);
            }

            _eventTrackingManager?.UpdateUserProfileAsync("BiometricsStatus", biometricsAvailability.ToString());

            return biometricsAvailability;
        }

        public void EnrollBiometrics()
        {
            try
            {
                Intent intent = null;

                // Below API 28 the general security settings open, below API 30 the fingerprint
                // enrollment screen opens, and otherwise the biometric enrollment screen opens
                // with the allowed authenticator types as an extra.
                if (SdkVersionHelpers.RunningBelowApi28())
                {
                    intent = new Intent("android.settings.SECURITY_SETTINGS");
                }
                else if (SdkVersionHelpers.RunningBelowApi30())
                {
                    intent = new Intent("android.settings.FINGERPRINT_ENROLL");
                }
                else
                {
                    intent = new Intent("android.settings.BIOMETRIC_ENROLL");
                    int[] enrollTypes =
                    {
                        BiometricManager.Authenticators.BiometricStrong | BiometricManager.Authenticators.BiometricWeak,
                        BiometricManager.Authenticators.BiometricStrong,
                    };
                    intent.PutExtra("android.provider.extra.BIOMETRIC_AUTHENTICATORS_ALLOWED", enrollTypes);
                }

                // The result comes back to the activity under EnrollBiometricsRequestCode.
                CurrentActivity.StartActivityForResult(intent, EnrollBiometricsRequestCode);
            }
            catch (Exception e)
            {
                _eventTrackingManager.ErrorAsync(e);
            }
        }

        private bool IsDeviceSecure()
        {
            KeyguardManager keyguardManager = GetSystemService<KeyguardManager>(Context.KeyguardService);
            // A missing keyguard service counts as not secure, which GetBiometricsAvailability
            // reports as NoKeyguard.
            if (keyguardManager == null)
            {
                return false;
            }
            return keyguardManager.IsKeyguardSecure;
        }

        /// <summary>
        /// Maps platform CanAuthenticate codes to availability values. Hardware-unavailable is
        /// folded into NoHardware, and unlisted codes become Unknown.
        /// </summary>
        private BiometricsAvailability GetBiometricsAvailabilityFromCode(Android.Hardware.Biometrics.BiometricCode biometricCode)
        {
            switch (biometricCode)
            {
                case BiometricCode.Success:
                    return BiometricsAvailability.Available;
                case BiometricCode.ErrorHwUnavailable:
                case BiometricCode.ErrorNoHardware:
                    return BiometricsAvailability.NoHardware;
                case BiometricCode.ErrorNoneEnrolled:
                    return BiometricsAvailability.NoneEnrolled;
                case BiometricCode.ErrorSecurityUpdateRequired:
                    return BiometricsAvailability.SecurityUpdateRequired;
                default:
                    return BiometricsAvailability.Unknown;
            }
        }

        private TService GetSystemService<TService>(string serviceName) where TService : class
        {
            // Returns null when the activity has no such service or it has another type, and the
            // callers check for that.
            if (CurrentActivity.GetSystemService(serviceName) is TService systemService && systemService != null)
            {
                return systemService;
            }
            return default;
        }

        /// <summary>
        /// Maps BiometricPrompt error codes to results for the awaiting caller.
        /// Hardware-unavailable and hardware-not-present map to NoneEnrolled, not to a hardware
        /// result.
        /// </summary>
        private BiometricsAuthResult GetAuthResultFromBiometricErrorCode(int biometricPromptErrorCode)
        {
            switch (biometricPromptErrorCode)
            {
                case BiometricPrompt.ErrorCanceled:
                case BiometricPrompt.ErrorUserCanceled:
                    return BiometricsAuthResult.Canceled;
                case BiometricPrompt.ErrorHwUnavailable:
                case BiometricPrompt.ErrorNoBiometrics:
                case BiometricPrompt.ErrorHwNotPresent:
                    return BiometricsAuthResult.NoneEnrolled;
                // Both temporary and permanent lockout map to TooManyAttempts.
                case BiometricPrompt.ErrorLockout:
                case BiometricPrompt.ErrorLockoutPermanent:
                    return BiometricsAuthResult.TooManyAttempts;
                case BiometricPrompt.ErrorNegativeButton:
                    return BiometricsAuthResult.FallbackRequested;
                case BiometricPrompt.ErrorNoDeviceCredential:
                    return BiometricsAuthResult.NoKeyguard;
                case BiometricPrompt.ErrorSecurityUpdateRequired:
                    return BiometricsAuthResult.SecurityUpdateRequired;
                case BiometricPrompt.ErrorUnableToProcess:
                case BiometricPrompt.ErrorTimeout:
                case BiometricPrompt.ErrorNoSpace:
                case BiometricPrompt.ErrorVendor:
                    return BiometricsAuthResult.Unknown;
                default:
                    return BiometricsAuthResult.Unknown;
            }
        }

        /// <summary>
        /// Above API 28, the face feature takes precedence over fingerprint. Below API 28, a
        /// detected fingerprint sensor gives Fingerprint. Anything else, or an exception, gives
        /// None.
        /// </summary>
        public BiometricLoginType GetBiometricLoginType()
        {
            var loginType = BiometricLoginType.None;

            try
            {
                if (SdkVersionHelpers.RunningBelowApi23())
                {
                    loginType = BiometricLoginType.None;
                }

                var packageManager = CurrentActivity.PackageManager;
                if (SdkVersionHelpers.RunningAboveApi28())
                {
                    if (packageManager.HasSystemFeature(PackageManager.FeatureFace))
                    {
                        loginType = BiometricLoginType.Face;
                    }
                    else if (packageManager.HasSystemFeature(PackageManager.FeatureFingerprint))
                    {
                        loginType = BiometricLoginType.Fingerprint;
                    }
                }
                else if (SdkVersionHelpers.RunningBelowApi28())
                {
                    var fingerprintManager = GetSystemService<FingerprintManager>(Context.FingerprintService);
                    if (fingerprintManager != null && fingerprintManager.IsHardwareDetected)
                    {
                        loginType = BiometricLoginType.Fingerprint;
                    }
                }
            }
            catch (Exception e)
            {
                loginType = BiometricLoginType.None;
                _eventTrackingManager.ErrorAsync(e);
            }

            return loginType;
        }

        /// <summary>
        /// Completes immediately without opening any screen.
        /// </summary>
        public Task OpenSettingsAsync()
        {
            return Task.CompletedTask;
        }
    }
}
