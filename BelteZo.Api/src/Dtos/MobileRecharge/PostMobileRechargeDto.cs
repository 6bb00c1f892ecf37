/*
 * Body holding a single code string for posting a recharge.
 */
namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class PostMobileRechargeDto
    {
        public string Code
        {
            get; set;
        }
    }
}
