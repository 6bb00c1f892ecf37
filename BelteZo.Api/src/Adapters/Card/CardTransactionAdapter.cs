/*
 * Turns a card transaction DTO into the app model, copying the merchant, date and charge flag
 * directly and handing the nested amount to a new TransactionAmountAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Card;
using BelteZoModel = BelteZo.Models.Api.CardTransaction;

namespace BelteZo.Api.Adapters.Card;

public class CardTransactionAdapter: AdapterBase<CardTransactionDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(CardTransactionDto? dto)
    {
        // Returning here means no TransactionAmountAdapter is created for a null DTO.
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
                   MerchantName = dto.MerchantName,
                   Date = dto.Date,
                   IsCharge = dto.IsCharge,
                   Amount = new TransactionAmountAdapter().Adapt(dto.Amount),
               };
    }
}
