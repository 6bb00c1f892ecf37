/*
 * Builds the dashboard sections model from its DTO by passing the quick action part and the
 * subscriptions part to two separate adapters. One of them comes from the MiddleNav adapters
 * namespace, and their results are collected into the model.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Dashboard;
using BelteZoModel = BelteZo.Models.Dashboard.DashboardSections;

namespace BelteZo.Api.Adapters.Dashboard;

public class DashboardSectionsAdapter: AdapterBase<DashboardSectionsDto, BelteZoModel>
{
    public override BelteZoModel? Adapt(DashboardSectionsDto? dto)
    {
        if (dto is null)
        {
            return default;
        }

        return new BelteZoModel
               {
           QuickActionResponse = new BelteZo.Api.Adapters.MiddleNav.QuickActionResponseAdapter().Adapt(dto.QuickActionResponseDto),
           SubscriptionsResponse = new SubscriptionResponseAdapter().Adapt(dto.SubscriptionsResponseDto),
               };
    }
}
