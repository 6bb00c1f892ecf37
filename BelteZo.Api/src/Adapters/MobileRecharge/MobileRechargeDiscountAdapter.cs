/*
 * Copies a discount DTO's description, discounted amount, discounted fee amount, logo URL and
 * title into a discount model. MobileRechargeTransactionDetailsAdapter calls it for a
 * transaction's discount.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class MobileRechargeDiscountAdapter : AdapterBase<MobileRechargeDiscountDto, MobileRechargeDiscount>
    {
        public override MobileRechargeDiscount Adapt(MobileRechargeDiscountDto dto)
        {
            // A null DTO returns default, which the transaction-details adapter then stores as its
            // DiscountedAmount.
            if (dto == null) return default;
            return new MobileRechargeDiscount
            {
                Description = dto.Description,
                DiscountedAmount = dto.DiscountedAmount,
                DiscountedFeeAmount = dto.DiscountedFeeAmount,
                LogoUrl = dto.LogoUrl,
                Title = dto.Title,
            };
        }
    }
}
