/*
 * Maps one side of a money-transfer comparison from DTO to model: the country name, the currency
 * and the four decimal amounts. MoneyTransferRateComparisonAdapter calls it once for each side.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Models;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferComparisonDetailsAdapter : AdapterBase<MoneyTransferComparisonDetailsDto, MoneyTransferComparisonDetails>
    {
        public override MoneyTransferComparisonDetails Adapt(MoneyTransferComparisonDetailsDto dto)
        {
            // Returning null here lets the rate comparison adapter pass absent nested details
            // through without checking them first.
            if (dto == null)
            {
                return null;
            }

            return new MoneyTransferComparisonDetails()
            {
                CountryCurrency = dto.CountryCurrency,
                CountryName = dto.CountryName,
                Rate = dto.Rate,
                ReceiveAmount = dto.ReceiveAmount,
                Total = dto.Total,
                TransferFee = dto.TransferFee
            };
        }
    }
}
