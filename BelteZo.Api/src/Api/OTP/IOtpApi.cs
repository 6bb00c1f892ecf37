/*
 * Requests an OTP code and verifies one. Only verification returns data, as a string.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;

namespace BelteZo.Api.Api.OTP
{
    public interface IOtpApi
    {
        Task RequestOTPCodeAsync(SendOTPRequestDto request, CancellationToken cancellationToken);
        Task<string> VerifyOTPCodeAsync(VerifyOTPRequestDto request, CancellationToken cancellationToken);
    }
}
