/*
 * Maps a BNPL order DTO that carries no address to BNPLOrderWithoutAddress, keeping only OrderId
 * and OrderNumber. A null input gives null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Models.BNPL;

namespace BelteZo.Api.Adapters.BNPL
{
    public class BNPLOrderWithoutAddressAdapter : AdapterBase<BNPLOrderWithoutAddressDto, BNPLOrderWithoutAddress>
    {
        public override BNPLOrderWithoutAddress Adapt(BNPLOrderWithoutAddressDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new BNPLOrderWithoutAddress
            {
                OrderId = dto.OrderId,
                OrderNumber = dto.OrderNumber
            };
        }
    }
}
