/*
 * Turns a BNPL order DTO into a BNPLOrder. Ids, order number, installment amount and delivery date
 * are copied as they are, while the product and the delivery address are handed to their own
 * adapters.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Models.BNPL;

namespace BelteZo.Api.Adapters.BNPL
{
    public class BNPLOrderAdapter : AdapterBase<BNPLOrderDto, BNPLOrder>
    {
        public override BNPLOrder Adapt(BNPLOrderDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // The DTO spells the address member DeliverAddress; it feeds the model's
            // DeliveryAddress.
            return new BNPLOrder
            {
                OrderId = dto.OrderId,
                OrderNumber = dto.OrderNumber,
                ProductDetails = new BNPLOrderProductDetailsAdapter().Adapt(dto.Product),
                InstallmentAmount = dto.InstallmentAmount,
                DeliveryDate = dto.DeliveryDate,
                DeliveryAddress = new BNPLDeliveryAddressAdapter().Adapt(dto.DeliverAddress)
            };
        }
    }
}
