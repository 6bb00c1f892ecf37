/*
 * Maps a statement fee DTO to its model, copying Option and VatPercentage directly. The lowercase
 * fee property is converted through a new TransactionAmountAdapter into the model's Fee.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Card;
using BelteZo.Models.Api;
using BelteZoModel = BelteZo.Models.Api.StatementFee;

namespace BelteZo.Api.Adapters.Card;

public class StatementFeeAdapter: AdapterBase<StatementFeeDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(StatementFeeDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
                   Option = dto.Option,
                   Fee = new TransactionAmountAdapter().Adapt(dto.fee),
                   VatPercentage = dto.VatPercentage
               };
    }
}
