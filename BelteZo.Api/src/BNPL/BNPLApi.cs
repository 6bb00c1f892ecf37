/*
 * Reads and changes a buy-now-pay-later order under the store module. One GET returns the active
 * order, one POST sends a product id for an order with no address, and one PUT sets the delivery
 * address. The GET and the PUT send only the base class's default authenticated headers.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;

namespace BelteZo.Api.BNPL
{
    public class BNPLApi : ApiBase, IBNPLApi
    {
        /// <summary>
        /// URLs therefore take the form "{Host}/store/v1/...", e.g. "{Host}/store/v1/active-order".
        /// </summary>
        protected internal override string Module => "store";

        public BNPLApi(IApiClient apiClient,
            ITokenManager tokenManager,
            ISecureStorage secureStorage,
            IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }
        public async Task<BNPLOrderDto> GetActiveOrderAsync(CancellationToken cancellationToken)
        {
            var endpoint = $"{UrlBase}/active-order";
            return await GetAsync<BNPLOrderDto>(endpoint, cancellationToken).ConfigureAwait(false);
        }

        public async Task<BNPLOrderWithoutAddressDto> PostOrderWithoutAddressAsync(string productId, CancellationToken cancellationToken)
        {
            var endpoint = $"{UrlBase}/user/order";
            // The anonymous object becomes the JSON body, with productId as its only field.
            var body = new
            {
                productId = productId
            };
            return await PostJsonAsync<BNPLOrderWithoutAddressDto>(endpoint, body, null, cancellationToken).ConfigureAwait(false);
        }

        public async Task<BNPLOrderDto> UpdateOrderDeliveryAddressAsync(BNPLOrderUpdateDeliveryAddressRequestDto orderAddressRequestDto, CancellationToken cancellationToken)
        {
            var endpoint = $"{UrlBase}/user/order-address";
            return await PutJsonAsync<BNPLOrderDto>(endpoint, orderAddressRequestDto, cancellationToken);
        }
    }
}
