/*
 * Describes a country for transfers: its codes, name, currency, dialling code, which transfer
 * methods it supports, the cash pickup provider and current rates.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.Countries
{
    [Preserve(AllMembers = true)]
    public class CountryDto
    {
        public string Code { get; set; }

        /// <summary>
        /// The explicit key keeps this bound to "code3" whatever naming rules apply to the other
        /// properties.
        /// </summary>
        [JsonProperty("code3")]
        public string Code3 { get; set; }

        public string Name { get; set; }

        public string Currency { get; set; }

        public string IsdCode { get; set; }

        public bool IsPopular { get; set; }

        public bool IsBankTransfer { get; set; }

        public bool IsCashPickup { get; set; }

        [JsonProperty("cashPickUpProvider")]
        public string CashPickUpProvider { get; set; }

        [JsonProperty("rates")]
        public CountryRatesDto Rates { get; set; }
    }
}
