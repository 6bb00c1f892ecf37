/*
 * Lists a user's subscriptions and subscribes or unsubscribes by user id and subscription id.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.ILOE;
using BelteZo.Api.Dtos.Subscriptions;

namespace BelteZo.Api.Api.Subscriptions
{
    public interface ISubscriptionsApi
    {
        Task<IReadOnlyList<SubscriptionDto>> GetUserSubscriptionsAsync(
            string userId,
            CancellationToken cancellationToken);

        Task
            SubscribeAsync(
                string userId,
                string subscriptionId,
                CancellationToken cancellationToken);

        Task UnsubscribeAsync(
            string userId,
            string subscriptionId,
            CancellationToken cancellationToken);

        /// <summary>
        /// Takes the same arguments as SubscribeAsync but returns a PaymentResponseDto. It is the
        /// only subscribe action here that yields data.
        /// </summary>
        Task<PaymentResponseDto> SubscribeToSMSThroughAwarenessAsync(
            string userId,
            string subscriptionId,
            CancellationToken cancellationToken);
    }
}
