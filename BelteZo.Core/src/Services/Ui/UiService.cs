/*
 * Fetches the content for the two security SMS screens from the UI API and adapts each response
 * DTO into its model, with no caching or error handling of its own.
 */
using BelteZo.Api.Adapters;
using BelteZo.Api.Api.UI;
using BelteZo.Api.Base;
using BelteZo.Models.Api.Subscriptions;
using System.Threading;
using System.Threading.Tasks;

namespace BelteZo.Core.Services.Ui
{
    public class UiService : IUiService
    {
        private readonly IUiApi _uiApi;

        public UiService(IUiApi uiApi)
        {
            _uiApi = uiApi;
        }

        public async Task<SecuritySmsAwarenessDetails> GetSecuritySMSAwarenessDetailsAsync(CancellationToken cancellationToken)
        {
            // Any exception from the API call reaches the caller, since the adapter runs only on a
            // returned response.
            var response = await _uiApi.GetSecuritySMSAwarenessDetailsAsync(cancellationToken);

            return new SecuritySMSAwarenessDetailsAdapter().Adapt(response);
        }

        public async Task<SecuritySmsMigrationVideoDetails> GetSecuritySMSMigrationVideoDetailsAsync(CancellationToken cancellationToken)
        {
            var response = await _uiApi.GetSecuritySMSMigrationVideoDetailsAsync(cancellationToken);

            return new SecuritySMSMigrationVideoDetailsAdapter().Adapt(response);
        }
    }
}
