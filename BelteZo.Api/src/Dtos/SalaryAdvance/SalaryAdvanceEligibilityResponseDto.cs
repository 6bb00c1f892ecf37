/*
 * Returns salary advance eligibility on top of the shared response code, description and receipt
 * link: first-time and eligibility flags, minimum and maximum eligible amounts, the next eligible
 * month, ethical lending eligibility, earned salary days, a limit-reached amount, videos and fee
 * bands.
 */
using System.Collections.Generic;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.SalaryAdvance
{
    [Preserve(AllMembers = true)]
    public class SalaryAdvanceEligibilityResponseDto : SalaryAdvanceResponseBaseDto
    {
        [JsonProperty("firstTimeUser")]
        public bool FirstTimeUser { get; set; }

        /// <summary>
        /// Bound to the JSON key eligibilityStatus, so the wire name differs from the property
        /// name.
        /// </summary>
        [JsonProperty("eligibilityStatus")]
        public bool IsUserEligible { get; set; }

        [JsonProperty("minimumEligibleAmount")]
        public decimal MinimumEligibleAmount { get; set; }

        [JsonProperty("maximumEligibleAmount")]
        public decimal MaximumEligibleAmount { get; set; }

        /// <summary>
        /// The month arrives as text, not as a date.
        /// </summary>
        [JsonProperty("nextEligibleLoanMonth")]
        public string NextEligibleLoanMonth { get; set; }

        [JsonProperty("isEligibleForEthicalLending")]
        public bool IsEligibleForEthicalLending { get; set; }

        [JsonProperty("earnedSalaryDays")]
        public int EarnedSalaryDays { get; set; }

        [JsonProperty("limitReachedAmount")]
        public decimal LimitReachedAmount { get; set; }
        
        [JsonProperty("video")]
        public IReadOnlyList<ILOEVideoDto> Video { get; set; }

        [JsonProperty("feeMargin")]
        public IReadOnlyList<FeeMarginDetailsDto> FeeMargin { get; set; }
    }
}
