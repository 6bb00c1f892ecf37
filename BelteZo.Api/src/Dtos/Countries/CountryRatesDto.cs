/*
 * Holds a country's cash pickup and bank transfer rates and their expiry.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;
using System;

namespace BelteZo.Api.Dtos.Countries
{
    [Preserve(AllMembers = true)]
    public class CountryRatesDto
    {
        [JsonProperty("cashPickUpRate")]
        public decimal CashPickupRate { get; set; }

        [JsonProperty("bankTransferRate")]
        public decimal BankTransferRate { get; set; }

        /// <summary>
        /// Nullable, so a missing or null "expiry" leaves it null rather than a default date.
        /// </summary>
        [JsonProperty("expiry")]
        public DateTime? ExpiryDate { get; set; }
    }
}
