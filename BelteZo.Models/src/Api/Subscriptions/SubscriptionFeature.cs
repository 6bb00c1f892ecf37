/*
 * One entry of a subscription's feature list: description, whether it is available, and an icon
 * URL.
 */
using BelteZo.Models.Attributes;

namespace BelteZo.Models.Api.Subscriptions
{
    [Preserve(AllMembers = true)]
    public class SubscriptionFeature
    {
        public string Description { get; set; }
        public bool IsAvailable { get; set; }
        public string IconUrl { get; set; }
    }
}
