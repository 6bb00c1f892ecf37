/*
 * Holds an ILOE subscription: status text, per-language videos, policy details, a retry reason and
 * whether a corporate made the subscription.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.ILOE
{
    [Preserve(AllMembers = true)]
    public class ILOESubscriptionDto
    {
        [JsonProperty("status")]
        public string SubscriptionStatus { get; set; }

        /// <summary>
        /// Read from the capitalised key "Video", like the other subscription DTOs.
        /// </summary>
        [JsonProperty("Video")]
        public IReadOnlyList<ILOEVideoDto> VideosList { get; set; }

        [JsonProperty("detail")]
        public ILOEPolicyDetailsDto SubscriptionDetails { get; set; }

        [JsonProperty("retryReason")]
        public string RetryReason { get; set; }

        [JsonProperty("isSubscribedByCorporate")]
        public bool IsSubscribedByCorporate { get; set; }
    }
}
