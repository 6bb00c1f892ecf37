/*
 * Declares reading a nullable SpendPolicy and updating its status. UpdateStatusAsync takes no
 * argument besides the CancellationToken.
 */
using BelteZo.Models.SpendPolicies;

namespace BelteZo.Core.Services.SpendPolicies
{
    public interface IOnlinePurchaseLimitsService
    {
        Task<SpendPolicy?> GetPolicyAsync(CancellationToken cancellationToken);

        Task UpdateStatusAsync(CancellationToken cancellationToken);
    }
}
