/*
 * Reports connectivity from Xamarin.Essentials and returns true only for NetworkAccess.Internet;
 * the cancellation token is not consulted.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Helpers;
using Xamarin.Essentials;

namespace BelteZo.Base.Essentials
{
    public class ConnectivityService : IConnectivityService
    {
        public async Task<bool> HasInternetConnectionAsync(CancellationToken cancellationToken)
        {
            // Local, ConstrainedInternet, None and Unknown all give false.
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }
    }
}
