using System.Collections.Generic;
using BelteZo.Api.Dtos.ILOE;

namespace BelteZo.Api.Dtos.Subscriptions
{
    /// <summary>
    /// Content, videos and price shown when moving users to the security SMS subscription.
    /// </summary>
    public class SecuritySmsMigrationVideoDetailsDto
    {
        public SecuritySMSSubscriptionDetailsDto Content { get; set; }
        public IReadOnlyList<ILOEVideoDto> Videos { get; set; }
        public TransactionAmountDto Amount { get; set; }
    }
}
