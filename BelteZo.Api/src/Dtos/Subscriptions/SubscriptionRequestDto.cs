/*
 * Adds a numeric subscription id and an active flag to the base request fields.
 */
using BelteZo.Api.Base;
using BelteZo.Models.Subscriptions;

namespace BelteZo.Api.Dtos.Subscriptions
{
    public class SubscriptionRequestDto : BaseRequestDto
    {
        public int SubscriptionId { get; set; }
        public bool IsActive { get; set; }
    }
}
