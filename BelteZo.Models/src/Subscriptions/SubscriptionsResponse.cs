/*
 * Wraps a read-only list of Subscription items, which is null if never assigned.
 */
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Attributes;
using System.Collections.Generic;

namespace BelteZo.Models.Subscriptions
{
    [Preserve(AllMembers = true)]
    public class SubscriptionsResponse
    {
        public IReadOnlyList<Subscription> Subscriptions { get; set; }
    }
}
