/*
 * Exposes the spend-policy endpoints for online purchases as two authenticated calls on ApiBase.
 * One reads the current policy as a SpendPolicyDto from the status path, and the other posts to
 * the toggle path; both build their URL from the inherited UrlBase.
 */
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.SpendPolicies;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;

namespace BelteZo.Api.Api.SpendPolicies
{
    public class OnlinePurchaseLimitsApi : ApiBase, IOnlinePurchaseLimitsApi
    {
        protected internal override string Module => "spendpolicy";

        public OnlinePurchaseLimitsApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {

        }

        public async Task<SpendPolicyDto> GetPolicyAsync(CancellationToken cancellationToken)
        {
            string url = $@"{UrlBase}/status";

            return await GetAsync<SpendPolicyDto>(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        /// <summary>
        /// The POST carries no body and its response is not read, so nothing about the resulting
        /// state comes back to the caller.
        /// </summary>
        public async Task UpdateStatusAsync(CancellationToken cancellationToken)
        {
            string url = $@"{UrlBase}/toggle";

            await PostAsync(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }
    }
}
