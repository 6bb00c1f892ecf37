/*
 * Forwards buy-now-pay-later calls to the BNPL API and turns each returned DTO into a model
 * through a new adapter instance per call. No state is kept between calls apart from the injected
 * API. Posting an order without an address is the one call that also changes shared state: it
 * switches off two global card cache flags.
 */
using BelteZo.Api.Adapters.BNPL;
using BelteZo.Api.Base;
using BelteZo.Api.BNPL;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Base.Services.Helpers;
using BelteZo.Models.BNPL;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.BNPL
{
    public class BNPLService : IBNPLService
    {
        private readonly IBNPLApi _bnplApi;

        public BNPLService(IBNPLApi bnplApi)
        {
            _bnplApi = bnplApi;
        }

        public async Task<BNPLOrder> GetActiveOrderAsync(CancellationToken cancellationToken)
        {
            // No ConfigureAwait(false) here, so the adapter runs back on the caller's captured
            // context, unlike in PostOrderWithoutAddressAsync.
            BNPLOrderDto bnplOrderDto = await _bnplApi.GetActiveOrderAsync(cancellationToken);

            return new BNPLOrderAdapter().Adapt(bnplOrderDto);
        }

        public async Task<BNPLOrderWithoutAddress> PostOrderWithoutAddressAsync(string orderId, CancellationToken cancellationToken)
        {
            var bnplOrderWithoutAddressDto = await _bnplApi.PostOrderWithoutAddressAsync(orderId, cancellationToken).ConfigureAwait(false);
            // Both card cache flags are cleared only after the API call returns; if it throws,
            // they keep their old values.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;
            return new BNPLOrderWithoutAddressAdapter().Adapt(bnplOrderWithoutAddressDto);
        }

        public async Task<BNPLOrder> UpdateOrderDeliveryAddressAsync(BNPLOrderUpdateDeliveryAddressRequest deliveryAddressRequest, CancellationToken cancellationToken)
        {
            // The model request is mapped to its DTO first. The reply goes through the same
            // BNPLOrderAdapter used by GetActiveOrderAsync.
            var deliveryAddressRequestDto = new BNPLOrderUpdateDeliveryAddressRequestAdapter().Adapt(deliveryAddressRequest);

            BNPLOrderDto bnplOrderDto = await _bnplApi.UpdateOrderDeliveryAddressAsync(deliveryAddressRequestDto, cancellationToken);

            return new BNPLOrderAdapter().Adapt(bnplOrderDto);
        }
    }
}
