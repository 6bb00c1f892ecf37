/*
 * Fetches the online purchase spend policy from the API as a model and forwards a status update
 * request that carries no payload.
 */
using BelteZo.Api.Adapters.OnlinePurchaseLimits;
using BelteZo.Api.Api.SpendPolicies;
using BelteZo.Models.SpendPolicies;
namespace BelteZo.Core.Services.SpendPolicies;
public class OnlinePurchaseLimitsService(IOnlinePurchaseLimitsApi onlinePurchaseLimits) : IOnlinePurchaseLimitsService
{
    private readonly IOnlinePurchaseLimitsApi _onlinePurchaseLimitsApi = onlinePurchaseLimits;
    
    public async Task<SpendPolicy> GetPolicyAsync(CancellationToken cancellationToken)
    {
        var policyDto = await _onlinePurchaseLimitsApi.GetPolicyAsync(cancellationToken).ConfigureAwait(false);
        var adapter = new SpendPolicyAdapter();
        return adapter.Adapt(policyDto);
    }

    /// <summary>
    /// Nothing is passed in or returned, so any change of status depends entirely on the API side.
    /// </summary>
    public async Task UpdateStatusAsync(CancellationToken cancellationToken)
    {
        await _onlinePurchaseLimitsApi.UpdateStatusAsync(cancellationToken).ConfigureAwait(false);   
    }
}
