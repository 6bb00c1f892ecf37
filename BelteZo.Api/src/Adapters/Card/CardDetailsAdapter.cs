/*
 * Maps a card details DTO to the model by copying SerialNumber and Result unchanged. A null DTO
 * returns null rather than an empty model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Card;
using BelteZoModel = BelteZo.Models.Card.CardDetails;

namespace BelteZo.Api.Adapters.Card;

public class CardDetailsAdapter: AdapterBase<CardDetailsDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(CardDetailsDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
                   SerialNumber = dto.SerialNumber,
                   Result = dto.Result,
               };
    }
}
