/*
 * Sends an ATM PIN check with CVV to the verification endpoint and returns the server's string
 * reply. When encryption is allowed, the request is signed and the reply's signature is checked;
 * otherwise a plain JSON POST is used.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;

namespace BelteZo.Api.Api.Verification
{
    public class VerificationApi : ApiBase, IVerificationApi
    {
        protected internal override string Module => "Verification";

        public VerificationApi(IApiClient apiClient,
            ITokenManager tokenManager,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer
            ) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }
        public async Task<string> VerifyATMPinWithCVVAsync(string privateKey, string publicKey, bool canUseEncryption, VerifyUniqueDeviceIdRequestDto request, IDictionary<string, string> headers, CancellationToken cancellationToken)
        {
            // A null request returns null without any network call.
            if (request == null)
            {
                return null;
            }

            var endpoint = $"{UrlBase}/pin";

            var response = string.Empty;
            if (canUseEncryption)
            {
                // If the reply's signature is missing or fails the check, the base returns an
                // empty string here, not null, so callers see the same value as for an empty
                // reply.
                response = await PostSignedJsonAsync<string>(publicKey, privateKey, endpoint, request, headers, cancellationToken).ConfigureAwait(false);
            }
            else
            {
                response = await PostJsonAsync<string>(endpoint, request, headers, cancellationToken).ConfigureAwait(false);
            }

            return response;
        }
    }
}
