/*
 * Copies a BNPL delivery address DTO into the BNPLDeliveryAddress model field by field, with no
 * renaming or conversion. BNPLOrderAdapter uses it to fill an order's DeliveryAddress.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Models.BNPL;

namespace BelteZo.Api.Adapters.BNPL
{
    public class BNPLDeliveryAddressAdapter : AdapterBase<BNPLDeliveryAddressDto, BNPLDeliveryAddress>
    {
        public override BNPLDeliveryAddress Adapt(BNPLDeliveryAddressDto dto)
        {
            // A null DTO returns null before any field is read, so no empty address object is
            // created.
            if (dto == null)
                return null;

            return new BNPLDeliveryAddress
            {
                Building = dto.Building,
                RoomNumber = dto.RoomNumber,
                Area = dto.Area,
                City = dto.City,
                FloorNumber = dto.FloorNumber
            };
        }
    }
}
