/*
 * Verifies an ATM PIN with CVV. On each call it reads an MFA key pair and an asymmetric encryption
 * switch from remote configuration, then passes them with the adapted request to the verification
 * API. No key is kept in a field between calls.
 */
#region Using

using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters;
using BelteZo.Api.Api.Verification;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models;

#endregion

namespace BelteZo.Core.Services.Verification
{
    public class VerificationService : IVerificationService
    {
        private readonly IVerificationApi _verificationApi;
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        public VerificationService(IVerificationApi verificationApi, IRemoteConfigurationService remoteConfigurationService)
        {
            _verificationApi = verificationApi;
            _remoteConfigurationService = remoteConfigurationService;
        }

        public async Task<string> VerifyATMPinWithCVVAsync(VerifyUniqueDeviceIdRequest request, CancellationToken cancellationToken, bool isPinConfirmationRequired = true)
        {
            string mfaPublicKeyName = FirebaseRemoteConfiguration.GetKey("mfa_public_key");
            string mfaPrivateKeyName = FirebaseRemoteConfiguration.GetKey("mfa_private_key");
            string enableEncryptionKeyName = FirebaseRemoteConfiguration.GetKey("enable_asymmetric_encryption");
            // Both keys and the switch are requested from the remote configuration service on
            // every call instead of being stored. A changed remote value is therefore requested
            // again on the next verification.
            string mfaPrivateKey = await _remoteConfigurationService?.GetStringAsync(mfaPrivateKeyName);
            string mfaPublicKey = await _remoteConfigurationService?.GetStringAsync(mfaPublicKeyName);
            bool enableEncryption = await _remoteConfigurationService?.GetBooleanAsync(enableEncryptionKeyName);
            var dto = new VerifyUniqueDeviceIdRequestAdapter().Adapt(request);
            // The API call receives both keys and the encryption flag alongside the adapted
            // request. The caller's token is forwarded for cancellation.
            return await _verificationApi.VerifyATMPinWithCVVAsync(mfaPrivateKey, mfaPublicKey, enableEncryption, dto, default, cancellationToken).ConfigureAwait(false);
        }
    }
}
