namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// A discount offered on a recharge. It holds a reduced amount and, separately, a reduced fee,
    /// so either one can be discounted on its own.
    /// </summary>
    public class MobileRechargeDiscount
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the logo url.
        /// </summary>
        /// <value>The logo url.</value>
        public string LogoUrl { get; set; }

        /// <summary>
        /// Gets or sets the discounted amount.
        /// </summary>
        /// <value>The discounted amount.</value>
        public Api.TransactionAmount DiscountedAmount { get; set; }

        /// <summary>
        /// Gets or sets the discounted fee amount.
        /// </summary>
        /// <value>The discounted fee amount.</value>
        public Api.TransactionAmount DiscountedFeeAmount { get; set; }
    }
}
