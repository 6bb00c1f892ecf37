using System.Collections.Generic;
using BelteZo.Api.Dtos.ILOE;

namespace BelteZo.Api.Dtos.Subscriptions
{
    /// <summary>
    /// What the security SMS subscription offers, its videos and its price.
    /// </summary>
    public class SecuritySmsAwarenessDetailsDto
    {
        public SecuritySMSSubscriptionDetailsDto Content { get; set; }
        public IReadOnlyList<ILOEVideoDto> Videos { get; set; }
        public TransactionAmountDto Amount { get; set; }
    }
}
