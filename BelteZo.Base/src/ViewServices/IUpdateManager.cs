/*
 * A single cancellable query that reports the app's update requirement as an AppVersionStatus.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;

namespace BelteZo.Base.ViewServices
{
    public interface IUpdateManager
    {
        Task<AppVersionStatus> IsAppUpdateRequiredAsync(CancellationToken cancellationToken);
    }
}
