/*
 * Single entry point for deep links; the token defaults to default and the fallback behaviour
 * defaults to null.
 */
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.DeepLinking
{
    public interface IDeepLinkingService
    {
        Task HandleDeepLinkAsync(string deepLink, CancellationToken cancellationToken = default, DeepLinkFallbackBehaviour deepLinkFallbackBehaviour = null);
    }
}
