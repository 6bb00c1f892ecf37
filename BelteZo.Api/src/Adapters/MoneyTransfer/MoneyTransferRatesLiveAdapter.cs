/*
 * Maps a live rate DTO onto MoneyTransferLiveRates, copying the base and target currency, the
 * amount before and after conversion, Rate and Fee one to one.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.FxRates;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferRatesLiveAdapter : AdapterBase<MoneyTransferRatesLiveDto, BelteZo.Models.MoneyTransfer.MoneyTransferLiveRates>
    {
        public override BelteZo.Models.MoneyTransfer.MoneyTransferLiveRates Adapt(MoneyTransferRatesLiveDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            BelteZo.Models.MoneyTransfer.MoneyTransferLiveRates model = new MoneyTransferLiveRates();

            // Nothing here checks or recomputes ConvertedAmount against FromAmount and Rate, so
            // the model mirrors the DTO exactly.
            model.BaseCurrency = dto.BaseCurrency;
            model.TargetCurrency = dto.TargetCurrency;
            model.FromAmount = dto.FromAmount;
            model.ConvertedAmount = dto.ConvertedAmount;
            model.Rate = dto.Rate;
            model.Fee = dto.Fee;

            return model;
        }
    }
}
