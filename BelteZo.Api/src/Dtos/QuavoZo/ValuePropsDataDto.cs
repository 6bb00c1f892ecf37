/*
 * Membership state and content: type id, active flag, cancel flag, a price and a VAT-inclusive
 * price, next billing text, benefits, four video lists, life insurance policy details and lucky
 * draw details.
 */
using System.Collections.Generic;
using BelteZo.Api.Dtos.SignUp;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.QuavoZo
{
    /// <summary>
    /// Full membership payload. VideoDetailsDto comes from the SignUp namespace import.
    /// </summary>
    public class ValuePropsDataDto
    {
        [JsonProperty("quavoZoTypeId")]
        public int QuavoZoTypeId { get; set; }

        [JsonProperty("isActive")]
        public bool IsActive { get; set; }

        /// <summary>
        /// This is nullable, so a missing or null key stays null instead of collapsing to false,
        /// which keeps an unknown state apart from a not-canceled one.
        /// </summary>
        [JsonProperty("userHasCanceled")]
        public bool? UserHasCanceled { get; set; }

        [JsonProperty("price")]
        public string Price { get; set; }

        [JsonProperty("priceVatInclusive")]
        public string PriceVatInclusive { get; set; }

        /// <summary>
        /// Next billing is kept as a string and is not parsed into a date.
        /// </summary>
        [JsonProperty("nextBilling")]
        public string NextBilling { get; set; }

        [JsonProperty("benefits")]
        public IReadOnlyList<ValuePropsBenefitDto> Benefits { get; set; }

        [JsonProperty("loginVideos")]
        public IReadOnlyList<VideoDetailsDto> LoginVideos { get; set; }

        /// <summary>
        /// JSON "onboardingVideos" maps to OnBoardingVideos; the capital B exists only in C#.
        /// </summary>
        [JsonProperty("onboardingVideos")]
        public IReadOnlyList<VideoDetailsDto> OnBoardingVideos { get; set; }

        [JsonProperty("lifeInsuranceOnboardingVideos")]
        public IReadOnlyList<VideoDetailsDto> LifeInsuranceOnboardingVideos { get; set; }

        [JsonProperty("cancelationVideos")]
        public IReadOnlyList<VideoDetailsDto> CancelationVideos { get; set; }

        [JsonProperty("lifeInsurancePolicyDetails")]
        public LifeInsurancePolicyDetailsDto LifeInsurancePolicyDetails { get; set; }

        /// <summary>
        /// The wire key itself ends in "Dto"; renaming the property is harmless, but changing this
        /// string changes the JSON.
        /// </summary>
        [JsonProperty("luckyDrawDetailsDto")]
        public LuckyDrawDetailsDto LuckyDrawDetails { get; set; }
    }
}
