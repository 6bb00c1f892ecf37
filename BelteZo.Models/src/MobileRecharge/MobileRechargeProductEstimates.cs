namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// Estimated amounts for a product before purchase: the fee charged, the amount received and
    /// the total sent.
    /// </summary>
    public class MobileRechargeProductEstimates
    {
        /// <summary>
        /// Gets or sets the customer fee.
        /// </summary>
        /// <value>The customer fee.</value>
        public Api.TransactionAmount CustomerFee { get; set; }

        /// <summary>
        /// Gets or sets the receive amount.
        /// </summary>
        /// <value>The receive amount.</value>
        public Api.TransactionAmount ReceiveAmount { get; set; }

        /// <summary>
        /// Gets or sets the total send amount.
        /// </summary>
        /// <value>The total send amount.</value>
        public Api.TransactionAmount TotalSendAmount { get; set; }

    }
}
