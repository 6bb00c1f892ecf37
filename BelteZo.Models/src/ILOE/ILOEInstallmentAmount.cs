namespace BelteZo.Models.ILOE
{
    /// <summary>
    /// An installment amount. It uses float, unlike the decimal amounts in ILOEPaymentOption, so
    /// values may not be exact.
    /// </summary>
    public class ILOEInstallmentAmount
    {
        /// <summary>
        /// Gets or sets the amount.
        /// </summary>
        /// <value>The amount.</value>
        public float   Amount { get; set; }

        /// <summary>
        /// Gets or sets the currency.
        /// </summary>
        /// <value>The currency.</value>
        public string Currency { get; set; }
    }
}
