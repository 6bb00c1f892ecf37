/*
 * One subscription feature with its icon and whether it is included.
 */
namespace BelteZo.Api.Dtos.Subscriptions
{
    public class SubscriptionFeatureDto
    {
        public string Description { get; set; }
        public bool IsAvailable { get; set; }
        public string IconUrl { get; set; }
    }
}
