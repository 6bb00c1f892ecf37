/*
 * Copies the description, image URL and price of an ordered BNPL product from its DTO into
 * BNPLOrderProductDetails. BNPLOrderAdapter uses it for an order's Product.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Models.BNPL;

namespace BelteZo.Api.Adapters.BNPL
{
    public class BNPLOrderProductDetailsAdapter : AdapterBase<BNPLOrderProductDetailsDto, BNPLOrderProductDetails>
    {
        public override BNPLOrderProductDetails Adapt(BNPLOrderProductDetailsDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            return new BNPLOrderProductDetails
            {
                Description = dto.Description,
                ImageUrl = dto.ImageUrl,
                Price = dto.Price
            };
        }
    }
}
