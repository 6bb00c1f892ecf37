using BelteZo.Models.Api;
using BelteZo.Models.Api.Products;

namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// Full breakdown of a recharge as shown for confirmation. DiscountedAmount is a whole discount
    /// object rather than an amount. AutoRenewalDetails carries the renewal offer for the chosen
    /// product.
    /// </summary>
    public class MobileRechargeTransactionDetails
    {
        /// <summary>
        /// Gets or sets the send amount.
        /// </summary>
        /// <value>The send amount.</value>
        public TransactionAmount SendAmount { get; set; }

        /// <summary>
        /// Gets or sets the fee amount.
        /// </summary>
        /// <value>The fee amount.</value>
        public TransactionAmount FeeAmount { get; set; }

        /// <summary>
        /// Gets or sets the receive amount.
        /// </summary>
        /// <value>The receive amount.</value>
        public TransactionAmount ReceiveAmount { get; set; }

        /// <summary>
        /// Gets or sets the total amount.
        /// </summary>
        /// <value>The total amount.</value>
        public TransactionAmount TotalAmount { get; set; }

        /// <summary>
        /// Gets or sets the discounted amount.
        /// </summary>
        /// <value>The discounted amount.</value>
        public MobileRechargeDiscount DiscountedAmount { get; set; }

        /// <summary>
        /// Gets or sets the selected product.
        /// </summary>
        /// <value>The selected product.</value>
        public MobileRechargeProduct SelectedProduct { get; set; }

        /// <summary>
        /// Gets or sets the auto renewal details.
        /// </summary>
        /// <value>The auto renewal details.</value>
        public MobileRechargeAutoRenewalDetails AutoRenewalDetails { get; set; }
    }
}
