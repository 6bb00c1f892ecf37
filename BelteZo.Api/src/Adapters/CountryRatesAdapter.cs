/*
 * Copies the cash pickup rate, bank transfer rate and their shared expiry date from the DTO into a
 * CountryRates model. A null DTO returns null, and CountryAdapter uses this for a country's rates.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Countries;
using BelteZo.Models.Api;

namespace BelteZo.Api.Adapters
{
    public class CountryRatesAdapter : AdapterBase<CountryRatesDto, CountryRates>
    {
        public override CountryRates Adapt(CountryRatesDto dto)
        {
            if (dto == null)
                return null;
            return new CountryRates
            {
                CashPickupRate = dto.CashPickupRate,
                BankTransferRate = dto.BankTransferRate,
                ExpiryDate = dto.ExpiryDate
            };
        }
    }
}
