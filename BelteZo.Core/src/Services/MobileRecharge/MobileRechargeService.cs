/*
 * Connects the mobile recharge screens to the remote recharge API. Each method gets the user id
 * where the server needs one, turns app models into request DTOs with a fresh adapter, calls the
 * API and adapts the reply back into app models. Beneficiaries and countries are also kept in the
 * local cache service: it is read first and filled from the server when empty, and beneficiary
 * adds and deletes are copied into it. Sending a recharge switches off the global card balance and
 * transaction cache flags. The JSON serializer is used only by the adapters that store these lists
 * in the cache.
 */
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.MobileRecharge;
using BelteZo.Api.Api.MobileRecharge;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Api.Dtos.MobileRecharge.Beneficiaries;
using BelteZo.Api.Dtos.MobileRecharge.Products;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Api;
using BelteZo.Models.Api.Products;
using BelteZo.Models.MobileRecharge;
using BelteZo.Repository.Cache;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Repository.Users;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using MobileRechargeBeneficiaryAdapter = BelteZo.Api.Adapters.MobileRecharge.MobileRechargeBeneficiaryAdapter;
using MobileRechargePromotionAdapter = BelteZo.Api.Adapters.MobileRecharge.MobileRechargePromotionAdapter;

namespace BelteZo.Core.Services.MobileRecharge
{
    public class MobileRechargeService : IMobileRechargeService
    {
        /// <summary>
        /// Remote endpoint wrapper, reached by every method except where blank input returns null
        /// early or a cached list is served.
        /// </summary>
        private readonly IMobileRechargeApi _mobileRechargeApi;
        /// <summary>
        /// Source of the current user's id, which the check, beneficiary listing, beneficiary add
        /// and history calls send to the server.
        /// </summary>
        private readonly IUsersRepository _usersRepository;
        /// <summary>
        /// Local store for beneficiary and country rows, read with GetAllAsync, written with
        /// InsertAsync and cleared for one id with DeleteAsync.
        /// </summary>
        private readonly ICacheService _cacheService;
        /// <summary>
        /// Passed only to the cache adapters, which turn models into cache rows and back.
        /// </summary>
        private readonly IJsonSerializer _jsonSerializer;

        public MobileRechargeService(IMobileRechargeApi mobileRechargeApi, IUsersRepository usersRepository, ICacheService cacheService, IJsonSerializer jsonSerializer)
        {
            _mobileRechargeApi = mobileRechargeApi;
            _usersRepository = usersRepository;
            _cacheService = cacheService;
            _jsonSerializer = jsonSerializer;
        }

        /// <summary>
        /// Sends the nickname, two-letter country code and phone number, together with the current
        /// user's id, for a server-side check. The server's boolean is returned unchanged, and
        /// nothing is cached.
        /// </summary>
        public async Task<bool> CheckMobileRechargeBeneficiaryDetailsAsync(string name, string countryCode, string phoneNumber, CancellationToken cancellationToken)
        {
            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            var request = new MobileRechargeBeneficiaryDetailsCheckRequest
            {
                UserId = userId,
                Nickname = name,
                CountryCode2 = countryCode,
                PhoneNumber = phoneNumber
            };
            var mobileCheckDto = new MobileRechargeBeneficiaryDetailsCheckAdapter().Adapt(request);
            return await _mobileRechargeApi.CheckMobileRechargeBeneficiaryDetailsAsync(mobileCheckDto, cancellationToken).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<MobileRechargeBeneficiary>> GetMobileRechargeBeneficiariesAsync(string rechargeType, CancellationToken cancellationToken)
        {
            var cacheAdapter = new MobileRechargeBeneficiaryCacheAdapter(_jsonSerializer);

            // The local cache holds the beneficiaries of every recharge type, so it serves only a
            // request for all types (an empty rechargeType). Only an empty result triggers a
            // server fetch, so a cache holding even one beneficiary is returned as is and is not
            // refreshed here. A request for one type always asks the server.
            var cachedResponse = await _cacheService.GetAllAsync<MobileRechargeBeneficiaryCache>().ConfigureAwait(false);
            // The cache rows are turned back into models before the emptiness test, so the test
            // and the returned list have the same type as a server result.
            var beneficiaries = cacheAdapter.Adapt(cachedResponse);
            if (!string.IsNullOrEmpty(rechargeType) || !beneficiaries.Any())
            {
                var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
                var response = await _mobileRechargeApi.GetMobileRechargeBeneficiariesAsync(userId, rechargeType, cancellationToken).ConfigureAwait(false);
                // A server result replaces the cached list for this call, so a request for one
                // type never mixes cached and server entries.
                beneficiaries = new MobileRechargeBeneficiaryAdapter().Adapt(response);
                // The list of all types is written back so later calls are served from the cache.
                // An empty server list writes nothing useful, and the next call asks the server
                // again.
                if (string.IsNullOrEmpty(rechargeType))
                {
                    await _cacheService.InsertAsync(cacheAdapter.Adapt(beneficiaries)).ConfigureAwait(false);
                }
            }

            return beneficiaries;
        }

        public async Task<BelteZo.Models.Api.MobileRecharge> GetMobileRechargeDetailsAsync(string mobileRechargeId, CancellationToken cancellationToken)
        {
            if (string.IsNullOrWhiteSpace(mobileRechargeId))
            {
                // A null, empty or whitespace id returns null without any server call.
                return null;
            }

            var response = await _mobileRechargeApi.GetMobileRechargeDetailsAsync(mobileRechargeId, cancellationToken).ConfigureAwait(false);
            return new MobileRechargeDetailsAdapter().Adapt(response);
        }

        public async Task<IReadOnlyList<BelteZo.Models.Api.MobileRecharge>> GetMobileRechargeHistoryAsync(int? pageSize, int? pageNumber, CancellationToken cancellationToken)
        {
            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            // The API takes the page number before the page size, the reverse of this method's
            // parameters, so the order of these arguments matters. Null values are passed through
            // as they are.
            var response = await _mobileRechargeApi.GetMobileRechargeHistoryAsync(userId, pageNumber, pageSize, cancellationToken).ConfigureAwait(false);
            return new MobileRechargeAdapter().Adapt(response);
        }

        public async Task<IReadOnlyList<MobileRechargeProduct>> GetMobileRechargeProductsAsync(string beneficiaryId, string productType, CancellationToken cancellationToken)
        {
            // Products are always fetched from the server for the given beneficiary and product
            // type, with no caching.
            var response = await _mobileRechargeApi.GetMobileRechargeProductsAsync(beneficiaryId, productType, cancellationToken).ConfigureAwait(false);
            return new MobileRechargeProductAdapter().Adapt(response);
        }

        public async Task<IReadOnlyList<MobileRechargeProduct>> GetMobileRechargeCallingCardsAsync(string mobileOperator, CancellationToken cancellationToken)

        {
            var response = await _mobileRechargeApi.GetMobileRechargeProductsCallingCardsAsync(mobileOperator, cancellationToken).ConfigureAwait(false);
            return new MobileRechargeProductAdapter().Adapt(response);
        }

        /// <summary>
        /// Only reads estimated prices for the product code from the server and adapts them.
        /// Nothing is stored or changed locally.
        /// </summary>
        public async Task<BelteZo.Models.MobileRecharge.MobileRechargeProductEstimates> UpdateMobileRechargeProductPricesAsync(string productCode, CancellationToken cancellationToken)
        {
            var response = await _mobileRechargeApi.GetMobileRechargeProductEstimatePricesAsync(productCode, cancellationToken).ConfigureAwait(false);
            return new MobileRechargeProductEstimatesAdapter().Adapt(response);
        }

        public async Task<BelteZo.Models.MobileRecharge.PostMobileRecharge> PostMobileRechargeAsync(BelteZo.Models.MobileRecharge.PostMobileRechargeRequest request, CancellationToken cancellationToken)
        {
            var mobileCheckDto = new PostMobileRechargeRequestAdapter().Adapt(request);
            // If sending the transfer throws, the flags below stay as they were, because they are
            // set only after the server call returns.
            var response = await _mobileRechargeApi.MobileRechargeSendTransferAsync(mobileCheckDto, cancellationToken).ConfigureAwait(false);
            // After a recharge is sent, the card balance and transaction cache flags in Globals
            // are switched off, so code that checks these flags does not use values held from
            // before the payment.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;
            return new MobileRechargePostRechargeAdapter().Adapt(response);
        }

        public async Task<BelteZo.Models.Api.MobileRechargeBeneficiary> AddMobileRechargeBeneficiaryAsync(BelteZo.Models.Api.MobileRechargePostBeneficiaryDetails beneficiaryDetails, CancellationToken cancellationToken)
        {
            // The user id is attached here, so callers pass only the beneficiary details.
            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            var postBeneficiary = new MobileRechargePostBeneficiary
            {
                UserId = userId,
                Beneficiary = beneficiaryDetails
            };
            var beneficiaryPostDto = new MobileRechargePostBeneficiaryAdapter().Adapt(postBeneficiary);
            var newBeneficiary = await _mobileRechargeApi.AddMobileRechargeBeneficiaryAsync(beneficiaryPostDto, cancellationToken).ConfigureAwait(false);
            var beneficiary = new MobileRechargeBeneficiaryAdapter().Adapt(newBeneficiary);

            // The beneficiary the server returns, with whatever id it assigned, is stored as one
            // cache row. The all-types listing serves any non-empty cache, so if the cache was
            // empty before, this single row is what that listing returns next.
            var response = new MobileRechargeBeneficiaryCacheAdapter(_jsonSerializer).Adapt(beneficiary);
            await _cacheService.InsertAsync(response).ConfigureAwait(false);
            return beneficiary;
        }

        public async Task DeleteMobileRechargeBeneficiaryAsync(string beneficiaryId, CancellationToken cancellationToken)
        {
            // The server delete runs first. If it throws, the cached row is left in place and the
            // two stay consistent.
            await _mobileRechargeApi.DeleteMobileRechargeBeneficiaryAsync(beneficiaryId, cancellationToken).ConfigureAwait(false);
            // Removes the cached row whose key is the beneficiary id, so the all-types listing
            // stops returning it.
            await _cacheService.DeleteAsync<MobileRechargeBeneficiaryCache>(beneficiaryId).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<Country>> GetMobileRechargeCountriesAsync(CancellationToken cancellationToken)
        {
            // Same cache-first pattern as the beneficiary list, but with no type filter. Example:
            // the first call finds no rows, fetches from the server and inserts them, and the
            // second call is served from the cache. The list is not refreshed while the cache
            // holds any row.
            var cacheAdapter = new MobileRechargeCountryCacheAdapter(_jsonSerializer);

            var cachedResponse = await _cacheService.GetAllAsync<MobileRechargeCountryCache>().ConfigureAwait(false);
            var countries = cacheAdapter.Adapt(cachedResponse);
            if (!countries.Any())
            {
                var response = await _mobileRechargeApi.GetMobileRechargeCountriesAsync(cancellationToken).ConfigureAwait(false);
                countries = new CountryAdapter().Adapt(response);
                await _cacheService.InsertAsync(cacheAdapter.Adapt(countries)).ConfigureAwait(false);
            }

            return countries;
        }

        public async Task<Country> GetCountryFromCode2Async(string countryCode2, CancellationToken cancellationToken)
        {
            // A null, empty or whitespace code returns null before the country list is loaded.
            if (string.IsNullOrWhiteSpace(countryCode2))
            {
                return null;
            }

            // Reuses the cache-first country list, so repeated lookups after the first load do not
            // reach the server.
            var countries = await GetMobileRechargeCountriesAsync(cancellationToken).ConfigureAwait(false);
            // First returns null when no country has a matching Code2, for example when the code is
            // not a recharge country, so callers get null, not an exception. The match ignores case,
            // so "gb" and "GB" find the same country.
            return countries.First(c => c.Code2.EqualsCI(countryCode2));
        }

        public async Task<IReadOnlyList<BelteZo.Models.MobileRecharge.MobileRechargeOperator>> GetMobileRechargeOperatorsAsync(string countryCode2, CancellationToken cancellationToken)
        {
            // Operators are fetched from the server for each call, keyed by the two-letter country
            // code, with no caching.
            var response = await _mobileRechargeApi.GetMobileRechargeOperatorsAsync(countryCode2, cancellationToken).ConfigureAwait(false);
            return new MobileRechargeOperatorAdapter().Adapt(response);
        }

        public async Task<BelteZo.Models.MobileRecharge.MobileRechargeBeneficiaryStatus> GetIntlRechargeLastTransactionStatusAsync(string beneficiaryId, CancellationToken cancellationToken)
        {
            // Asks the server for the status of the most recent international recharge to this
            // beneficiary and adapts it into the app's status model.
            var statusDto = await _mobileRechargeApi.GetIntlRechargeLastTransactionStatusAsync(beneficiaryId, cancellationToken).ConfigureAwait(false);
            return new MobileRechargeBeneficiaryStatusAdapter().Adapt(statusDto);
        }

        public async Task<BelteZo.Models.MobileRecharge.MobileRechargePromotion> GetMobileRechargePromotionAsync(CancellationToken cancellationToken)
        {
            // The current promotion is fetched fresh on each call. This uses the MobileRecharge
            // adapter chosen by the alias at the top of the file, not one from another namespace.
            var dto = await _mobileRechargeApi.GetMobileRechargePromotionAsync(cancellationToken).ConfigureAwait(false);
            return new MobileRechargePromotionAdapter().Adapt(dto);
        }

        public async Task<BelteZo.Models.MobileRecharge.MobileRechargeTransactionDetails> GetMobileRechargeTransactionDetailsAsync(string productCode, CancellationToken cancellationToken)
        {
            // Transaction details are looked up by product code, not by a transaction id.
            var dto = await _mobileRechargeApi.GetMobileRechargeTransactionDetailsAsync(productCode, cancellationToken).ConfigureAwait(false);
            return new MobileRechargeTransactionDetailsAdapter().Adapt(dto);
        }
       
        public async Task<IReadOnlyList<MobileRechargeProduct>> GetMobileRechargeLocalCallingCardProductsAsync(CancellationToken cancellationToken)

        {
            // Local calling card products need no beneficiary, operator or user id and share the
            // product adapter with the other product lists.
            var response = await _mobileRechargeApi.GetMobileRechargeLocalCallingCardProductsAsync(cancellationToken).ConfigureAwait(false);
            return new MobileRechargeProductAdapter().Adapt(response);
        }
      
        public async Task<IReadOnlyList<MobileRechargeProduct>> GetMobileRechargeProductsV2Async(string beneficiaryId, int pageNumber, CancellationToken cancellationToken)
        {
            // The paged product call sends only a page number, so the page size is whatever the
            // server chooses.
            var response = await _mobileRechargeApi.GetMobileRechargeProductsV2Async(beneficiaryId, pageNumber, cancellationToken).ConfigureAwait(false);
            return new MobileRechargeProductAdapter().Adapt(response);
        }

        public async Task UpdateAutoRechargeAsync(string beneficiaryId, string productCode, bool isActive, CancellationToken cancellationToken)
        {
            // Forwards the beneficiary, product and on/off flag to the server. No local state or
            // cache is updated, and any failure comes from the API call.
            await _mobileRechargeApi.UpdateAutoRechargeAsync(beneficiaryId, productCode, isActive, cancellationToken).ConfigureAwait(false);
        }

        public async Task<MobileRechargeAutoRenewalDeactivationDetails> GetMobileRechargeAutoRenewalBundlesAsync(CancellationToken cancellationToken)
        {
            // Reads the bundles set to auto-renew and adapts them into the deactivation details
            // model, without caching.
            var response = await _mobileRechargeApi.GetMobileRechargeAutoRenewalBundlesAsync(cancellationToken).ConfigureAwait(false);
            return new MobileRechargeAutoRenewalBundlesAdapter().Adapt(response);
        }
    }
}
