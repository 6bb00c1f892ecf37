/*
 * Builds a rate comparison model from a DTO that holds two comparison details, adapting each one
 * with MoneyTransferComparisonDetailsAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferRateComparisonAdapter : AdapterBase<MoneyTransferRateComparisonDto, MoneyTransferRateComparisonDetails>
    {
        public override MoneyTransferRateComparisonDetails Adapt(MoneyTransferRateComparisonDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // Each side goes through its own new adapter, and that adapter returns null for null,
            // so a missing DraraRixDetails or ExchangeHouseDetails becomes null on the model
            // instead of throwing.
            return new MoneyTransferRateComparisonDetails() {
                DraraRixDetails = new MoneyTransferComparisonDetailsAdapter().Adapt(dto.DraraRixDetails),
                ExchangeHouseDetails  = new MoneyTransferComparisonDetailsAdapter().Adapt(dto.ExchangeHouseDetails),
            };
        }
    }
}
