namespace BelteZo.Models.ILOE
{
    /// <summary>
    /// Pay-now button state for one installment: its label and whether it is enabled.
    /// </summary>
    public class ILOEPayNow
    {
        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled { get; set; }
    }
}
