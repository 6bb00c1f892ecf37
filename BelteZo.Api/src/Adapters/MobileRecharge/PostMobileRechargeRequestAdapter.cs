/*
 * Builds the request DTO for posting a recharge from the model, copying the beneficiary id,
 * product code, referral code and auto-renewal flag.
 */
using BelteZo.Api.Base;
using BelteZo.Api.Dtos.MobileRecharge;
using BelteZo.Models.MobileRecharge;

namespace BelteZo.Api.Adapters.MobileRecharge
{
    public class PostMobileRechargeRequestAdapter : AdapterBase<PostMobileRechargeRequestDto, PostMobileRechargeRequest>
    {
        /// <summary>
        /// This override goes from model to DTO, although the base type names the DTO first.
        /// </summary>
        public override PostMobileRechargeRequestDto Adapt(PostMobileRechargeRequest model)
        {
            // A null model returns default, so no request DTO is produced.
            if (model == null) return default;
            return new PostMobileRechargeRequestDto
            {
                BeneficiaryId = model.BeneficiaryId,
                ProductCode = model.ProductCode,
                ReferralCode = model.ReferralCode,
                IsAutoRenewalEnabled = model.IsAutoRenewalEnabled,
            };
        }
    }
}
