/*
 * Keeps the user's subscriptions in a local cache table and fetches them from the subscriptions
 * API only when that table is empty; subscribe and unsubscribe calls change them. After each read
 * or change, the same list goes to two places: a user profile update on the event tracking
 * manager, and the subscriptions held in the stored DashboardSections entry. Subscribe,
 * unsubscribe and the awareness subscription each call the API first, then switch off shared card
 * caches in Globals and mark the one cached row active or inactive. Last they run
 * RefreshActiveSubscriptionsAsync, which recomputes the links between the "T" and "S" entries and
 * writes every row back.
 */
using BelteZo.Api;
using BelteZo.Api.Adapters;
using BelteZo.Api.Adapters.ILOE;
using BelteZo.Api.Api.Subscriptions;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Dashboard;
using BelteZo.Models.ILOE;
using BelteZo.Repository.CacheManagement.Tables;
using BelteZo.Repository.Cache;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Repository.Users;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.Subscriptions
{
    public class SubscriptionsService : ISubscriptionsService
    {
        private readonly IUsersRepository _usersRepository;
        private readonly ISubscriptionsApi _subscriptionApi;
        private readonly ICacheService _cacheService;
        private readonly IJsonSerializer _jsonSerializer;
        private readonly ISecureStorage _secureStorage;
        private readonly IEventTrackingManager _eventTrackingManager;

        public SubscriptionsService(
            ISubscriptionsApi subscriptionApi,
            IUsersRepository usersRepository,
            ICacheService cacheService,
            IJsonSerializer jsonSerializer,
            ISecureStorage secureStorage,
            IEventTrackingManager eventTrackingManager)
        {
            _subscriptionApi = subscriptionApi;
            _usersRepository = usersRepository;
            _cacheService = cacheService;
            _jsonSerializer = jsonSerializer;
            _secureStorage = secureStorage;
            _eventTrackingManager = eventTrackingManager;
        }

        #region <ISubscriptionService methods>
        public async Task<IReadOnlyList<Subscription>> GetUserSubscriptionsAsync(CancellationToken cancellationToken)
        {
            // One adapter serves both directions here: it turns API results into cache rows before
            // they are inserted, and turns cached rows back into Subscription objects.
            var subscriptionCacheAdapter = new SubscriptionCacheAdapter(_jsonSerializer);
            var cache = await _cacheService.GetAllAsync<SubscriptionCache>().ConfigureAwait(false);
            IReadOnlyList<Subscription> subscriptions;

            // An empty cache table is the only trigger for a network fetch. If the API also
            // returns no subscriptions, nothing is inserted, so every later call goes to the API
            // again.
            if (cache.Any() == false)
            {
                var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
                var dtos = await _subscriptionApi.GetUserSubscriptionsAsync(userId, cancellationToken).ConfigureAwait(false);
                subscriptions = new SubscriptionAdapter().Adapt(dtos);

                if (subscriptions.Any())
                {
                    // The "T" and "S" entries are linked both ways: T learns whether S is active
                    // through CanUpgradeFromChild, and S learns whether T is active through
                    // IsActiveInParent. For example, with T active and S inactive, S ends with
                    // IsActiveInParent true and T ends with CanUpgradeFromChild false.
                    foreach (var subscription in subscriptions)
                    {
                        if (subscription.Code.EqualsCI("T")) // Veltalix Connect (BelteZo)
                        {
                            // A missing "S" entry counts as inactive.
                            subscription.CanUpgradeFromChild = subscriptions.First(s => s.Code.EqualsCI("S"))?.IsActive ?? false;
                        }
                        else if (subscription.Code.EqualsCI("S")) // Salary Alert
                        {
                            subscription.IsActiveInParent = subscriptions.First(s => s.Code.EqualsCI("T"))?.IsActive ?? false;
                        }
                    }

                    // The flags computed above are stored with the rows, so the cached branch can
                    // return them later without recomputing them.
                    await _cacheService.InsertAsync(subscriptionCacheAdapter.Adapt(subscriptions)).ConfigureAwait(false);
                }
            }
            else
            {
                // Cached rows are returned as stored, and their T/S flags are whatever the last
                // insert or refresh wrote.
                subscriptions = subscriptionCacheAdapter.Adapt(cache);
            }

            // The fetched list and the cached list both go to the profile update and the dashboard
            // copy on every call, not just after a fetch.
            await UpdateUserSubscriptionsInEvvaDorAsync(subscriptions);

            await UpdateSubscriptionsInDashboardQuickActionsCacheAsync(subscriptions).ConfigureAwait(false);
            
            return subscriptions;
        }

        public async Task SubscribeAsync(Subscription subscription, CancellationToken cancellationToken)
        {
            // A subscription covered by its parent counts as subscribed: an "S" entry whose "T"
            // entry is active has IsActiveInParent set, so no API call is made for it.
            if (subscription is null || subscription.IsActive || subscription.IsActiveInParent) // Already subscribed
            {
                return;
            }

            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);

            // The remote call comes before any local change, so if it throws, neither the Globals
            // flags nor the cache row are touched.
            await _subscriptionApi.SubscribeAsync(userId, subscription.Id, cancellationToken).ConfigureAwait(false);

            // Balance, transaction and QuavoZo caches are turned off so the next reads reflect
            // the new subscription.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;
            Globals.QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = false;

            var subscriptionCacheAdapter = new SubscriptionCacheAdapter(_jsonSerializer);

            // Only this one row is rewritten with IsActive set. The refresh that follows brings
            // the linked T/S flags on the other rows up to date, and it must run after this update
            // so it reads the new state.
            var subscriptionDb = subscriptionCacheAdapter.Adapt(subscription);
            subscriptionDb.IsActive = true;
            await _cacheService.UpdateAsync(subscriptionDb).ConfigureAwait(false);

            await RefreshActiveSubscriptionsAsync(cancellationToken).ConfigureAwait(false);
        }

        public async Task UnsubscribeAsync(Subscription subscription, CancellationToken cancellationToken)
        {
            // Only an active subscription is sent to the API. IsActiveInParent is not checked
            // here, so an "S" entry that is active only through "T" returns without a call.
            if (!subscription.IsActive) // Already unsubscribed
            {
                return;
            }

            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);

            await _subscriptionApi.UnsubscribeAsync(userId, subscription.Id, cancellationToken).ConfigureAwait(false);

            // These are the same three process-wide cache switches as in SubscribeAsync, cleared
            // only after the remote unsubscribe returns.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;
            Globals.QuavoZoGlobals.IsGetQuavoZoDetailsCacheEnabled = false;

            var subscriptionDb = new SubscriptionCacheAdapter(_jsonSerializer).Adapt(subscription);
            // The row is marked inactive before the refresh so the refresh recomputes the other
            // entry's flag from the new value; unsubscribing "T" leaves "S" with IsActiveInParent
            // false.
            subscriptionDb.IsActive = false;
            await _cacheService.UpdateAsync(subscriptionDb).ConfigureAwait(false);

            await RefreshActiveSubscriptionsAsync(cancellationToken).ConfigureAwait(false);
        }

        public async Task SubscribeByCodeAsync(string subscriptionCode, CancellationToken cancellationToken)
        {
            // This goes through GetUserSubscriptionsAsync, so a cold cache triggers an API fetch
            // and cache fill before the code is looked up.
            var subscriptions = await GetUserSubscriptionsAsync(cancellationToken).ConfigureAwait(false);
            // Null when no subscription has this code.
            var subscription = subscriptions.First(s => s.Code.EqualsCI(subscriptionCode));

            // Repeats the guard SubscribeAsync applies, so an unknown code, an active entry or one
            // active through its parent leads to no call.
            if (!(subscription is null) && !subscription.IsActive && !subscription.IsActiveInParent)
            {
                await SubscribeAsync(subscription, cancellationToken).ConfigureAwait(false);
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds the T/S link flags from the cached rows rather than from the API, then
        /// publishes the result and writes the rows back. When the cache table is empty it does
        /// nothing at all.
        /// </summary>
        private async Task RefreshActiveSubscriptionsAsync(CancellationToken cancellationToken)
        {
            var cache = await _cacheService.GetAllAsync<SubscriptionCache>().ConfigureAwait(false);

            if (cache.Any())
            {
                foreach (var subscription in cache)
                {
                    if (subscription.Code.EqualsCI("T")) // Veltalix Connect (BelteZo)
                    {
                        // The flags are set on the cache rows themselves before adapting, so both
                        // the published Subscription list and the rows inserted below carry them.
                        subscription.CanUpgradeFromChild = cache.First(s => s.Code.EqualsCI("S"))?.IsActive ?? false;
                    }
                    else if (subscription.Code.EqualsCI("S")) // Salary Alert
                    {
                        subscription.IsActiveInParent = cache.First(s => s.Code.EqualsCI("T"))?.IsActive ?? false;
                    }
                }

                var subscriptions = new SubscriptionCacheAdapter(_jsonSerializer).Adapt(cache);

                await UpdateUserSubscriptionsInEvvaDorAsync(subscriptions);

                await UpdateSubscriptionsInDashboardQuickActionsCacheAsync(subscriptions).ConfigureAwait(false);

                // The rows are written back last, after the profile and dashboard updates; they
                // are the same objects whose flags the loop changed.
                await _cacheService.InsertAsync(cache).ConfigureAwait(false);
            }
        }

        private async Task UpdateSubscriptionsInDashboardQuickActionsCacheAsync(IReadOnlyList<Subscription> subscriptions)
        {
            // When no DashboardSections snapshot is stored, there is nothing to update and no
            // snapshot is created.
            var localDashboardSections = await _secureStorage.GetAsync<DashboardSections>("DashboardSections").ConfigureAwait(false);

            if (localDashboardSections is null)
                return;

            // A snapshot without a subscriptions response gets a new one, so the list can be
            // assigned to it.
            localDashboardSections.SubscriptionsResponse ??= new Models.Subscriptions.SubscriptionsResponse();

            // The whole list replaces whatever subscriptions the snapshot held, and the snapshot
            // is then saved under the same key.
            localDashboardSections.SubscriptionsResponse.Subscriptions = subscriptions;

            await _secureStorage.SetAsync("DashboardSections", localDashboardSections).ConfigureAwait(false);
        }

        /// <summary>
        /// Turns the three known codes into profile attributes whose values are bool.ToString()
        /// output, "True" or "False". A subscription counts as on when it is active itself or
        /// through its parent, so with T active, SalaryAlertsSubscription is "True" even if S is
        /// inactive. Codes other than T, S and BE are ignored.
        /// </summary>
        private async Task UpdateUserSubscriptionsInEvvaDorAsync(IReadOnlyList<Subscription> subscriptions)
        {
            var profileUpdates = new Dictionary<string, string>();
            
            if (subscriptions.Any())
            {
                foreach (var subscription in subscriptions)
                {
                    if (subscription.Code.EqualsCI("T")) // Veltalix Connect (BelteZo)
                    {
                        // Dictionary.Add throws ArgumentException if two subscriptions in the list
                        // share one of these codes.
                        profileUpdates.Add("SecurityAlertsSubscription", (subscription.IsActive || subscription.IsActiveInParent).ToString());
                    }
                    else if (subscription.Code.EqualsCI("S")) // Salary Alert
                    {
                        profileUpdates.Add("SalaryAlertsSubscription", (subscription.IsActive || subscription.IsActiveInParent).ToString());
                    }
                    else if (subscription.Code.EqualsCI("BE")) // Balance Inquiry
                    {
                        profileUpdates.Add("BalanceEnquirySubscription", (subscription.IsActive || subscription.IsActiveInParent).ToString());
                    }
                }
            }

            // When none of the three codes is present, no profile update is sent.
            if (profileUpdates.Any())
            {
                await _eventTrackingManager?.UpdateUserProfileAsync(profileUpdates);
            }
        }

        /// <summary>
        /// Subscribes through the awareness endpoint and returns its payment result adapted to
        /// PaymentResponse. A null subscription returns null without any call, but unlike
        /// SubscribeAsync, an already active subscription is not skipped.
        /// </summary>
        public async Task<PaymentResponse> SubscribeToSMSThroughAwarenessAsync(Subscription subscription, CancellationToken cancellationToken)
        {
            if(subscription is null)
            {
                return null;
            }

            var userId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);

            var resultDto = await _subscriptionApi.SubscribeToSMSThroughAwarenessAsync(userId, subscription.Id, cancellationToken).ConfigureAwait(false);
            
            // Unlike SubscribeAsync, the QuavoZo details cache stays enabled here.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;

            // The local bookkeeping then follows SubscribeAsync: mark the row active, update it,
            // and refresh so the T/S flags and the published lists follow.
            var subscriptionCacheAdapter = new SubscriptionCacheAdapter(_jsonSerializer);
            var subscriptionDb = subscriptionCacheAdapter.Adapt(subscription);
            subscriptionDb.IsActive = true;
            await _cacheService.UpdateAsync(subscriptionDb).ConfigureAwait(false);

            await RefreshActiveSubscriptionsAsync(cancellationToken).ConfigureAwait(false);

            return new PaymentResponseAdapter().Adapt(resultDto);
        }
    }
}
