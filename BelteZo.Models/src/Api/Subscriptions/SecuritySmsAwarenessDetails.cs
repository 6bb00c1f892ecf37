/*
 * Bundles videos, a subscription title, description and feature list, and an amount for security
 * SMS awareness.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api.Subscriptions
{
    public class SecuritySmsAwarenessDetails
    {
        public IReadOnlyList<VideoDetails> Videos { get; set; }
        public SecuritySmsSubscriptionDetails Content { get; set; }
        public TransactionAmount Amount { get; set; }
    }
}
