/*
 * Adds a list of criteria text lines and an audio link to the shared EWA response code and
 * description.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.EWA
{
    [Preserve(AllMembers = true)]
    public class EWACriteriaDto : EWAResponseBaseDto
    {
        [JsonProperty("Criteria")]
        public IReadOnlyList<string> Criteria { get; set; }

        [JsonProperty("audioLink")]
        public string AudioLink { get; set; }
    }
}
