namespace BelteZo.Models.ILOE.ILOEOld
{
    /// <summary>
    /// Older auto-payment request. It uses a string SubscriptionId, unlike ILOEAutoPaymentRequest.
    /// </summary>
    public class ILOEOldAutoPaymentRequest
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto payment enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is auto payment enabled; otherwise, <c>false</c>.</value>
        public bool IsAutoPaymentEnabled { get; set; }

        /// <summary>
        /// Gets or sets the subscription identifier.
        /// </summary>
        /// <value>The subscription identifier.</value>
        public string SubscriptionId { get; set; }
    }
}
