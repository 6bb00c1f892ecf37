/*
 * Converts an activate-card response DTO into the app model by copying its single IsActivated
 * flag. A null DTO yields null instead of a model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Card;
using BelteZoModel = BelteZo.Models.Card.ActivateCardResponse;

namespace BelteZo.Api.Adapters.Card;

public class ActivateCardResponseAdapter: AdapterBase<ActivateCardResponseDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(ActivateCardResponseDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel { IsActivated = dto.IsActivated };
    }
}
