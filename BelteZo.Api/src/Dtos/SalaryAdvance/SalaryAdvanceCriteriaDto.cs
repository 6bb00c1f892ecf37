/*
 * Adds to the shared salary advance response fields a read-only list of criteria strings and an
 * audio link, bound to explicit JSON keys.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SalaryAdvance
{
    [Preserve(AllMembers = true)]
    public class SalaryAdvanceCriteriaDto : SalaryAdvanceResponseBaseDto
    {
        [JsonProperty("Criteria")]
        public IReadOnlyList<string> Criteria { get; set; }

        [JsonProperty("audioLink")]
        public string AudioLink { get; set; }
    }
}
