/*
 * Maps one FX rate DTO onto MoneyTransferRate, copying the transfer type, currency pair, amount,
 * rate, conversion date and the credit, fee and debit totals.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.FxRates;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferRateAdapter : AdapterBase<MoneyTransferRateDto, MoneyTransferRate>
    {
        public override BelteZo.Models.MoneyTransfer.MoneyTransferRate Adapt(MoneyTransferRateDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            MoneyTransferRate model = new MoneyTransferRate();
            model.TransferType = dto.TransferType;
            model.FromCurrency = dto.FromCurrency;
            model.ToCurrency = dto.ToCurrency;
            model.Amount = dto.Amount;
            model.FxRate = dto.FxRate;
            model.ConversionDate = dto.ConversionDate;
            // The three totals are taken from the DTO as given. Nothing here recomputes them from
            // Amount and FxRate, so any change to how they are derived belongs where the DTO is
            // filled.
            model.TotalCreditAmount = dto.TotalCreditAmount;
            model.TotalFeeAmount = dto.TotalFeeAmount;
            model.TotalDebitAmount = dto.TotalDebitAmount;

            return model;
        }
    }
}
