/*
 * Maps a lucky draw DTO to the details model, copying the ticket number, name, next draw time and
 * prize unchanged. A null DTO yields null rather than an empty draw.
 */
using BelteZo.Api.Base;
using BelteZoModel = BelteZo.Models.QuavoZo.LuckyDrawDetails;
using BelteZo.Api.Dtos.QuavoZo;

namespace BelteZo.Api.Adapters.QuavoZo;

public class LuckyDrawDetailsAdapter: AdapterBase<BelteZo.Api.Dtos.QuavoZo.LuckyDrawDetailsDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(BelteZo.Api.Dtos.QuavoZo.LuckyDrawDetailsDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
           TicketNumber = dto.TicketNumber,
           Name = dto.Name,
           NextDrawAt = dto.NextDrawAt,
           Prize = dto.Prize,
               };
    }
}
