/*
 * Retrieves the dashboard sections DTO with one GET to the sections path under the inherited URL
 * base. Sending the request, handling the token and deserializing the reply are all handed to
 * ApiBase, using the dependencies passed to the constructor.
 */
using BelteZo.Api.Api;
using BelteZo.Api.Api.MiddleNav;
using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos.Dashboard;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;
using BelteZo.Localization;
using System.Threading.Tasks;

namespace BelteZo.Api.Api.MiddleNav
{
    public class QuickActionsApi : ApiBase, IQuickActionsApi
    {
        protected internal override string Module => "Dashboard";

        /// <summary>
        /// All four services go straight to ApiBase, and the class keeps no state of its own.
        /// </summary>
        public QuickActionsApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {
        }

        public async Task<DashboardSectionsDto?> GetDashboardSectionsAsync(System.Threading.CancellationToken cancellationToken)
        {
            string url = UrlBase + "/sections";
            // Sends the bearer token with this request; returns null when no sections DTO is
            // produced.
            return await GetAsync<DashboardSectionsDto>(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }
    }
}
