/*
 * Copies a cash pickup location between its API DTO and its app model, field for field, in both
 * directions. The same mapping serves data read from the server and data sent back to it.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters
{
    public class CashPickupLocationAdapter : AdapterBase<CashPickupLocationDto, CashPickupLocation>
    {
        public override CashPickupLocation Adapt(CashPickupLocationDto dto)
        {
            // A null input gives a null result rather than an empty location, and the reverse
            // overload below keeps the same rule, so callers must check for null before reading
            // Url, Name or City.
            if (dto == null)
                return null;
            return new CashPickupLocation
            {
                Url = dto.Url,
                Name = dto.Name,
                City = dto.City
            };
        }

        public override CashPickupLocationDto Adapt(CashPickupLocation model)
        {
            if (model == null)
                return null;
            return new CashPickupLocationDto
            {
                Url = model.Url,
                Name = model.Name,
                City = model.City
            };
        }
    }
}
