/*
 * Declares listing statement fees and requesting a card statement. GetStatementFees lacks the
 * Async suffix but still returns a Task.
 */
using BelteZo.Models.Api;

namespace BelteZo.Core.Services.Statement
{
    public interface IStatementService
    {
        Task<IReadOnlyList<StatementFee>> GetStatementFees(CancellationToken cancellationToken);

        Task RequestCardStatementAsync(CardStatementRequest request, CancellationToken cancellationToken);
    }
}
