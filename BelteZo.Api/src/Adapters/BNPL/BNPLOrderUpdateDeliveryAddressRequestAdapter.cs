/*
 * Runs in the outgoing direction, turning the update-delivery-address request model into its
 * request DTO. It renames BuildingName to Building and RoomNo to RoomNumber, and copies Area,
 * CityId and OrderId unchanged; a null model gives null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Models.BNPL;

namespace BelteZo.Api.Adapters.BNPL
{
    public class BNPLOrderUpdateDeliveryAddressRequestAdapter : AdapterBase<BNPLOrderUpdateDeliveryAddressRequest, BNPLOrderUpdateDeliveryAddressRequestDto>
    {
        public override BNPLOrderUpdateDeliveryAddressRequestDto Adapt(BNPLOrderUpdateDeliveryAddressRequest model)
        {
            if (model == null)
            {
                return null;
            }

            return new BNPLOrderUpdateDeliveryAddressRequestDto
            {
                Area = model.Area,
                Building = model.BuildingName,
                CityId = model.CityId,
                OrderId = model.OrderId,
                RoomNumber = model.RoomNo
            };
        }
    }
}
