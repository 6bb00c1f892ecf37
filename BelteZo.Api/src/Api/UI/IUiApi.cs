/*
 * Fetches details for security SMS awareness and for the security SMS migration video. Neither
 * call takes input besides the token.
 */
using BelteZo.Api.Dtos.Subscriptions;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.UI
{
    public interface IUiApi
    {
        Task<SecuritySmsAwarenessDetailsDto> GetSecuritySMSAwarenessDetailsAsync(
            CancellationToken cancellationToken);

        Task<SecuritySmsMigrationVideoDetailsDto> GetSecuritySMSMigrationVideoDetailsAsync(
            CancellationToken cancellationToken);
    }
}
