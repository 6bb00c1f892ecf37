/*
 * Turns a SpendLimitDto into a SpendLimit by copying Period and Value; SpendPolicyAdapter uses it
 * for a policy's Limit.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.SpendPolicies;
using BelteZo.Models.SpendPolicies;

namespace BelteZo.Api.Adapters.OnlinePurchaseLimits
{
    public class SpendLimitAdapter : AdapterBase<SpendLimitDto, SpendLimit>
    {
        public override SpendLimit Adapt(SpendLimitDto dto)
        {
            // Null input gives a null limit, which SpendPolicyAdapter passes on as Limit.
            if (dto == null)
            {
                return null;
            }

            return new SpendLimit
            {
                Period = dto.Period,
                Value = dto.Value
            };
        }
    }
}
