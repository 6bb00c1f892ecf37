/*
 * Reads the active order, creates an order from a product id without an address, and updates an
 * order's delivery address. Each call returns order data.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.BNPL;

namespace BelteZo.Api.BNPL
{
    public interface IBNPLApi
    {
        Task<BNPLOrderDto> GetActiveOrderAsync(CancellationToken cancellationToken);

        Task<BNPLOrderWithoutAddressDto> PostOrderWithoutAddressAsync(
            string productId,
            CancellationToken cancellationToken);

        Task<BNPLOrderDto> UpdateOrderDeliveryAddressAsync(
            BNPLOrderUpdateDeliveryAddressRequestDto orderAddressRequestDto,
            CancellationToken cancellationToken);
    }
}
