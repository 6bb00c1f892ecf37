/*
 * Declares one call that sends a VerifyUniqueDeviceIdRequest and returns a string;
 * isPinConfirmationRequired defaults to true.
 */
using BelteZo.Models;

namespace BelteZo.Core.Services.Verification
{
    public interface IVerificationService
    {
        Task<string> VerifyATMPinWithCVVAsync(VerifyUniqueDeviceIdRequest request, CancellationToken cancellationToken, bool isPinConfirmationRequired = true);
    }
}
