// Stand-in for the AndroidX Biometric library (AndroidX.Biometric): with no biometric hardware every prompt ends in "hardware not present"; on a phone with a fingerprint (Device.Fingerprint) every prompt is accepted.
using Android.OS;
using Android.Runtime;
using AndroidX.Fragment.App;

namespace AndroidX.Biometric
{
    [Register("androidx/biometric/BiometricManager", DoNotGenerateAcw = true)]
    public class BiometricManager : Java.Lang.Object
    {
        [Register("androidx/biometric/BiometricManager$Authenticators", DoNotGenerateAcw = true)]
        public static class Authenticators
        {
            public const int BiometricStrong = 15;
            public const int BiometricWeak = 255;
        }
    }

    [Register("androidx/biometric/BiometricPrompt", DoNotGenerateAcw = true)]
    public class BiometricPrompt : Java.Lang.Object
    {
        public const int ErrorHwUnavailable = 1;
        public const int ErrorUnableToProcess = 2;
        public const int ErrorTimeout = 3;
        public const int ErrorNoSpace = 4;
        public const int ErrorCanceled = 5;
        public const int ErrorLockout = 7;
        public const int ErrorVendor = 8;
        public const int ErrorLockoutPermanent = 9;
        public const int ErrorUserCanceled = 10;
        public const int ErrorNoBiometrics = 11;
        public const int ErrorHwNotPresent = 12;
        public const int ErrorNegativeButton = 13;
        public const int ErrorNoDeviceCredential = 14;
        public const int ErrorSecurityUpdateRequired = 15;

        readonly AuthenticationCallback _callback;

        /// <summary>
        /// The activity is ignored and neither argument is checked, whereas the library hosts the
        /// prompt in that activity and rejects a null activity or callback.
        /// </summary>
        public BiometricPrompt(FragmentActivity fragmentActivity, AuthenticationCallback callback)
        {
            _callback = callback;
        }

        /// <summary>The callback hears, on the main looper, that the finger on the sensor is accepted, or without a fingerprint that no biometric hardware is present.</summary>
        public void Authenticate(PromptInfo info)
            => new Handler(Looper.MainLooper).Post(() =>
            {
                // No dialog is shown and the PromptInfo is not read, so the result comes without
                // any user step.
                if (Android.Host.Device.Fingerprint)
                    _callback.OnAuthenticationSucceeded(new AuthenticationResult());
                else
                    _callback.OnAuthenticationError(ErrorHwNotPresent, new Java.Lang.String("No biometric hardware is present on this device."));
            });

        [Register("androidx/biometric/BiometricPrompt$AuthenticationCallback", DoNotGenerateAcw = true)]
        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString) { }
            public virtual void OnAuthenticationFailed() { }
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
        }

        [Register("androidx/biometric/BiometricPrompt$AuthenticationResult", DoNotGenerateAcw = true)]
        public class AuthenticationResult : Java.Lang.Object
        {
        }

        [Register("androidx/biometric/BiometricPrompt$PromptInfo", DoNotGenerateAcw = true)]
        public class PromptInfo : Java.Lang.Object
        {
            internal string Title { get; set; }
            internal string NegativeButtonText { get; set; }
            internal bool ConfirmationRequired { get; set; } = true;
            internal int AllowedAuthenticators { get; set; } = BiometricManager.Authenticators.BiometricWeak;

            [Register("androidx/biometric/BiometricPrompt$PromptInfo$Builder", DoNotGenerateAcw = true)]
            public class Builder : Java.Lang.Object
            {
                readonly PromptInfo _info = new PromptInfo();

                public Builder SetTitle(string title) { _info.Title = title; return this; }
                public Builder SetNegativeButtonText(string negativeButtonText) { _info.NegativeButtonText = negativeButtonText; return this; }
                public Builder SetConfirmationRequired(bool confirmationRequired) { _info.ConfirmationRequired = confirmationRequired; return this; }
                public Builder SetAllowedAuthenticators(int allowedAuthenticators) { _info.AllowedAuthenticators = allowedAuthenticators; return this; }

                public PromptInfo Build()
                {
                    // Only the title is checked; the library's build also demands negative-button
                    // text unless device credential is an allowed authenticator.
                    if (string.IsNullOrEmpty(_info.Title))
                        throw new Java.Lang.IllegalArgumentException("Title must be set and non-empty.");
                    return _info;
                }
            }
        }
    }
}
