/*
 * Declares a single call that fetches the dashboard sections as a DashboardSectionsDto.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.Dashboard;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.MiddleNav
{
    public interface IQuickActionsApi
    {
        Task<DashboardSectionsDto> GetDashboardSectionsAsync(CancellationToken cancelationToken);
    }
}
