/*
 * Title, description and feature list, each feature with availability and icon, for the security
 * SMS subscription.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api.Subscriptions
{
    public class SecuritySmsSubscriptionDetails
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public IReadOnlyList<SubscriptionFeature> Features { get; set; }
    }
}
