/*
 * Maps a country DTO to the Country model and adds two generated money transfer methods, bank
 * transfer and cash pickup, with localized titles and descriptions. Rates go through
 * CountryRatesAdapter.
 */
using System.Collections.Generic;
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Countries;
using BelteZo.Localization;
using BelteZo.Models.Api;
using BelteZo.Models.MoneyTransfer;

namespace BelteZo.Api.Adapters
{
    public class CountryAdapter : AdapterBase<CountryDto, Country>
    {
        public override Country Adapt(CountryDto dto)
        {
            if (dto == null)
                return null;
            // The DTO's Code becomes Code2 on the model, and the same value is written as
            // CountryCode2 on both generated methods.
            return new Country
            {
                Code2 = dto.Code,
                Code3 = dto.Code3,
                Name = dto.Name,
                Currency = dto.Currency,
                IsPopular = dto.IsPopular,
                IsBankTransfer = dto.IsBankTransfer,
                IsCashPickup = dto.IsCashPickup,
                IsdCode = dto.IsdCode,
                CashPickUpProvider = dto.CashPickUpProvider,
                Rates = new CountryRatesAdapter().Adapt(dto.Rates),
                MoneyTransferMethods = new List<MoneyTransferMethod>() {
                    new MoneyTransferMethod()
                    {
                        // Both methods are added for every country, whatever IsBankTransfer and
                        // IsCashPickup say, since those flags are only copied. The cash pickup
                        // title passes CashPickUpProvider into string.Format, so the localized
                        // text needs a {0} placeholder, and a null provider is inserted as an
                        // empty string.
                        TransferMethodType = "BANKTRANSFER",
                        Title = LocalizationHelpers.GetString("CashbackExperiment_ToBankAccount"),
                        Description = LocalizationHelpers.GetString("Account_Number"),
                        CountryCode2 = dto.Code
                    },
                    new MoneyTransferMethod()
                    {
                        TransferMethodType = "CASHPICKUP",
                        CashPickupProvider = dto.CashPickUpProvider,
                        Title = string.Format(LocalizationHelpers.GetString("CashbackExperiment_SendCashOnName"), dto.CashPickUpProvider),
                        Description = LocalizationHelpers.GetString("CashbackExperiment_TransferToName"),
                        CountryCode2 = dto.Code
                    }
                }
            };
        }
    }
}
