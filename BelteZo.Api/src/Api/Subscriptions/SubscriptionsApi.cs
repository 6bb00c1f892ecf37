/*
 * Calls the subscriptions module, with VersionNumber overridden to 2, for a single user: listing
 * that user's subscriptions, and subscribing or unsubscribing by ID. Subscribe and unsubscribe are
 * authenticated GETs whose responses are discarded. SubscribeToSMSThroughAwarenessAsync hits the
 * same subscribe path but deserializes the reply as a PaymentResponseDto. All three write methods
 * share one guard: a blank subscription ID ends the call without sending any request.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Base.Services.Helpers;

namespace BelteZo.Api.Api.Subscriptions
{
    public class SubscriptionsApi : ApiBase, ISubscriptionsApi
    {
        protected internal override string Module => "subscriptions";
        protected internal override int VersionNumber => 2;

        public SubscriptionsApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {

        }

        public async Task<IReadOnlyList<SubscriptionDto>> GetUserSubscriptionsAsync(string userId, CancellationToken cancellationToken)
        {
            string url = $@"{UrlBase}/{userId}";
            return await GetAsync<IReadOnlyList<SubscriptionDto>>(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task UnsubscribeAsync(string userId, string subscriptionId, CancellationToken cancellationToken)
        {
            // A null, empty or whitespace ID such as "  " returns a completed task, so the caller
            // cannot tell this case apart from a successful unsubscribe.
            if (string.IsNullOrWhiteSpace(subscriptionId))
            {
                return;
            }

            string url = $@"{UrlBase}/{userId}/unsubscribe/{subscriptionId}";

            // The unsubscribe is issued as a GET through SendAsync, and nothing from the response
            // is returned.
            await SendAsync(HttpMethod.Get, url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task SubscribeAsync(string userId, string subscriptionId, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(subscriptionId))
            {
                return;
            }

            string url = $@"{UrlBase}/{userId}/subscribe/{subscriptionId}";

            await SendAsync(HttpMethod.Get, url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        /// <summary>
        /// Uses the same URL as SubscribeAsync. The only difference is that the response body is
        /// deserialized into a PaymentResponseDto and returned.
        /// </summary>
        public async Task<PaymentResponseDto> SubscribeToSMSThroughAwarenessAsync(string userId, string subscriptionId, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(subscriptionId))
            {
                // A blank ID yields null rather than an exception, so callers must check the
                // result for null.
                return null;
            }

            string url = $@"{UrlBase}/{userId}/subscribe/{subscriptionId}";

            return await GetAsync<PaymentResponseDto>(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }
    }
}
