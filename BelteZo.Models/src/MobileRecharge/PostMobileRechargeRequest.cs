namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// Request body to buy a recharge for a saved beneficiary. IsAutoRenewalEnabled defaults to
    /// false, so renewal is only requested when it is set explicitly.
    /// </summary>
    public class PostMobileRechargeRequest
    {
        /// <summary>
        /// Gets or sets the beneficiary id.
        /// </summary>
        /// <value>The beneficiary id.</value>
        public string BeneficiaryId { get; set; }

        /// <summary>
        /// Gets or sets the product code.
        /// </summary>
        /// <value>The product code.</value>
        public string ProductCode { get; set; }

        /// <summary>
        /// Gets or sets the referral code.
        /// </summary>
        /// <value>The referral code.</value>
        public string ReferralCode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto renewal enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is auto renewal enabled; otherwise, <c>false</c>.</value>
        public bool IsAutoRenewalEnabled { get; set; }
    }
}
