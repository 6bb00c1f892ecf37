/*
 * Recharge purchase request that extends BaseRequestDto with the beneficiary, the product, an
 * optional referral code and the auto-renewal choice.
 */
using BelteZo.Api.Base;
using Newtonsoft.Json;

namespace BelteZo.Api.Dtos.MobileRecharge
{
    public class PostMobileRechargeRequestDto : BaseRequestDto
    {
        [JsonProperty("beneficiaryId")]
        public string BeneficiaryId
        {
            get; set;
        }

        [JsonProperty("productCode")]
        public string ProductCode
        {
            get; set;
        }

        [JsonProperty("referralCode")]
        public string ReferralCode {
            get;set;
        }

        /// <summary>
        /// Defaults to false, so auto-renewal stays off unless the key is sent as true.
        /// </summary>
        [JsonProperty("isAutoRenewalEnabled")]
        public bool IsAutoRenewalEnabled {
            get;set;
        }
    }
}
