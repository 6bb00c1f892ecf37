/*
 * Asks whether a citizen at a given corporate is eligible for a salary advance, sent under
 * camel-case JSON keys.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SalaryAdvance
{
    [Preserve(AllMembers = true)]
    public class SalaryAdvanceEligibilityRequestDto
    {
        [JsonProperty("corporateId")]
        public long CorporateId { get; set; }

        [JsonProperty("citizenId")]
        public string CitizenId { get; set; }
    }
}
