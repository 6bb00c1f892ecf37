namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// Holds only the promotion's image URL.
    /// </summary>
    public class MobileRechargePromotion
    {
        /// <summary>
        /// Gets or sets the promotion image url.
        /// </summary>
        /// <value>The promotion image url.</value>
        public string PromotionImageUrl { get; set; }
    }
}
