/*
 * Converts a card-number validation response DTO into the model by copying its IsValid flag. When
 * the DTO is null the result is null, not an invalid-card model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Card;
using BelteZoModel = BelteZo.Models.Card.ValidateCardNumberResponse;

namespace BelteZo.Api.Adapters.Card;

public class ValidateCardNumberResponseAdapter: AdapterBase<ValidateCardNumberResponseDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(ValidateCardNumberResponseDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel { IsValid = dto.IsValid };
    }
}
