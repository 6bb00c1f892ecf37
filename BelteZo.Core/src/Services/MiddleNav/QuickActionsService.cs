/*
 * Loads dashboard sections either straight from the quick-actions API or from secure storage under
 * the "DashboardSections" key, falling back to the API when nothing is stored. It then links the
 * "T" and "S" subscription entries, sends subscription flags to the event tracking manager as
 * user-profile properties, and writes the subscriptions to the cache service. Whatever was loaded
 * is stored back into secure storage in a finally block, so the stored copy is written even when
 * subscription processing throws.
 */
using BelteZo.Api.Adapters.Dashboard;
using BelteZo.Api.Api.MiddleNav;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using BelteZo.Base.Services.Monitoring;
using BelteZo.Base.Services.Serialization;
using BelteZo.Models.Api.Subscriptions;
using BelteZo.Models.Dashboard;
using BelteZo.Repository.Cache;
using BelteZo.Repository.CacheManagement.Adapters;
using BelteZo.Repository.CacheManagement.Tables;
namespace BelteZo.Core.Services.MiddleNav;
public class QuickActionsService(IQuickActionsApi quickActionsApi, ISecureStorage secureStorage, ICacheService cacheService, IJsonSerializer jsonSerializer,
    IEventTrackingManager eventTrackingManager) : IQuickActionsService
{
    private readonly IQuickActionsApi _quickActionsApi = quickActionsApi;
    private readonly ISecureStorage _secureStorage = secureStorage;
    private readonly ICacheService _cacheService = cacheService;
    private readonly IJsonSerializer _jsonSerializer = jsonSerializer;
    private readonly IEventTrackingManager _eventTrackingManager = eventTrackingManager;

    /// <summary>
    /// When forceRefresh is true, the API is always called; when it is false, the stored copy is
    /// reused until a forced refresh replaces it.
    /// </summary>
    public async Task<DashboardSections> GetDashboardSectionsAsync(CancellationToken cancellationToken, bool forceRefresh)
    {
        DashboardSections result;
        if (forceRefresh)
        {
            var dashboardSectionsDto = await _quickActionsApi.GetDashboardSectionsAsync(cancellationToken);
            var adapter = new DashboardSectionsAdapter();
            result = adapter.Adapt(dashboardSectionsDto);
        }
        else
        {
            result = await _secureStorage.GetAsync<DashboardSections>("DashboardSections").ConfigureAwait(false);
            if (result is null)
            {
                var dashboardSectionsDto = await _quickActionsApi.GetDashboardSectionsAsync(cancellationToken);
                var adapter = new DashboardSectionsAdapter();
                result = adapter.Adapt(dashboardSectionsDto);
            }
        }

        // Any exception from the subscription steps is reported through ErrorAsync and swallowed,
        // so the caller still receives the dashboard.
        try
        {
            var subscriptions = result?.SubscriptionsResponse?.Subscriptions;
            if (subscriptions.Any())
            {
                foreach (var item in subscriptions)
                {
                    if (item is not null)
                    {
                        // "T" and "S" take each other's active state; when the partner code is
                        // missing the flag is set to false.
                        if (item.Code.EqualsCI("T"))
                            item.CanUpgradeFromChild = subscriptions.First(s => s.Code.EqualsCI("S"))?.IsActive ?? false;
                        else if (item.Code.EqualsCI("S"))
                            item.IsActiveInParent = subscriptions.First(s => s.Code.EqualsCI("T"))?.IsActive ?? false;
                    }
                }

                // Runs after the T/S cross-links are set, because the flags it sends combine
                // IsActive with IsActiveInParent.
                await UpdateUserSubscriptionsInEvvaDorAsync(subscriptions);

                result.SubscriptionsResponse.Subscriptions = subscriptions;
                var cacheAdapter = new SubscriptionCacheAdapter(_jsonSerializer);
                // Subscriptions are cached only when the list has entries; an empty list leaves
                // the cache as it was.
                await _cacheService.InsertAsync(cacheAdapter.Adapt(subscriptions)).ConfigureAwait(false);
            }
        }
        catch (Exception exc)
        {
            await _eventTrackingManager.ErrorAsync(exc);
        }
        finally
        {
            // Runs even after an exception, so a result fetched from the API is persisted for the
            // next non-forced call.
            await _secureStorage.SetAsync("DashboardSections", result).ConfigureAwait(false);
        }

        return result;
    }

    /// <summary>
    /// Maps the codes T, S and BE to named user-profile properties whose value is "True" when the
    /// entry or its parent is active. For example, S with IsActive false and IsActiveInParent true
    /// sends SalaryAlertsSubscription = "True". Other codes are ignored, and nothing is sent when
    /// none match. A second entry with the same code makes Dictionary.Add throw.
    /// </summary>
    private async Task UpdateUserSubscriptionsInEvvaDorAsync(IReadOnlyList<Subscription> subscriptions)
    {
        var userProfileProperties = new Dictionary<string, string>();
        if (subscriptions.Any())
        {
            foreach (var item in subscriptions)
            {
                if (item.Code.EqualsCI("T"))
                    userProfileProperties.Add("SecurityAlertsSubscription", (item.IsActive || item.IsActiveInParent).ToString());
                else if (item.Code.EqualsCI("S"))
                    userProfileProperties.Add("SalaryAlertsSubscription", (item.IsActive || item.IsActiveInParent).ToString());
                else if (item.Code.EqualsCI("BE"))
                    userProfileProperties.Add("BalanceEnquirySubscription", (item.IsActive || item.IsActiveInParent).ToString());
            }
        }

        if (userProfileProperties.Any())
            await _eventTrackingManager?.UpdateUserProfileAsync(userProfileProperties);
    }

}
