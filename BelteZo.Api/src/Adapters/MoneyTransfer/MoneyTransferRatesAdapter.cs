/*
 * Builds MoneyTransferRates from its DTO by passing FxRates to MoneyTransferRateAdapter and
 * copying the first-transfer flag, the loyalty flag and LoyaltyCount.
 */
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.FxRates;
using BelteZo.Api.Base;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters.MoneyTransfer
{
    public class MoneyTransferRatesAdapter : AdapterBase<MoneyTransferRatesDto, BelteZo.Models.MoneyTransfer.MoneyTransferRates>
    {
        public override BelteZo.Models.MoneyTransfer.MoneyTransferRates Adapt(MoneyTransferRatesDto dto)
        {
            // A null DTO returns null before the nested adapter is ever called.
            if (dto == null)
            {
                return null;
            }

            BelteZo.Models.MoneyTransfer.MoneyTransferRates model = new MoneyTransferRates();

            model.FxRates = new MoneyTransferRateAdapter().Adapt(dto.FxRates);
            model.IsFirstTransfer = dto.IsFirstTransfer;
            model.IsLoyalty = dto.IsLoyalty;
            model.LoyaltyCount = dto.LoyaltyCount;
           
            return model;
        }
    }
}
