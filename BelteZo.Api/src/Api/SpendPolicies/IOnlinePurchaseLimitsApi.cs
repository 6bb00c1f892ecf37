/*
 * Reads the online purchase spend policy and updates its status. The update takes no value, only a
 * token.
 */
using System.Threading;
using System.Threading.Tasks;
using BelteZo.Api.Dtos.SpendPolicies;

namespace BelteZo.Api.Api.SpendPolicies
{
    public interface IOnlinePurchaseLimitsApi
    {
        Task<SpendPolicyDto> GetPolicyAsync(CancellationToken cancellationToken);

        Task UpdateStatusAsync(CancellationToken cancellationToken);
    }
}
