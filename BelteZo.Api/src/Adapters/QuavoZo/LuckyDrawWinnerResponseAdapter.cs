/*
 * Converts a lucky draw winner DTO into the winner details model field by field. It copies the
 * winner name, profile icon URL, residence location, corporate name, ticket number, prize type id
 * and winning date.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.QuavoZo;
using BelteZoModel = BelteZo.Models.QuavoZo.LuckyDrawWinnersDetails;

namespace BelteZo.Api.Adapters.QuavoZo;

public class LuckyDrawWinnerResponseAdapter: AdapterBase<LuckyDrawWinnersDetailsDto, BelteZoModel>
{
    /// <summary>
    /// The null result from this method reaches LuckyDrawWinnerDataAdapter as a null data payload.
    /// </summary>
    public override BelteZoModel? Adapt(LuckyDrawWinnersDetailsDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
                   CorporateName = dto.CorporateName,
                   PrizeTypeId = dto.PrizeTypeId,
                   ProfileIconUrl = dto.ProfileIconUrl,
                   WinningDate = dto.WinningDate,
                   ResidenceLocation = dto.ResidenceLocation,
                   TicketNumber = dto.TicketNumber,
                   WinnerName = dto.WinnerName,
               };
    }
}
