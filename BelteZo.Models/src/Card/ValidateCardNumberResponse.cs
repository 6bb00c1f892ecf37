namespace BelteZo.Models.Card
{
    /// <summary>
    /// Whether a card number is valid.
    /// </summary>
    public class ValidateCardNumberResponse
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
        public bool IsValid { get; set; }
    }
}
