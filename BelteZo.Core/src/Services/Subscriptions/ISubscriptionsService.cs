/*
 * Declares listing the user's subscriptions, and subscribing or unsubscribing either with a
 * Subscription object or with a code string.
 */
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.ILOE;

namespace BelteZo.Core.Services.Subscriptions
{
    public interface ISubscriptionsService
    {
        Task<IReadOnlyList<Subscription>> GetUserSubscriptionsAsync(CancellationToken cancellationToken);

        Task SubscribeAsync(Subscription subscription, CancellationToken cancellationToken);

        Task UnsubscribeAsync(Subscription subscription, CancellationToken cancellationToken);

        Task SubscribeByCodeAsync(string subscriptionCode, CancellationToken cancellationToken);

        /// <summary>
        /// This is the only member here that returns a value, a PaymentResponse, the same type name
        /// that the ILOE renewal and pay-now calls return.
        /// </summary>
        Task<PaymentResponse> SubscribeToSMSThroughAwarenessAsync(Subscription subscription, CancellationToken cancellationToken);
    }
}
