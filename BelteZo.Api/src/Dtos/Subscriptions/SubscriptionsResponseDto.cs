/*
 * Wraps the subscription list, which arrives under the JSON key details rather than a name
 * matching the property.
 */
using System.Collections.Generic;
using BelteZo.Models.Attributes;
using BelteZo.Models.Subscriptions;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.Subscriptions
{
    [Preserve(AllMembers = true)]
    public class SubscriptionsResponseDto
    {
        [JsonProperty("details")]
        public IReadOnlyList<SubscriptionDto> Subscriptions { get; set; }
    }
}
