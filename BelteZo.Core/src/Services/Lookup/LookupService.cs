/*
 * Serves lookup data by calling the lookup API and turning its transfer objects into models
 * through adapter classes. Subscriptions and BNPL cities are fetched from the API on every call.
 * BNPL products and money-transfer story multimedia are read from the local cache service first,
 * and are fetched and stored only when the cache yields nothing or, for multimedia, when a refresh
 * is forced. The cache adapters convert in both directions using the injected JSON serializer, so
 * one adapter instance both reads the cached rows and builds the rows to insert.
 */
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.BNPL;
using BelteZo.Api.Api.Lookup;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.BNPL;
using BelteZo.Repository.Cache;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Repository.Users;
namespace BelteZo.Core.Services.Lookup;
public class LookupService(ILookupApi lookupApi, IJsonSerializer jsonSerializer, ICacheService cacheService, IUsersRepository usersRepository) : ILookupService
{
    private readonly ILookupApi _lookupApi = lookupApi;
    private readonly IJsonSerializer _jsonSerializer = jsonSerializer;
    private readonly ICacheService _cacheService = cacheService;
    private readonly IUsersRepository _usersRepository = usersRepository;
    public async Task<IReadOnlyList<Subscription>> GetSubscriptionsAsync(CancellationToken cancellationToken)
    {
        var userProfile = await _usersRepository.GetUserProfileAsync(cancellationToken).ConfigureAwait(false);
        // The null-conditional sends a null corporate id to the API when no profile is stored,
        // instead of throwing here.
        var dataDto = await _lookupApi.GetSubscriptionsAsync(userProfile?.CorporateId, cancellationToken).ConfigureAwait(false);
        var adapter = new SubscriptionAdapter();
        return adapter.Adapt(dataDto);
    }
    
    public async Task<IReadOnlyList<BNPLCity>> GetBnplCitiesAsync(CancellationToken cancellationToken)
    {
        var citiesDto = await _lookupApi.GetBnplCitiesAsync(cancellationToken).ConfigureAwait(false);
        return new BNPLCityAdapter().Adapt(citiesDto);
    }
    
    public async Task<IReadOnlyList<BNPLProduct>> GetBnplProductsAsync(CancellationToken cancellationToken)
    {
        var cacheAdapter = new BNPLProductCacheAdapter(_jsonSerializer);
        var cache = await _cacheService.GetAllAsync<BNPLProductCache>().ConfigureAwait(false);
        var products = cacheAdapter.Adapt(cache);
        // An empty cache is the only trigger for a network call; once products are inserted, later
        // calls return the cached copy, with no expiry check in this method.
        if (!products.Any())
        {
            var productsDto = await _lookupApi.GetBnplProductsAsync(cancellationToken).ConfigureAwait(false);
            products = new BNPLProductAdapter().Adapt(productsDto);
            await _cacheService.InsertAsync(cacheAdapter.Adapt(products)).ConfigureAwait(false);
        }

        return products;
    }

    public async Task<IReadOnlyList<Multimedia>> GetMoneyTransferStoriesMultimediaAsync(CancellationToken cancellationToken, bool forceRefresh = false, string featureId = null)
    {
        var cacheAdapter = new MultimediaCacheAdapter(_jsonSerializer);
        var cache = await _cacheService.GetAllAsync<MultimediaCache>().ConfigureAwait(false);
        var storiesMultimedia = cacheAdapter.Adapt(cache);
        // With forceRefresh set, the cache is still read but its result is replaced; featureId
        // reaches only the API call, not the cache lookup.
        if (forceRefresh || !storiesMultimedia.Any())
        {
            var storiesMultimediaDto = await _lookupApi.GetMoneyTransferStoriesMultimediaAsync(featureId, cancellationToken).ConfigureAwait(false);
            storiesMultimedia = new MultimediaAdapter().Adapt(storiesMultimediaDto);
            await _cacheService.InsertAsync(cacheAdapter.Adapt(storiesMultimedia)).ConfigureAwait(false);
        }

        return storiesMultimedia;
    }
}
