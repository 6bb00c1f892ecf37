/*
 * Describes one transfer method for a country, with its type, provider name, logo and details
 * links, each bound to an explicit camel-case JSON key.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MoneyTransfer
{
    public class CountryTransferMethodDto
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("providerName")]
        public string ProviderName { get; set; }

        [JsonProperty("providerLogoUrl")]
        public string ProviderLogoUrl { get; set; }

        [JsonProperty("detailsUrl")]
        public string DetailsUrl { get; set; }

        /// <summary>
        /// This id is a string while Id above is an int, so the two can't be compared directly.
        /// </summary>
        [JsonProperty("moneyTransferCountryId")]
        public string MoneyTransferCountryId { get; set; }
    }
}
