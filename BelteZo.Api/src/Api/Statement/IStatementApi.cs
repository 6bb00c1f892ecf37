/*
 * Lists statement fees for a corporate id and requests a card statement. The request returns
 * nothing beyond task completion.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos;
using BelteZo.Api.Dtos.Card;

namespace BelteZo.Api.Api.Statement
{
    public interface IStatementApi
    {
        Task<IReadOnlyList<StatementFeeDto>> GetStatementFeesAsync(string corporateId, CancellationToken cancellationToken);

        Task RequestCardStatementAsync(CardStatementRequestDto request, CancellationToken cancellationToken);
    }
}
