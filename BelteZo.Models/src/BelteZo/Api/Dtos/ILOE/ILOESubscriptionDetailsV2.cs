/*
 * Plain data shape for subscription details: status and retry-reason text, policy details, videos,
 * a corporate-subscription flag, a tag, and the ILOEPolicyStatus object defined alongside.
 */
using BelteZo.Models;
using BelteZo.Models.ILOE;
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.ILOE
{
    public class ILOESubscriptionDetailsV2
    {
        public string SubscriptionStatus { get; set; }
        public ILOEPolicyDetails PolicyDetails { get; set; }
        /// <summary>
        /// Being IReadOnlyList, consumers can't add or remove items through this property; the
        /// setter can still replace the whole list.
        /// </summary>
        public IReadOnlyList<VideoDetails> VideosList { get; set; }
        public bool IsSubscribedByCorporate { get; set; }
        public string RetryReason { get; set; }
        public ILOETag Tag { get; set; }
        public ILOEPolicyStatus PolicyStatus { get; set; }
    }

    public class ILOETag
    {
        public string TagTitle { get; set; }
        public string TagPriority { get; set; }
    }
}
