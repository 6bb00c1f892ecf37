/*
 * Promotion entry holding only an image URL string.
 */
namespace BelteZo.Api.Dtos.MobileRecharge.Promotions
{
    public class MobileRechargePromotionDto
    {
        public string PromotionImageUrl
        {
            get; set;
        }
    }
}
