/*
 * Fetches two security-SMS detail objects from the backend, each with a GET under the ui module.
 * The base class builds the URL prefix and the default headers, and returns the reply as the
 * requested DTO.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;

namespace BelteZo.Api.Api.UI
{
    public class UiApi : ApiBase, IUiApi
    {
        /// <summary>
        /// With the base's version 1, UrlBase here becomes "{Host}/ui/v1".
        /// </summary>
        protected internal override string Module => "ui";

        public UiApi(IApiClient apiClient,
            ITokenManager tokenManager,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        /// <summary>
        /// No extra headers are passed, so authenticate keeps its default of true and a bearer
        /// token is fetched and sent.
        /// </summary>
        public async Task<SecuritySmsAwarenessDetailsDto> GetSecuritySMSAwarenessDetailsAsync(CancellationToken cancellationToken)
        {
            var endpoint = $"{UrlBase}/security-sms-awareness";
            return await GetAsync<SecuritySmsAwarenessDetailsDto>(endpoint, cancellationToken).ConfigureAwait(false);
        }

        public async Task<SecuritySmsMigrationVideoDetailsDto> GetSecuritySMSMigrationVideoDetailsAsync(CancellationToken cancellationToken)
        {
            var endpoint = $"{UrlBase}/security-sms-migration";
            return await GetAsync<SecuritySmsMigrationVideoDetailsDto>(endpoint, cancellationToken).ConfigureAwait(false);
        }
    }
}
