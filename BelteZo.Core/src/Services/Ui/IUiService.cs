/*
 * Declares fetching security SMS awareness details and migration video details. Both results are
 * nullable, so callers must handle null.
 */
using BelteZo.Models.Api.Subscriptions;
namespace BelteZo.Core.Services.Ui
{
    public interface IUiService
    {
        Task<SecuritySmsAwarenessDetails?> GetSecuritySMSAwarenessDetailsAsync(CancellationToken cancellationToken);

        Task<SecuritySmsMigrationVideoDetails?> GetSecuritySMSMigrationVideoDetailsAsync(CancellationToken cancellationToken);
    }
}
