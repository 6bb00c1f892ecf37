using BelteZo.Api.Api;
using BelteZo.Api.Api.OTP;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Localization;
using System;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.OTP
{
    public sealed class OtpApi : ApiBase, IOtpApi
    {
        protected internal override string Module => "onetimepassword";

        public OtpApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public async Task RequestOTPCodeAsync(SendOTPRequestDto request, System.Threading.CancellationToken cancellationToken)
        {
            string url = UrlBase;

            // No bearer token is sent (authenticate: false) because passcodes are requested before
            // the holder has a session; the null adds no headers beyond the defaults.
            await PostJsonAsync(url, request, null, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary>
        /// Returns the server's response body as a string; what it holds is decided by the server.
        /// </summary>
        public async Task<string> VerifyOTPCodeAsync(VerifyOTPRequestDto request, System.Threading.CancellationToken cancellationToken)
        {
            string url = UrlBase + "/verification";

            // Posts to the verification path under the same module root as the request call, also
            // with no extra headers and no bearer token.
            return await PostJsonAsync<string>(url, request, null, cancellationToken, authenticate: false).ConfigureAwait(false);
        }
    }
}
