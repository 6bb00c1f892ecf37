/*
 * Verifies an ATM PIN with the CVV. Along with the request and headers it takes a private key, a
 * public key and a canUseEncryption flag.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;

namespace BelteZo.Api.Api.Verification
{
    public interface IVerificationApi
    {
        Task<string> VerifyATMPinWithCVVAsync(
            string privateKey,
            string publicKey,
            bool canUseEncryption,
            VerifyUniqueDeviceIdRequestDto request,
            IDictionary<string, string> headers,
            CancellationToken cancellationToken);
    }
}
