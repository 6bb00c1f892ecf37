/*
 * Declares an asynchronous, cancellable check that reports whether an internet connection is
 * available.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Base.Services.Essentials
{
    public interface IConnectivityService
    {
        Task<bool> HasInternetConnectionAsync(CancellationToken cancellationToken);
    }
}
