/*
 * Serves the money transfer screens through an API client. Public methods turn domain requests
 * into DTOs with adapter classes, call the API, and adapt the response back into models.
 * Slow-changing lists (history, reasons, beneficiaries, countries, corridors, repeat transfers)
 * are read from a local table cache first, and fetched and inserted on a miss or a forced refresh.
 * Loyalty details live in secure storage, tied to the signed-in user. Many methods look up the
 * user id just before the call and write it into the caller's request object, and transfers and
 * beneficiary refreshes also touch shared Globals flags and MoneyTransferHelpers profile updates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.MoneyTransfer;
using BelteZo.Api.Adapters.MoneyTransfer.Beneficiaries;
using BelteZo.Api.Api.MoneyTransfer;
using BelteZo.Api.Dtos.Countries;
using BelteZo.Api.Dtos.MoneyTransfer;
using BelteZo.Api.Dtos.MoneyTransfer.Beneficiaries;
using BelteZo.Api.Dtos.MoneyTransfer.Details;
using BelteZo.Api.Dtos.MoneyTransfer.FxRates;
using BelteZo.Api.Dtos.MoneyTransfer.Post;
using BelteZo.Api.Dtos.MoneyTransfer.SmartDefaults;
using BelteZo.Base.Services;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Serialization;
using BelteZo.Core.Helpers.MoneyTransfer;
using BelteZo.Localization;
using BelteZo.Models;
using BelteZo.Models.Api;
using BelteZo.Models.InputFields;
using BelteZo.Models.MoneyTransfer;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Repository.Cache;
using BelteZo.Repository.Users;
using Xamarin.Essentials;

namespace BelteZo.Core.Services.MoneyTransfer
{
    /// <summary>
    /// Holds no mutable state of its own. Cached data lives in the injected cache service and
    /// secure storage, and cross-screen switches live in Globals, so several instances would all
    /// see the same cached lists.
    /// </summary>
    public class MoneyTransferService : IMoneyTransferService
    {
        /// <summary>
        /// Remote endpoint for every money transfer operation here. Every public method except the
        /// two local-only paths (a blank IFSC code and a null request) reaches it directly or
        /// through a helper.
        /// </summary>
        private readonly IMoneyTransferApi _moneyTransferApi;
        /// <summary>
        /// Source of the signed-in user's id, read fresh on each call that needs it rather than
        /// kept in a field.
        /// </summary>
        private readonly IUsersRepository _usersRepository;
        /// <summary>
        /// Table cache for the cache-first lists. It is read with GetAllAsync and filled with
        /// InsertAsync, and beneficiary deletes go through DeleteAsync.
        /// </summary>
        private readonly ICacheService _cacheService;
        /// <summary>
        /// Handed to each cache adapter, which needs a serializer to convert between model and
        /// cache rows.
        /// </summary>
        private readonly IJsonSerializer _jsonSerializer;
        /// <summary>
        /// Keeps the loyalty details under the "LoyaltyDetails" key, bundled with the user id they
        /// were fetched for.
        /// </summary>
        private readonly ISecureStorage _secureStorage;
        /// <summary>
        /// Read only by GetSmartDefaultAsync, to decide whether the smart default API call is made
        /// at all.
        /// </summary>
        private readonly IRemoteConfigurationService _remoteConfigurationService;

        /// <summary>
        /// Stores the dependencies only. No call is made until a method runs, so construction does
        /// no I/O.
        /// </summary>
        public MoneyTransferService(
            IMoneyTransferApi moneyTransferApi,
            IUsersRepository usersRepository,
            ICacheService cacheService,
            IJsonSerializer jsonSerializer,
            ISecureStorage secureStorage,
            IRemoteConfigurationService remoteConfigurationService)
        {
            _moneyTransferApi = moneyTransferApi;
            _usersRepository = usersRepository;
            _cacheService = cacheService;
            _jsonSerializer = jsonSerializer;
            _secureStorage = secureStorage;
            _remoteConfigurationService = remoteConfigurationService;
        }

        public async Task<MoneyTransferDetails> GetDetailsAsync(string moneyTransferId, CancellationToken cancellationToken)
        {
            // Not cached; every call goes to the API with the given id.
            MoneyTransferDetailsDto apiResponse = await _moneyTransferApi.GetDetailsAsync(moneyTransferId, cancellationToken).ConfigureAwait(false);
            return new MoneyTransferDetailsAdapter().Adapt(apiResponse);
        }

        /// <summary>
        /// The request object is changed in place: its UserId is overwritten on the refresh path,
        /// so callers should not rely on its previous value.
        /// </summary>
        public async Task<IReadOnlyList<Models.MoneyTransfer.MoneyTransfer>> GetHistoryAsync(bool forceRefresh,
            MoneyTransferGetHistoryRequest request, CancellationToken cancellationToken)
        {
            var cacheAdapter = new MoneyTransferCacheAdapter(_jsonSerializer);
            IReadOnlyList<MoneyTransferCache> cachedMtHistory =
                await _cacheService.GetAllAsync<MoneyTransferCache>().ConfigureAwait(false);

            // The cache is always read, even when forceRefresh is true. The adapted cached list is
            // then discarded in favour of the API result.
            IReadOnlyList<Models.MoneyTransfer.MoneyTransfer> moneyTransferHistory = cacheAdapter.Adapt(cachedMtHistory);

            // Refreshes when forced or when the cache holds nothing, so the first call after a
            // cache clear always goes to the API.
            if (forceRefresh || !moneyTransferHistory.Any())
            {
                request.UserId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
                var dtoRequest = new MoneyTransferGetHistoryRequestAdapter().Adapt(request);
                var apiResponse = await _moneyTransferApi.GetHistoryAsync(dtoRequest, cancellationToken).ConfigureAwait(false);

                moneyTransferHistory = new MoneyTransferAdapter().Adapt(apiResponse);

                // Stores the adapted fresh list so the next non-forced call can be answered from
                // the cache. If the API call throws, this step is skipped and the earlier cached
                // rows stay as they were.
                await _cacheService.InsertAsync(cacheAdapter.Adapt(moneyTransferHistory)).ConfigureAwait(false);
            }

            return moneyTransferHistory;
        }

        /// <summary>
        /// Cache-first with no force-refresh option: once reasons are cached, this method does not
        /// call the API again.
        /// </summary>
        public async Task<IReadOnlyList<MoneyTransferReason>> GetReasonsAsync(CancellationToken cancellationToken)
        {
            var adapter = new MoneyTransferReasonCacheAdapter(_jsonSerializer);
            IReadOnlyList<MoneyTransferReasonCache> cachedMoneyTransferReasons =
                await _cacheService.GetAllAsync<MoneyTransferReasonCache>().ConfigureAwait(false);

            IReadOnlyList<MoneyTransferReason> reasons = adapter.Adapt(cachedMoneyTransferReasons);

            // IsSelected values are applied only on this cache-miss path. A cache hit returns
            // whatever selection state the cache adapter restores from the stored rows.
            if (!reasons.Any())
            {
                IReadOnlyList<MoneyTransferReasonDto> apiResponse = await _moneyTransferApi.GetMoneyTransferReasonsAsync(cancellationToken).ConfigureAwait(false);

                reasons = new MoneyTransferReasonAdapter().Adapt(apiResponse);

                if (reasons.Any())
                {
                    foreach (MoneyTransferReason item in reasons)
                    {
                        // Marks the reason whose Id equals 8 as selected and clears IsSelected on
                        // every other reason, so at most one is preselected. This happens before
                        // the cache insert, so the selection is stored too.
                        item.IsSelected = (item.Id == 8);
                    }
                }

                await _cacheService.InsertAsync(adapter.Adapt(reasons)).ConfigureAwait(false);
            }

            return reasons;
        }

        /// <summary>
        /// A null transferMethod is passed to the API unchanged.
        /// </summary>
        public async Task<Models.MoneyTransfer.MoneyTransfer> SendMoneyAsync(MoneyTransferPostRequest request, CancellationToken cancellationToken, string? transferMethod = null)
        {
            var apiModel = new MoneyTransferRequestAdapter().Adapt(request);
            // Math.Round on a decimal with two places uses banker's rounding by default, so 10.125
            // becomes 10.12 while 10.135 becomes 10.14. Only the adapted DTO is rounded; the
            // caller's request keeps its original amount.
            apiModel.SendAmount.Amount = Math.Round(apiModel.SendAmount.Amount, 2);

            var apiResponse = await _moneyTransferApi.SendMoneyAsync(apiModel, transferMethod, cancellationToken).ConfigureAwait(false);

            // These two flags are cleared only after the API call returns. If SendMoneyAsync
            // throws, they keep their previous values and the profile update below does not run.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;

            // Awaited without ConfigureAwait(false), unlike the surrounding calls. It must finish
            // before the adapted transfer is returned.
            await MoneyTransferHelpers.UpdateMtTransactionsPropertiesInUserProfile(cancellationToken, true);

            return new MoneyTransferAdapter().Adapt(apiResponse);
        }

        public async Task<MoneyTransferBankBranchFromIFSC?> GetBankBranchByIFSCCodeAsync(string ifscCode, CancellationToken cancellationToken)
        {
            // Null, empty or whitespace codes return null at once, with no API call.
            if (string.IsNullOrWhiteSpace(ifscCode))
                return null;

            MoneyTransferBankBranchFromIFSCDto apiResponse = await _moneyTransferApi.GetBankBranchByIFSCCodeAsync(ifscCode, cancellationToken).ConfigureAwait(false);

            return new MoneyTransferBankBranchFromIFSCAdapter().Adapt(apiResponse);
        }

        public async Task<IReadOnlyList<Models.MoneyTransfer.MoneyTransferBankSearch.MoneyTransferBank>> GetBanksByCountryCode2Async(string countryCode2, CancellationToken cancellationToken)
        {
            // Not cached; the country code is passed as given, with no blank check.
            IReadOnlyList<MoneyTransferBankDto> apiResponse = await _moneyTransferApi.GetBanksByCountryCode2Async(countryCode2, cancellationToken).ConfigureAwait(false);

            return new MoneyTransferBankAdapter().Adapt(apiResponse);
        }

        public async Task<IReadOnlyList<Models.MoneyTransfer.MoneyTransferBankSearch.MoneyTransferBankBranch>> GetBankBranchesAsync(int bankId, CancellationToken cancellationToken)
        {
            IReadOnlyList<MoneyTransferBankBranchDto> apiResponse = await _moneyTransferApi.GetBankBranchesByBankIdAsync(bankId, cancellationToken).ConfigureAwait(false);

            return new MoneyTransferBankBranchAdapter().Adapt(apiResponse);
        }

        /// <summary>
        /// The API delete runs first. If it throws, the cache delete is skipped and the cached
        /// beneficiary stays; if it succeeds, the matching cache row is removed by beneficiary id.
        /// </summary>
        public async Task DeleteMoneyTransferBeneficiaryAsync(string beneficiaryId, CancellationToken cancellationToken)
        {
            await _moneyTransferApi.DeleteMoneyTransferBeneficiaryAsync(beneficiaryId, cancellationToken).ConfigureAwait(false);
            await _cacheService.DeleteAsync<MoneyTransferBeneficiaryCache>(beneficiaryId).ConfigureAwait(false);
        }

        public async Task<IReadOnlyList<MoneyTransferBeneficiary>> GetMoneyTransferBeneficiariesAsync(CancellationToken cancellationToken, string? transferMethod = null)
        {
            // There are vendors where user can add the same beneficiary more than once (with different IDs).
            // IndusInd vendor in india, adds DuplicateIFSCCode as the BeneficiaryAccountNumber and sets the same in payment method.
            // Due to this issue, beneficiaries are being cached and the fetch is inconsistent. So we introduced checking
            // transferMethod's value if it is "DIRECTTRANSFER" then don't cache it otherwise below logic caches beneficiaries.
            if (StringsHelpers.EqualsCI(transferMethod, "DIRECTTRANSFER"))
            {   
                // The direct transfer path skips the cache in both directions and leaves
                // Globals.IsMTBeneficiariesForceRefreshRequired untouched. The transferMethod text
                // is compared through StringsHelpers.EqualsCI against "DIRECTTRANSFER".
                string userIdNotCache = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
                IReadOnlyList<MoneyTransferBeneficiaryDto> beneficiaryDtos = await _moneyTransferApi.GetMoneyTransferBeneficiariesAsync(userIdNotCache, transferMethod!, cancellationToken).ConfigureAwait(false);
                return new MoneyTransferBeneficiaryAdapter().Adapt(beneficiaryDtos);
            }
            // Every transferMethod other than the direct transfer value, including null, shares
            // this single cache table. The `!` on transferMethod below only silences the nullable
            // warning, so a null value still reaches the API.
            var adapter = new MoneyTransferBeneficiaryCacheAdapter(_jsonSerializer);
            IReadOnlyList<MoneyTransferBeneficiaryCache> cachedBeneficiaries = await _cacheService.GetAllAsync<MoneyTransferBeneficiaryCache>().ConfigureAwait(false);

            IReadOnlyList<MoneyTransferBeneficiary> beneficiaries = adapter.Adapt(cachedBeneficiaries);

            // There are multiple use cases where beneficiary needs to be forced refreshed by making an API call. As force refreshed flag
            // was added later, the below condition was added with an OR condition in the MT service.
            // 1. When user is landing beneficiary lists from Money Transfer view model, the beneficiaries need to be refreshed.
            // 2. When user adds a new beneficiary, the beneficiaries need to be refreshed and list should be widened to update beneficiary list.
            if (!beneficiaries.Any() || Globals.IsMTBeneficiariesForceRefreshRequired)
            {
                // The user id is fetched only when a refresh is needed, so cache hits need no
                // repository call.
                string userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
                IReadOnlyList<MoneyTransferBeneficiaryDto> beneficiaryDtos = await _moneyTransferApi.GetMoneyTransferBeneficiariesAsync(userId, transferMethod!, cancellationToken).ConfigureAwait(false);

                beneficiaries = new MoneyTransferBeneficiaryAdapter().Adapt(beneficiaryDtos);
                // The cache is written before the force-refresh flag is cleared. If the API call
                // or the insert throws, the flag stays true and the next call tries again.
                await _cacheService.InsertAsync(adapter.Adapt(beneficiaries)).ConfigureAwait(false);

                Globals.IsMTBeneficiariesForceRefreshRequired = false;

                // Runs only on the refresh path and receives the freshly fetched list, so the
                // locally stored international beneficiary count is not updated on cache hits.
                await MoneyTransferHelpers.UpdateMTInternationalBeneficiaryCountLocally(cancellationToken, beneficiaries);
            }

            return beneficiaries;
        }

        /// <summary>
        /// Returns null for a null request without calling the API. Unlike the list method, it
        /// neither writes to the beneficiary cache nor sets the force-refresh flag.
        /// </summary>
        public async Task<MoneyTransferBeneficiary?> PostMoneyTransferBeneficiaryAsync(MoneyTransferBeneficiaryRequest request, CancellationToken cancellationToken)
        {
            if (request == null)
                return null;

            request.UserId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);

            var dtoRequest = new MoneyTransferBeneficiaryRequestAdapter().Adapt(request);
            var dtoResponse = await _moneyTransferApi.PostMoneyTransferBeneficiaryAsync(dtoRequest, cancellationToken).ConfigureAwait(false);

            return new MoneyTransferBeneficiaryAdapter().Adapt(dtoResponse);
        }

        /// <summary>
        /// Get rates
        /// </summary>
        /// <param name="cancellationToken">Подписка на отмену</param>
        /// <param name="request">Запрос</param>
        public async Task<MoneyTransferLiveRates> GetFxRatesLiveAsync(MoneyTransferGetFxRatesLiveRequest request, CancellationToken cancellationToken)
        {
            // The request goes to the API unchanged: there is no null check, no user id and no
            // rounding here, unlike GetFxRatesAsync.
            var apiResponse = await _moneyTransferApi.GetFxRatesLiveAsync(request, cancellationToken).ConfigureAwait(false);

            return new MoneyTransferRatesLiveAdapter().Adapt(apiResponse);
        }

        /// <summary>
        /// GET rates
        /// </summary>
        /// <param name="cancellationToken">Подписка на отмену</param>
        /// <param name="request">Домен запроса</param>
        public async Task<MoneyTransferRates?> GetFxRatesAsync(MoneyTransferGetFxRatesRequest request, CancellationToken cancellationToken)
        {
            if (request == null)
                return null;

            // A zero amount is replaced with 25 before the call, so quotes are always requested
            // for a non-zero amount. Any other value, including a negative one, is only rounded to
            // two places, for example 99.999 to 100.00.
            if (request.Amount == 0)
            {
                request.Amount = 25m;
            }
            else
            {
                request.Amount = Math.Round(request.Amount, 2);
            }

            // The caller's request object is changed in place: both Amount and UserId are
            // overwritten before it is sent.
            request.UserId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            MoneyTransferRatesDto apiResponse = await _moneyTransferApi.GetFxRatesAsync(request, cancellationToken).ConfigureAwait(false);

            var response = new MoneyTransferRatesAdapter().Adapt(apiResponse);

            // The null-conditional guard covers both a null adapted response and a null rate list;
            // in either case the response is returned as it is.
            if (response?.FxRates is not null)
            {
                foreach (var rate in response.FxRates)
                {
                    // Computes the total debit on the client side as send amount plus total fee.
                    // For example, an Amount of 100.00 and a TotalFeeAmount of 5.25 give a
                    // TotalDebitAmount of 105.25.
                    rate.TotalDebitAmount = rate.Amount + rate.TotalFeeAmount;
                }
            }

            return response;
        }

        /// <summary>
        /// Check limits
        /// </summary>
        /// <param name="cancellationToken">Подписка на отмену</param>
        /// <param name="request">Домен запроса</param>
        public async Task<bool> CheckLimitAsync(MoneyTransferCheckLimitRequest request, CancellationToken cancellationToken)
        {
            // A null request is reported as false, the same value a failed limit check would
            // return, so callers cannot tell the two apart.
            if (request == null)
                return false;

            // The domain request is sent as is; only its UserId is set first.
            request.UserId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            return await _moneyTransferApi.CheckLimitAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Validates Money Transfer Request
        /// </summary>
        /// <param name="cancellationToken">Подписка на отмену</param>
        /// <param name="request">Домен запроса</param>
        public async Task<MoneyTransferValidateResponseDto?> ValidateMoneyTransferAsync(MoneyTransferValidateRequest request, CancellationToken cancellationToken)
        {
            // Passes the request straight to the API and returns the DTO without adapting it or
            // setting a user id.
            if (request == null)
                return null;

            return await _moneyTransferApi.ValidateMoneyTransferAsync(request, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Asynchronous operation check beneficiary details
        /// </summary>
        /// <param name="cancellationToken">Подписка на отмену</param>
        /// <param name="request">Домен запроса</param>
        public async Task<bool> CheckBeneficiaryDetailsAsync(MoneyTransferCheckBeneficiaryDetailsRequest request, CancellationToken cancellationToken)
        {
            // As with CheckLimitAsync, a null request returns false without a call.
            if (request == null)
                return false;

            request.UserId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            // Adapted only after UserId is set, so the user id is carried into the DTO.
            var dtoRequest = new MoneyTransferCheckBeneficiaryDetailsRequestAdapter().Adapt(request);

            return await _moneyTransferApi.CheckBeneficiaryDetailsAsync(dtoRequest, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Get beneficiary Threshold warning count to show in header Section
        /// </summary>
        /// <returns>The loyalty details async.</returns>
        /// <param name="forceRefresh">If set to <c>true</c> force refresh.</param>
        /// <param name="cancellationToken">Подписка на отмену</param>
        public async Task<MoneyTransferLoyaltyDetails> GetMoneyTransferLoyaltyDetailsAsync(
            bool forceRefresh,
            CancellationToken cancellationToken)
        {
            // Read first because the cached entry is valid only for the user it was fetched for.
            string loggedInUserId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);

            // Get Value from keychain
            var loyaltyDetailsCacheValue =
                await _secureStorage.GetAsync<LoyaltyDetailsCache>("LoyaltyDetails")
                                    .ConfigureAwait(false);

            // A missing entry gives a null here, which the blank check below treats as a cache
            // miss.
            string? cachedUserId = loyaltyDetailsCacheValue?.UserId;

            MoneyTransferLoyaltyDetails loyaltyDetails;
            // Fetches again when forced, when no user id is stored, or when the stored id belongs
            // to another user. For example, a cached entry for user A is never returned after user
            // B signs in.
            if (forceRefresh || string.IsNullOrWhiteSpace(cachedUserId) || cachedUserId != loggedInUserId)
            {
                // The old entry is removed before the API call. If that call or the adapter
                // throws, no loyalty details remain stored, and the next call fetches again.
                await _secureStorage.RemoveAsync("LoyaltyDetails").ConfigureAwait(false);
                // Make API call
                MoneyTransferLoyaltyDetailsDto MoneyTransferLoyaltyDetailsDto =
                    await _moneyTransferApi.GetMoneyTransferLoyaltyDetailsAsync(loggedInUserId, cancellationToken).ConfigureAwait(false);

                // Adapt response
                loyaltyDetails = new MoneyTransferLoyaltyDetailsAdapter().Adapt(MoneyTransferLoyaltyDetailsDto);

                // The user id is stored next to the details so the ownership check above works on
                // later calls.
                loyaltyDetailsCacheValue = new LoyaltyDetailsCache
                {
                    UserId = loggedInUserId, LoyaltyDetails = loyaltyDetails
                };

                await _secureStorage.SetAsync("LoyaltyDetails", loyaltyDetailsCacheValue)
                                    .ConfigureAwait(false);
            }
            else
            {
                // Reached only when the stored user id is non-blank and matches, which means the
                // entry was read, so loyaltyDetailsCacheValue is not null here.
                loyaltyDetails = loyaltyDetailsCacheValue.LoyaltyDetails;
            }

            return loyaltyDetails;
        }

        /// <summary>
        /// GET direct transfer general settings.
        /// </summary>
        /// <param name="cancellationToken">Подписка на отмену.</param>
        public async Task<DirectTransferSettings> GetMoneyTransferSettingsAsync(CancellationToken cancellationToken)
        {
            // The method name is general, but the settings requested are always those for the
            // "DIRECTTRANSFER" method.
            DirectTransferSettingsDto apiResponse = await _moneyTransferApi.GetMoneyTransferSettings("DIRECTTRANSFER", cancellationToken).ConfigureAwait(false);

            return new DirectTransferSettingsAdapter().Adapt(apiResponse);
        }

        public async Task CancelDirectTransferAsync(string transferId, CancellationToken cancellationToken)
        {
            // The signed-in user's id is sent with the transfer id, so the cancel always acts on
            // behalf of the current user.
            string loggedInUserId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            await _moneyTransferApi.CancelDirectTransferAsync(transferId, loggedInUserId, cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets country by currency
        /// </summary>
        /// <param name="currency">The currency.</param>
        /// <param name="cancellationToken">Подписка на отмену</param>
        /// <returns>The money transfer countries async.</returns>
        public async Task<Country?> GetCountryFromCurrencyAsync(string currency, CancellationToken cancellationToken)
        {
            // A null or whitespace currency returns null, and so does an unmatched currency.
            if (string.IsNullOrWhiteSpace(currency))
                return null;

            // Get cached countries and use them as AddUpdate is enabled for cache
            IReadOnlyList<Country> countries = await GetMoneyTransferCountriesAsync(cancellationToken).ConfigureAwait(false);

            // Find first country with matching currency
            return countries.First(c => StringsHelpers.EqualsCI(c.Currency, currency));
        }

        /// <summary>
        /// Get countries
        /// </summary>
        /// <param name="cancellationToken">Подписка на отмену</param>
        public async Task<IReadOnlyList<Country>> GetMoneyTransferCountriesAsync(CancellationToken cancellationToken)
        {
            // Cache-first with no refresh option. Once countries are cached, this method keeps
            // returning them until the cache table is cleared elsewhere.
            var cacheAdapter = new MoneyTransferCountryCacheAdapter(_jsonSerializer);
            IReadOnlyList<MoneyTransferCountryCache> cachedCountries = await _cacheService.GetAllAsync<MoneyTransferCountryCache>().ConfigureAwait(false);
            IReadOnlyList<Country> countries = cacheAdapter.Adapt(cachedCountries);

            if (!countries.Any())
            {
                IReadOnlyList<CountryDto> apiResponse = await _moneyTransferApi.GetMoneyTransferCountriesAsync(cancellationToken).ConfigureAwait(false);
                countries = new CountryAdapter().Adapt(apiResponse);

                // The fetched list is inserted even if the API returned nothing.
                await _cacheService.InsertAsync(cacheAdapter.Adapt(countries)).ConfigureAwait(false);
            }

            return countries;
        }

        /// <summary>
        /// Get corridors
        /// </summary>
        /// <param name="cancellationToken">Подписка на отмену</param>
        public async Task<IReadOnlyList<Corridor>> GetMoneyTransferCorridorsAsync(CancellationToken cancellationToken)
        {
            // Same cache-first pattern as the country list, but on the corridor table. The
            // variable names say countries even though they hold corridors.
            var cacheAdapter = new CorridorCacheAdapter(_jsonSerializer);
            IReadOnlyList<CorridorCache> cachedCountries = await _cacheService.GetAllAsync<CorridorCache>().ConfigureAwait(false);
            IReadOnlyList<Corridor> countries = cacheAdapter.Adapt(cachedCountries);

            // A non-empty cache is returned without any API call, so corridor changes on the
            // server appear only after the cache is cleared.
            if (!countries.Any())
            {
                IReadOnlyList<CorridorDto> apiResponse =
                    await _moneyTransferApi.GetMoneyTransferCorridorsAsync(cancellationToken).ConfigureAwait(false);

                countries = new CorridorAdapter().Adapt(apiResponse);

                await _cacheService.InsertAsync(cacheAdapter.Adapt(countries)).ConfigureAwait(false);
            }

            return countries;
        }

        /// <summary>
        /// Get fields
        /// </summary>
        /// <returns>beneficiary fields.</returns>
        /// <param name="transferMethodTypeId">Transfer method Id</param>
        /// <param name="cancellationToken">Subscription for Cancel.</param>
        public async Task<IReadOnlyList<FieldGroup>> GetMoneyTransferFieldsAsync(int transferMethodTypeId, CancellationToken cancellationToken)
        {
            // Not cached; each call fetches the field groups for the given transfer method type
            // id.
            var apiResponse = await _moneyTransferApi.GetMoneyTransferFieldsAsync(transferMethodTypeId, cancellationToken).ConfigureAwait(false);
            return new FieldsGroupAdapter().Adapt(apiResponse);
        }

        /// <summary>
        /// Get Money Transfer Multimedia.
        /// </summary>
        /// <returns>MultimediaModel</returns>
        /// <param name="cancellationToken">Подписка на отмену</param>
        /// <param name="multimediaType">Multimedia Name</param>
        public async Task<IReadOnlyList<Multimedia>> GetMoneyTransferMultimediaAsync(CancellationToken cancellationToken, string? multimediaType = null)
        {
            // A null multimediaType is passed to the API as null.
            var apiResponse = await _moneyTransferApi.GetMoneyTransferMultimediaAsync(multimediaType, cancellationToken).ConfigureAwait(false);
            return new MultimediaAdapter().Adapt(apiResponse);
        }

        /// <summary>
        /// Validate beneficiary Details.
        /// </summary>
        /// <returns>ReviewScreenDetails</returns>
        /// <param name="cancellationToken">Подписка на отмену</param>
        /// <param name="request">Request</param>
        public async Task<ReviewScreenDetails?> ValidateBeneficiaryDetailsAsync(PostBeneficiaryRequest request, CancellationToken cancellationToken)
        {
            if (request == null)
                return null;

            // Validation and adding a beneficiary use the same request adapter, so both endpoints
            // receive the same DTO shape for a given request.
            PostBeneficiaryRequestDto beneficiaryRequestDto = new MoneyTransferValidateBeneficiaryDetailsRequestAdapter().Adapt(request);
            var apiResponse = await _moneyTransferApi.ValidateBeneficiaryDetailsAsync(beneficiaryRequestDto, cancellationToken).ConfigureAwait(false);
            return new MoneyTransferValidateBeneficiaryDetailsResponseAdapter().Adapt(apiResponse);
        }

        /// <summary>
        /// Post Add Money Transfer Beneficiary.
        /// </summary>
        /// <returns>MoneyTransferBeneficiary</returns>
        /// <param name="cancellationToken">Подписка на отмену</param>
        /// <param name="request">Request</param>
        public async Task<MoneyTransferBeneficiary?> PostAddMoneyTransferBeneficiaryAsync(PostBeneficiaryRequest request, CancellationToken cancellationToken)
        {
            if (request == null)
                return null;

            PostBeneficiaryRequestDto validateBeneficiaryDetailsRequestDto = new MoneyTransferValidateBeneficiaryDetailsRequestAdapter().Adapt(request);
            // Unlike PostMoneyTransferBeneficiaryAsync, no user id is looked up here; the request
            // is sent as adapted.
            var apiResponse = await _moneyTransferApi.PostAddMoneyTransferBeneficiaryAsync(validateBeneficiaryDetailsRequestDto, cancellationToken).ConfigureAwait(false);

            return new MoneyTransferBeneficiaryAdapter().Adapt(apiResponse);
        }

        /// <summary>
        /// Get guided walkthrough eligibility config from API.
        /// </summary>
        /// <returns>guided walkthrough eligibility</returns>
        /// <param name="cancellationToken">Подписка на отмену</param>
        public async Task<bool> GetGuidedWalkthroughEligibilityAsync(CancellationToken cancellationToken)
        {
            // Passes the API result straight through, with no caching.
            return await _moneyTransferApi.GetGuidedWalkthroughEligibilityAsync(cancellationToken).ConfigureAwait(false);
        }

        /// <summary>
        /// Get Smart Defaults for the home page being loaded.
        /// </summary>
        /// <returns>Smart default response data</returns>
        /// <param name="request">criteria to calculate smart defaults</param>
        /// <param name="cancellationToken">Подписка на отмену</param>
        public async Task<MoneyTransferSmartDefaultResponse> GetSmartDefaultAsync(MoneyTransferSmartDefaultRequest request, CancellationToken cancellationToken)
        {
            // The remote configuration is fetched before the flag is read, and both awaits sit
            // outside the try block. A failure in either one reaches the caller instead of
            // producing the default response.
            await _remoteConfigurationService.FetchAsync();
            string remoteConfigPropertyName = FirebaseRemoteConfiguration.GetKey("enable_mt_smart_default", true);
            // The flag defaults to false, so when the key is missing the API is not called and the
            // default response below is returned.
            bool isSmartDefaultEnabled = await _remoteConfigurationService.GetBooleanAsync(remoteConfigPropertyName, false);

            MoneyTransferSmartDefaultResponse? smartDefaultResponse = null;
            if (isSmartDefaultEnabled)
            {
                // Every exception from adapting or calling the API is swallowed, including
                // cancellation through the token, and leads to the default response.
                try
                {
                    // Make API call
                    MoneyTransferSmartDefaultRequestDto smartDefaultRequestDto =
                        new MoneyTransferSmartDefaultRequestAdapter().Adapt(request);

                    MoneyTransferSmartDefaultResponseDto smartDefaultResponseDto =
                        await _moneyTransferApi.GetSmartDefaultAsync(smartDefaultRequestDto, cancellationToken)
                                              .ConfigureAwait(false);

                    // Adapt response
                    smartDefaultResponse =
                        new MoneyTransferSmartDefaultResponseAdapter().Adapt(smartDefaultResponseDto);
                }
                catch
                {
                    smartDefaultResponse = null;
                }
            }

            // Fallback used when the feature is disabled, the call failed, or the adapter returned
            // null: an amount of 25 in "AED" with type "Send".
            return smartDefaultResponse ?? new MoneyTransferSmartDefaultResponse
            {
                Amount = new TransactionAmount
                {
                    Amount = 25m,
                    Currency = "AED"
                },
                Type = "Send"
            };
        }

        /// <summary>
        /// Get repeat transfers.
        /// </summary>
        /// <returns>List of repeat transfers.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="forceRefresh">If set to <c>true</c> force refresh.</param>
        /// <param name="cardBalance">Card balance needed for repeat transfers.</param>
        public async Task<IReadOnlyList<RepeatTransfer>> GetRepeatTransfersAsync(bool forceRefresh,
            decimal cardBalance, CancellationToken cancellationToken)
        {
            // The cached list is read on every call, even when forceRefresh is true.
            var cacheAdapter = new RepeatTransferCacheAdapter(_jsonSerializer);
            IReadOnlyList<RepeatTransferCache> cachedRepeatTransfers =
                await _cacheService.GetAllAsync<RepeatTransferCache>().ConfigureAwait(false);

            IReadOnlyList<RepeatTransfer> repeatTransfers = cacheAdapter.Adapt(cachedRepeatTransfers);

            // cardBalance is used only when the API is called. A cache hit returns the stored
            // transfers whatever balance is passed now, so callers must force a refresh when the
            // balance matters.
            if (forceRefresh || !repeatTransfers.Any())
            {
                IReadOnlyList<RepeatTransferDto> apiResponse =
                    await _moneyTransferApi.GetRepeatTransfersAsync(cardBalance, cancellationToken)
                                            .ConfigureAwait(false);

                repeatTransfers = new RepeatTransferAdapter().Adapt(apiResponse);

                // Stores the freshly adapted list for later non-forced calls.
                await _cacheService.InsertAsync(cacheAdapter.Adapt(repeatTransfers)).ConfigureAwait(false);
            }

            return repeatTransfers;
        }

        public async Task<SpinTheWheelFakeDoor> GetSpinTheWheelFakeDoorDataAsync(CancellationToken cancellationToken)
        {
            // Not cached; each call fetches and adapts the data again.
            var spinTheWheelFakeDoorDto = await _moneyTransferApi.GetSpinTheWheelFakeDoorDataAsync(cancellationToken)
                                                                 .ConfigureAwait(false);

            return new SpinTheWheelFakeDoorAdapter().Adapt(spinTheWheelFakeDoorDto);
        }

        public async Task<WinGoldFakeDoor> GetWinGoldFakeDoorDataAsync(CancellationToken cancellationToken)
        {
            // Same direct fetch-and-adapt pattern, with no caching and no user id.
            var winGoldFakeDoorDto = await _moneyTransferApi.GetWinGoldFakeDoorDataAsync(cancellationToken)
                                                            .ConfigureAwait(false);

            return new WinGoldFakeDoorAdapter().Adapt(winGoldFakeDoorDto);
        }

        public async Task<GoldIncentiveTicketInfo> GetGoldIncentiveTicketInfoAsync(CancellationToken cancellationToken)
        {
            // Each call makes a fresh API request.
            var goldIncentiveTicketInfoDto = await _moneyTransferApi.GetGoldIncentiveTicketInfoAsync(cancellationToken)
                                                                    .ConfigureAwait(false);

            return new GoldIncentiveTicketInfoAdapter().Adapt(goldIncentiveTicketInfoDto);
        }

        public async Task<GoldIncentiveDetails> GetGoldIncentiveDetailsAsync(CancellationToken cancellationToken)
        {
            // Fetched every time, with no cache and no force-refresh flag.
            var goldIncentiveDetailsDto = await _moneyTransferApi.GetGoldIncentiveDetailsAsync(cancellationToken)
                                                                 .ConfigureAwait(false);

            return new GoldIncentiveDetailsAdapter().Adapt(goldIncentiveDetailsDto);
        }

        public async Task<MoneyTransferRateComparisonDetails> GetMoneyTransferRateComparisonDetailsAsync(CancellationToken cancellationToken)
        {
            // Each call makes a fresh API request with no local cache.
            var rateComparisonDto = await _moneyTransferApi.GetMoneyTransferRateComparisonAsync(cancellationToken)
                                                           .ConfigureAwait(false);

            return new MoneyTransferRateComparisonAdapter().Adapt(rateComparisonDto);
        }
    }
}
