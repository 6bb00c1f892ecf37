/*
 * Turns a labour card DTO into the LabourCard model, carrying over only its status, and returns
 * null when the DTO is null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Models;

namespace BelteZo.Api.Adapters
{
    public class LabourCardAdapter : AdapterBase<LabourCardDto, LabourCard>
    {
        public override LabourCard Adapt(LabourCardDto dto)
        {
            if (dto == null)
                return null;
            return new LabourCard
            {
                Status = dto.Status
            };
        }
    }
}
