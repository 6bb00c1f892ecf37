/*
 * Biometric authentication contract with two result enums: BiometricsAvailability for a
 * synchronous capability check and BiometricsAuthResult for the awaited authentication outcome.
 * GetBiometricsAvailability and AuthenticateAsync both take allowPasscode, which defaults to
 * false. The interface also covers enrolment, opening settings and reporting the login type.
 */
using BelteZo.Models;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.Biometrics
{
    public enum BiometricsAuthResult
    {
        Canceled,
        Failed,
        FallbackRequested,
        MinVersionRequired,
        NoHardware,
        NoKeyguard,
        NoneEnrolled,
        NotSupported,
        SecurityUpdateRequired,
        Success,
        TooManyAttempts,
        Unknown,
        UserNotAllowed
    }

    public enum BiometricsAvailability
    {
        Available,
        Disconnected,
        Lockout,
        MinVersionRequired,
        NoKeyguard,
        NoHardware,
        NoneEnrolled,
        NotPaired,
        NotSupported,
        SecurityUpdateRequired,
        Unknown
    }

    public interface IBiometricsService
    {
        BiometricsAvailability GetBiometricsAvailability(bool allowPasscode = false);

        Task<BiometricsAuthResult> AuthenticateAsync(bool allowPasscode = false);

        void EnrollBiometrics();

        Task OpenSettingsAsync();

        BiometricLoginType GetBiometricLoginType();
    }
}
