/*
 * Extends the shared response code and description with a user's EWA eligibility: first-use flag,
 * eligible flag, minimum and maximum amounts, earned salary days, limit-reached amount and videos.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.EWA
{
    [Preserve(AllMembers = true)]
    public class EWAEligibilityResponseDto : EWAResponseBaseDto
    {
        [JsonProperty("firstTimeUser")]
        public bool FirstTimeUser { get; set; }

        /// <summary>
        /// The JSON key is "eligibilityStatus", not the property name.
        /// </summary>
        [JsonProperty("eligibilityStatus")]
        public bool IsUserEligible { get; set; }

        [JsonProperty("minimumEligibleAmount")]
        public decimal MinimumEligibleAmount { get; set; }

        [JsonProperty("maximumEligibleAmount")]
        public decimal MaximumEligibleAmount { get; set; }

        [JsonProperty("earnedSalaryDays")]
        public int EarnedSalaryDays { get; set; }

        [JsonProperty("limitReachedAmount")]
        public decimal LimitReachedAmount { get; set; }

        /// <summary>
        /// Reuses the ILOE video type for per-language video links.
        /// </summary>
        [JsonProperty("video")]
        public IReadOnlyList<ILOEVideoDto> Video { get; set; }
    }
}
