/*
 * Copies the Pin from a card PIN DTO into the app model, and passes null through when no DTO is
 * given.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Card;
using BelteZoModel = BelteZo.Models.Card.CardPin;

namespace BelteZo.Api.Adapters.Card;

public class CardPinAdapter: AdapterBase<CardPinDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(CardPinDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel { Pin = dto.Pin };
    }
}
