/*
 * Declares asynchronous lookups that return read-only lists of subscriptions, BNPL cities, BNPL
 * products and money-transfer story multimedia.
 */
using BelteZo.Models;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.BNPL;

namespace BelteZo.Core.Services.Lookup
{
    public interface ILookupService
    {
        Task<IReadOnlyList<Subscription>> GetSubscriptionsAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<BNPLCity>> GetBnplCitiesAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<BNPLProduct>> GetBnplProductsAsync(CancellationToken cancellationToken);

        /// <summary>
        /// forceRefresh defaults to false and featureId to null. Both come after the
        /// CancellationToken.
        /// </summary>
        Task<IReadOnlyList<Multimedia>> GetMoneyTransferStoriesMultimediaAsync(CancellationToken cancellationToken, bool forceRefresh = false, string? featureId = default);
    }
}
