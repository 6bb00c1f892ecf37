/*
 * BNPL order operations: fetch the active order, post an order without an address by its ID, and
 * update an order's delivery address.
 */
using BelteZo.Models.BNPL;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.BNPL
{
    public interface IBNPLService
    {
        Task<BNPLOrder> GetActiveOrderAsync(CancellationToken cancellationToken);

        Task<BNPLOrderWithoutAddress> PostOrderWithoutAddressAsync(string orderId, CancellationToken cancellationToken);

        Task<BNPLOrder> UpdateOrderDeliveryAddressAsync(BNPLOrderUpdateDeliveryAddressRequest orderAddressRequest, CancellationToken cancellationToken);
    }
}
