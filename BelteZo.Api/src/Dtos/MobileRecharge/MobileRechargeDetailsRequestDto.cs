/*
 * Request for one recharge's details by an int Id, while MobileRechargeDto.Id is a string.
 */
using BelteZo.Api.Base;

namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class MobileRechargeDetailsRequestDto : BaseRequestDto
    {
        public int Id
        {
            get; set;
        }
    }
}
