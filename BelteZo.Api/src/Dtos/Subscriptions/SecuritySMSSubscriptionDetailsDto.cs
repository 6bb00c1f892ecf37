/*
 * Title, description and features of the security SMS subscription, used as Content by the
 * awareness and migration DTOs.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.Subscriptions
{
    public class SecuritySMSSubscriptionDetailsDto
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public IReadOnlyList<SubscriptionFeatureDto> Features { get; set; }
    }
}
