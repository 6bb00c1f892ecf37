/*
 * Wraps the older ILOE subscription: status text, per-language videos, policy details, a retry
 * reason and whether the subscription was made by a corporate.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Api.Dtos.ILOE.ILOEOld
{
    [Preserve(AllMembers = true)]
    public class ILOEOldSubscriptionDto
    {
        [JsonProperty("status")]
        public string SubscriptionStatus { get; set; }

        /// <summary>
        /// The key "Video" is capitalised, unlike the other keys here.
        /// </summary>
        [JsonProperty("Video")]
        public IReadOnlyList<ILOEVideoDto> VideosList { get; set; }

        [JsonProperty("detail")]
        public ILOEOldPolicyDetailsDto SubscriptionDetails { get; set; }

        [JsonProperty("retryReason")]
        public string RetryReason { get; set; }

        [JsonProperty("isSubscribedByCorporate")]
        public bool IsSubscribedByCorporate { get; set; }
    }
}
