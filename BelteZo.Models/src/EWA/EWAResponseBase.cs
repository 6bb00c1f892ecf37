namespace BelteZo.Models.EWA
{
    /// <summary>
    /// Common advance response fields, including a receipt URL.
    /// </summary>
    public class EWAResponseBase
    {
        /// <summary>
        /// Gets or sets the response code.
        /// </summary>
        /// <value>The response code.</value>
        public string ResponseCode { get; set; }

        /// <summary>
        /// Gets or sets the response description.
        /// </summary>
        /// <value>The response description.</value>
        public string ResponseDescription { get; set; }

        /// <summary>
        /// Gets or sets the receipt URL.
        /// </summary>
        /// <value>The receipt URL.</value>
        public string ReceiptUrl { get; set; }
    }
}
