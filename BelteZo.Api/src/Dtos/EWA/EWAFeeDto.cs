/*
 * Adds a single decimal fee to the shared EWA response code and description.
 */
using Newtonsoft.Json;
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.EWA
{
    [Preserve(AllMembers = true)]
    public class EWAFeeDto : EWAResponseBaseDto
    {
        [JsonProperty("fee")]
        public decimal Fee { get; set; }
    }
}
