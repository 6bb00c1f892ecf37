/*
 * Response whose data holds a type id, active flag, cancellation state, a VAT-inclusive price and
 * a Price, and benefits. It also holds login, cancellation, onboarding and life insurance video
 * lists, next billing text, and policy and lucky draw details.
 */
using System.Collections.Generic;

namespace BelteZo.Models.QuavoZo
{
    public class ValuePropsQuavoZo : ValuePropsBaseQuavoZo
    {
        public ValuePropsData Data { get; set; }

    }

    public class ValuePropsData
    {
        public int QuavoZoTypeId { get; set; }
        public bool IsActive { get; set; }
        /// <summary>
        /// Nullable, so it can be unset as well as true or false.
        /// </summary>
        public bool? UserHasCanceled { get; set; }
        public string PriceVatInclusive { get; set; }
        public string Price { get; set; }
        public IReadOnlyList<ValuePropsBenefit> Benefits { get; set; }
        public IReadOnlyList<VideoDetails> LoginVideos { get; set; }
        public IReadOnlyList<VideoDetails> CancellationVideos { get; set; }
        public IReadOnlyList<VideoDetails> OnBoardingVideos { get; set; }
        public IReadOnlyList<VideoDetails> LifeInsuranceOnboardingVideos { get; set; }
        public string NextBilling { get; set; }
        public LifeInsurancePolicyDetails LifeInsurancePolicyDetails { get; set; }
        public LuckyDrawDetails LuckyDrawDetails { get; set; }
    }
    
}
