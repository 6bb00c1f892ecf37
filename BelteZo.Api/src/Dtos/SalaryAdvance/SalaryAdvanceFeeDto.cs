/*
 * Adds a single decimal fee to the shared salary advance response fields.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SalaryAdvance
{
    [Preserve(AllMembers = true)]
    public class SalaryAdvanceFeeDto : SalaryAdvanceResponseBaseDto
    {
        [JsonProperty("fee")]
        public decimal Fee { get; set; }
    }
}
