/*
 * Carries the same status, videos, details, retry reason and corporate flag as
 * ILOESubscriptionDto, plus a display tag and a policy status object.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.ILOE
{
    public class ILOESubscriptionDetailsV2Dto
    {
        [JsonProperty("status")]
        public string SubscriptionStatus { get; set; }

        [JsonProperty("Video")]
        public IReadOnlyList<ILOEVideoDto> VideosList { get; set; }

        /// <summary>
        /// Uses the current ILOEPolicyDetailsDto, not the ILOEOld policy type.
        /// </summary>
        [JsonProperty("detail")]
        public ILOEPolicyDetailsDto SubscriptionDetails { get; set; }

        [JsonProperty("retryReason")]
        public string RetryReason { get; set; }

        [JsonProperty("isSubscribedByCorporate")]
        public bool IsSubscribedByCorporate { get; set; }

        [JsonProperty("tag")]
        public ILOETagDto Tag { get; set; }

        [JsonProperty("policyStatus")]
        public ILOEPolicyStatusDto PolicyStatus { get; set; }

    }
}
