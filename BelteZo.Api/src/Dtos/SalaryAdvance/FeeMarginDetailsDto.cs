/*
 * Describes one fee band: a range from and to, the fee charged within it, and whether the band is
 * active. All three numbers are longs, not decimals.
 */
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SalaryAdvance
{
    [Preserve(AllMembers = true)]
    public class FeeMarginDetailsDto
    {
        [JsonProperty("rangeFrom")]
        public long RangeFrom { get; set; }
        [JsonProperty("rangeTo")]
        public long RangeTo { get; set; }
        [JsonProperty("fee")]
        public long Fee { get; set; }
        [JsonProperty("isActive")]
        public bool IsActive { get; set; }
    }
}
