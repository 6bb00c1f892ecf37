/*
 * Builds a SpendPolicy model from its DTO, copying IsActive and converting the nested limit with
 * SpendLimitAdapter.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SpendPolicies;
using BelteZo.Models.SpendPolicies;

namespace BelteZo.Api.Adapters.OnlinePurchaseLimits
{
    public class SpendPolicyAdapter : AdapterBase<SpendPolicyDto, SpendPolicy>
    {
        public override SpendPolicy Adapt(SpendPolicyDto dto)
        {
            if (dto == null)
            {
                return null;
            }

            // A null dto.Limit leaves Limit null, because SpendLimitAdapter returns null for null
            // input.
            return new SpendPolicy
            {
                IsActive = dto.IsActive,
                Limit = new SpendLimitAdapter().Adapt(dto.Limit)
            };
        }
    }
}
