/*
 * Declares lookup calls for reference data. These return subscriptions for a corporate id, BNPL
 * products and cities, and money transfer story multimedia for a feature id.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.BNPL;
using BelteZo.Api.Dtos.Subscriptions;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.Lookup
{
    public interface ILookupApi
    {
        /// <summary>
        /// Subscriptions are filtered by corporateId, and the other lookups here take no filter
        /// apart from featureId.
        /// </summary>
        Task<IReadOnlyList<SubscriptionDto>> GetSubscriptionsAsync(string corporateId, CancellationToken cancellationToken);

        Task<IReadOnlyList<BNPLProductDto>> GetBnplProductsAsync(CancellationToken cancelationToken);

        Task<IReadOnlyList<BNPLCityDto>> GetBnplCitiesAsync(CancellationToken cancellationToken);

        Task<IReadOnlyList<MultimediaDto>> GetMoneyTransferStoriesMultimediaAsync(string featureId, CancellationToken cancellationToken);
    }
}
