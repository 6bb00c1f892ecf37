/*
 * Submits a salary advance for a citizen at a corporate, with the eligible amount, requested
 * amount and fee. Unlike the eligibility request, its JSON keys are PascalCase, matching the
 * property names exactly.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SalaryAdvance
{
    [Preserve(AllMembers = true)]
    public class PostSalaryAdvanceRequestDto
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
