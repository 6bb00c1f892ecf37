/*
 * Exposes the statement module's authenticated endpoints as two calls. A GET returns the fee list
 * for one corporate ID, and a POST sends a CardStatementRequestDto as JSON to request a card
 * statement. Both URLs hang off the inherited UrlBase, and neither method checks its arguments
 * before the request.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

using BelteZo.Api.Base;
using BelteZo.Api.Client;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.Card;
using BelteZo.Base.Services.Essentials;
using BelteZo.Base.Services.Serialization;
using BelteZo.Base.Services.Token;

namespace BelteZo.Api.Api.Statement
{
    public sealed class StatementApi : ApiBase, IStatementApi
    {
        protected internal override string Module => "statement";

        public StatementApi(IApiClient apiClient, ITokenManager tokenManager, ISecureStorage secureStorage, IJsonSerializer jsonSerializer) : base(apiClient, tokenManager, secureStorage, jsonSerializer)
        {

        }

        public async Task<IReadOnlyList<StatementFeeDto>> GetStatementFeesAsync(string corporateId, CancellationToken cancellationToken)
        {           
            string url = $@"{UrlBase}/fees?corporateId={corporateId}";

            // The fees are deserialized by the base GetAsync into a read-only list typed by
            // StatementFeeDto.
            return await GetAsync<IReadOnlyList<StatementFeeDto>>(url, cancellationToken, authenticate: true).ConfigureAwait(false);
        }

        public async Task RequestCardStatementAsync(CardStatementRequestDto request, CancellationToken cancellationToken)
        {
            string url = $@"{UrlBase}/generate";

            // Headers are passed as null, so no extra headers are added here, and no response body
            // is read back.
            await PostJsonAsync(url, request, headers: null, cancellationToken, authenticate: true).ConfigureAwait(false);
        }
    }
}
