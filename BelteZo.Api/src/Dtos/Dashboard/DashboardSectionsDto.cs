/*
 * Combines the subscription and quick action responses that make up the dashboard into one
 * payload.
 */
using BelteZo.Api.Dtos.QuickActions;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Models.Attributes;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.Dashboard
{
    [Preserve(AllMembers = true)]
    public class DashboardSectionsDto
    {
        /// <summary>
        /// Read from the singular key "subscription" despite the property's name.
        /// </summary>
        [JsonProperty("subscription")]
        public SubscriptionsResponseDto SubscriptionsResponseDto { get; set; }

        [JsonProperty("quickAction")]
        public QuickActionResponseDto QuickActionResponseDto { get; set; }
    }
}
