/*
 * Wraps the DTO's Subscriptions in a SubscriptionsResponse, converting them through
 * SubscriptionAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Subscriptions;
using BelteZo.Models.Subscriptions;

namespace BelteZo.Api.Adapters
{
    public class SubscriptionResponseAdapter : AdapterBase<SubscriptionsResponseDto, SubscriptionsResponse>
    {
        public override SubscriptionsResponse Adapt(SubscriptionsResponseDto dto)
        {
            // A null response DTO gives null, not a response with no subscriptions.
            if (dto == null)
            {
                return null;
            }

            return new SubscriptionsResponse
            {
                Subscriptions = new SubscriptionAdapter().Adapt(dto.Subscriptions)
            };
        }
    }
}
