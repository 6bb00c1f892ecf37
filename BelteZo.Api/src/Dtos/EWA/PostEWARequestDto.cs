/*
 * Submits an EWA request with corporate and citizen ids, the eligible amount, requested amount and
 * fee, under PascalCase JSON keys matched as written.
 */
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.EWA
{
    public class PostEWARequestDto
    {
        [JsonProperty("CorporateId")]
        public long CorporateId { get; set; }

        [JsonProperty("CitizenId")]
        public string CitizenId { get; set; }

        [JsonProperty("EligibileAmount")]
        public decimal EligibileAmount { get; set; }

        [JsonProperty("Amount")]
        public decimal Amount { get; set; }

        [JsonProperty("Fee")]
        public decimal Fee { get; set; }
    }
}
