/*
 * Maps a promotion DTO to its model, which carries only the promotion image URL.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge.Promotions;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargePromotionAdapter : AdapterBase<MobileRechargePromotionDto, MobileRechargePromotion>
    {
        public override MobileRechargePromotion Adapt(MobileRechargePromotionDto dto)
        {
            // A null DTO returns default rather than a promotion with no image URL.
            if (dto == null) return default;
            return new MobileRechargePromotion
            {
                PromotionImageUrl = dto.PromotionImageUrl,
            };
        }
    }
}
