/*
 * Wraps the statement API for the signed-in user. Fee lookups are keyed by the corporate id from
 * the cached user profile, and card statement requests are stamped with the cached user id. A
 * successful statement request switches off the card balance and card transaction caches held in
 * Globals.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Adapters.Card;
using BelteZo.Api.Api.Statement;
using BelteZo.Base.Services.Helpers;
using BelteZo.Core.Services.Statement;
using BelteZo.Models.Api;
using BelteZo.Repository.Users;

#endregion

namespace BelteZo.Core.Services
{
    public class StatementService : IStatementService
    {
        private IStatementApi _statementApi;
        private IUsersRepository _usersRepository;

        public StatementService(
            IStatementApi statementApi,
            IUsersRepository usersRepository)
        {
            _statementApi = statementApi;
            _usersRepository = usersRepository;
        }

        public async Task<IReadOnlyList<StatementFee>> GetStatementFees(CancellationToken cancellationToken)
        {
            // The profile comes from the repository rather than the API, so the corporate id is
            // whatever was last cached.
            UserProfile userProfile = await _usersRepository.GetUserProfileAsync(cancellationToken).ConfigureAwait(false);
            var dto = await _statementApi.GetStatementFeesAsync(userProfile.CorporateId, cancellationToken).ConfigureAwait(false);
            return new StatementFeeAdapter().Adapt(dto);
        }

        public async Task RequestCardStatementAsync(CardStatementRequest request, CancellationToken cancellationToken)
        {
            var dto = new CardStatementRequestAdapter().Adapt(request);
            dto.UserId = await _usersRepository.GetUserIdAsync(cancellationToken).ConfigureAwait(false);
            await _statementApi.RequestCardStatementAsync(dto, cancellationToken).ConfigureAwait(false);
            // These flags are cleared only after the request returns without error. While they
            // stay false, the UsersService balance and transaction reads bypass their caches and
            // go to the API.
            Globals.IsCardBalanceCacheEnabled = false;
            Globals.IsCardTransactionsCacheEnabled = false;
        }
    }
}
