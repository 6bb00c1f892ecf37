/*
 * Declares requesting an OTP code and verifying one. Verification returns a string, while the
 * request returns nothing.
 */
using BelteZo.Models;

namespace BelteZo.Core.Services.OTP
{
    public interface IOtpService
    {
        Task RequestOTPCodeAsync(SendOtpRequest otpRequest, CancellationToken cancellationToken);

        Task<string> VerifyOTPCodeAsync(VerifyOtpRequest otpRequest, CancellationToken cancellationToken);
    }
}
