/*
 * Declares fetching DashboardSections. forceRefresh is required and comes after the
 * CancellationToken.
 */
using BelteZo.Models.Dashboard;

namespace BelteZo.Core.Services.MiddleNav
{
    public interface IQuickActionsService
    {
        Task<DashboardSections> GetDashboardSectionsAsync(CancellationToken cancellationToken, bool forceRefresh);
    }
}
