/*
 * Serves card-renewal dashboard data, card-number checks and card activation by calling the
 * renewal API and adapting its responses into app models. Dashboard info goes through a cache
 * table: a call that finds the cache empty fetches from the API, stores the adapted result and
 * returns it, and later calls return the first cached entry instead. A successful activation
 * deletes every cached row, so the next dashboard request fetches fresh data. Card-number
 * validation goes to the API on every call, with no caching.
 */
using BelteZo.Api.Adapters.Card;
using BelteZo.Api.Adapters.CardRenewal;
using BelteZo.Api.Api.CardRenewal;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Card;
using BelteZo.Models.CardRenewal;
using BelteZo.Repository.Cache;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Repository.CacheManagement.Tables;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.CardRenewal
{
    public class ExpiringCardRenewalService : IExpiringCardRenewalService
    {
        private readonly IExpiringCardRenewalApi _cardRenewalApi;

        private readonly ICacheService _cacheService;
        private readonly IJsonSerializer _jsonSerializer;
        public ExpiringCardRenewalService(IExpiringCardRenewalApi cardRenewalApi, ICacheService cacheService,IJsonSerializer jsonSerializer)
        {
            _cardRenewalApi = cardRenewalApi;
            _cacheService = cacheService;
            _jsonSerializer = jsonSerializer;
        }

        public async Task<CardRenewalInfo> GetCardRenewalDashBoardInfoAsync(CancellationToken cancellationToken)
        {

            CardRenewalInfo cardRenewalInfo = null;

            try
            {

                // One adapter converts both ways: cached rows into CardRenewalInfo items below,
                // and the fetched info back into rows for the insert.
                ExpiringCardRenewalCacheAdapter expiringCardRenewalCacheAdapter = new ExpiringCardRenewalCacheAdapter(_jsonSerializer);

                var cardRenewalCachedData = await _cacheService.GetAllAsync<ExpiringCardRenewalDetailsCache>().ConfigureAwait(false);

                var data = expiringCardRenewalCacheAdapter.Adapt(cardRenewalCachedData);

                // An empty (or disabled: null) cache is the only trigger for a network fetch. Here
                // it is filled only by this method and emptied only by ActivateCardAsync.
                if (data?.Any() != true)
                {

                    var response = await _cardRenewalApi.GetCardRenewalDashBoardInfoAsync(cancellationToken).ConfigureAwait(false);

                    cardRenewalInfo = new ExpiringCardRenewalAdapter().Adapt(response);

                    // The rows inserted here are what the next call reads back and adapts, so the
                    // two adapter directions must match.
                    await _cacheService.InsertAsync<ExpiringCardRenewalDetailsCache>(expiringCardRenewalCacheAdapter.Adapt(cardRenewalInfo)).ConfigureAwait(false);

                }
                else
                {

                    // When the cache holds several rows, only the first is returned.
                    cardRenewalInfo = data.FirstOrDefault();

                }

            }
            catch (Exception e)
            {

                // Exceptions are not rethrown. The method returns null if the failure came before
                // the API result was adapted, or the fetched info if only the cache insert failed.
                e.ToString();

            }


            return cardRenewalInfo;

        }
        public async Task<ValidateCardNumberResponse> ValidateCardNumberAsync(string cardNumber, CancellationToken cancellationToken)
        {
            var response = await _cardRenewalApi.ValidateCardNumberAsync(cardNumber,cancellationToken);

            return new ValidateCardNumberResponseAdapter().Adapt(response);
        }

        public async Task<ActivateCardResponse> ActivateCardAsync(string cardNumber, string cvv, CancellationToken cancellationToken)
        {
            var response = await _cardRenewalApi.ActivateCardAsync(cardNumber, cvv, cancellationToken);

            // A null response, or an IsActivated that is not true, leaves the cache as it is. The
            // response is still passed to the adapter either way.
            if(true == response?.IsActivated)
            {
                await _cacheService.DeleteAllAsync<ExpiringCardRenewalDetailsCache>().ConfigureAwait(false);
            }

            return new ActivateCardResponseAdapter().Adapt(response);
        }
    }
}
