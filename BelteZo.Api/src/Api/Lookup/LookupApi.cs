using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;

namespace BelteZo.Api.Api.Lookup
{
    /// <summary>Runtime implementation of ILookupApi.</summary>
    public sealed class LookupApi : ApiBase, ILookupApi
    {
        #region Properties 

        /// <summary>
        /// The module associated with the Api.
        /// </summary>
        protected internal override string Module => "lookup";

        /// <summary>
        /// Gets the version number associated with the LookupApi required while building endpoint.
        /// </summary>
        protected internal override int VersionNumber => 2;

        #endregion

        /// <summary>Initializes a new instance of the LookupApi class.</summary>
        /// <param name="apiClient">Client used to communicate with the REST interface.</param>
        public LookupApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer)
            : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        /// <summary> Gets a list of <see cref="SubscriptionDto" />s. </summary>
        /// <param name="corporateId">The corporate id.</param>
        /// <param name="cancellationToken">The cancellation token to use.</param>
        public async Task<IReadOnlyList<SubscriptionDto>> GetSubscriptionsAsync(string corporateId, CancellationToken cancellationToken)
        {
            // The corporate id is appended without encoding. A null id yields "corporateId=" with
            // an empty value, and characters such as '&' would change the query.
            var url = UrlBase + "/subscriptions?corporateId=" + corporateId;

            // This overload takes no headers, unlike most of the login calls.
            return await GetAsync<IReadOnlyList<SubscriptionDto>>(url, cancellationToken, authenticate: false).ConfigureAwait(false);
        }

        /// <summary> Gets a list of <see cref="BNPLProductDto" />s. </summary>
        /// <param name="cancellationToken">The cancellation token to use.</param>
        public async Task<IReadOnlyList<BNPLProductDto>> GetBnplProductsAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/store-phones";

            return await GetAsync<IReadOnlyList<BNPLProductDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary> Gets a list of <see cref="BNPLCityDto" />s. </summary>
        /// <param name="cancellationToken">The cancellation token to use.</param>
        public async Task<IReadOnlyList<BNPLCityDto>> GetBnplCitiesAsync(CancellationToken cancellationToken)
        {
            var url = UrlBase + "/store-cities";

            return await GetAsync<IReadOnlyList<BNPLCityDto>>(url, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>Gets a list of <see cref="MultimediaDto" />s for the specified feature.</summary>
        /// <param name="featureId">The ID corresponding to the feature.</param>
        /// <param name="cancellationToken">A cancellation token that can be used to cancel the operation.</param>
        /// <returns>A list of <see cref="MultimediaDto" />s containing the story's content.</returns>
        public async Task<IReadOnlyList<MultimediaDto>> GetMoneyTransferStoriesMultimediaAsync(string featureId, CancellationToken cancellationToken)
        {
            // The URL is built by hand with "v1" because UrlBase would use VersionNumber 2, and
            // this endpoint is addressed at version 1. For example, with Host "h" this gives
            // "h/lookup/v1/multimedia".
            var baseUrl = $"{ApiConfigurationManager.Environment["Host"]}/{Module}/v1";
            // The query is added through UrlHelpers instead of by concatenation, as in the
            // subscriptions call, so the feature id goes through that helper.
            var url = UrlHelpers.AddQueryParameters($"{baseUrl}/multimedia", new[]
            {
                ("feature", featureId)
            });

            return await GetAsync<IReadOnlyList<MultimediaDto>>(url, cancellationToken, true).ConfigureAwait(false);
        }
    }
}
