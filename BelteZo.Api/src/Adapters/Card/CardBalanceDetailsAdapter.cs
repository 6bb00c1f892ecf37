/*
 * Flattens a card balance DTO and its nested subscription block into one balance details model. A
 * null DTO gives null.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Card;
using BelteZoModel = BelteZo.Models.Api.CardBalanceDetails;

namespace BelteZo.Api.Adapters.Card;

public class CardBalanceDetailsAdapter: AdapterBase<CardBalanceDetailsDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(CardBalanceDetailsDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        // With no Subscription, the fee falls back to 0m, the fee iteration stays null and
        // IsSubscribedToBalanceEnquiry is false, so the card reads as unsubscribed and free of
        // fees.
        return new BelteZoModel
               {
                   BalanceAmount = dto.BalanceAmount,
                   BalanceEnquiryFee = dto.Subscription?.Fee ?? 0m,
                   BalanceEnquiryFeeIteration = dto.Subscription?.FeeIteration,
                   CardStatus = dto.CardStatus,
                   HardBlockType = dto.HardBlockType,
                   IsSubscribedToBalanceEnquiry = dto.Subscription?.IsActive ?? false,
               };
    }
}
