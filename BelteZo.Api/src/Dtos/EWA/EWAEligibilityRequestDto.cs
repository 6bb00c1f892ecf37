/*
 * Asks for a user's EWA eligibility, identified by a numeric corporate id and a citizen id string.
 */
using Newtonsoft.Json;
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.EWA
{
    [Preserve(AllMembers = true)]
    public class EWAEligibilityRequestDto
    {
        [JsonProperty("corporateId")]
        public long CorporateId { get; set; }

        [JsonProperty("citizenId")]
        public string CitizenId { get; set; }
    }
}
