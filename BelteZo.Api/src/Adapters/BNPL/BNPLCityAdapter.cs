/*
 * Maps a BNPL city DTO onto the BNPLCity model, copying only its Id and Name; a null DTO gives
 * null rather than an empty city.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Models.BNPL;

namespace BelteZo.Api.Adapters.BNPL
{
    public class BNPLCityAdapter : AdapterBase<BNPLCityDto, BNPLCity>
    {
        public override BNPLCity Adapt(BNPLCityDto dto)
        {
            if (dto == null)
                return null;

            return new BNPLCity
            {
                Id = dto.Id,
                Name = dto.Name,
            };
        }
    }
}
