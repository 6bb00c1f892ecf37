/*
 * Eligibility check request that adds no members to BaseRequestDto and exists only as a distinct
 * type.
 */
using BelteZo.Api.Base;

namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class MobileRechargeEligibilityRequestDto : BaseRequestDto
    {
    }
}
