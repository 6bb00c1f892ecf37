/*
 * Outcome of a recharge purchase: status, a PIN string, remarks and a customer care number, all
 * plain strings.
 */
namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class PostMobileRechargeResponseDto
    {
        public string Status
        {
            get; set;
        }

        public string PinNumber
        {
            get; set;
        }

        public string Remarks
        {
            get; set;
        }

        public string CustomerCareNumber
        {
            get; set;
        }
    }
}
