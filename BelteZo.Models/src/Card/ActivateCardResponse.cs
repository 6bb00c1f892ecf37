namespace BelteZo.Models.Card
{
    /// <summary>
    /// Result of a card activation request.
    /// </summary>
    public class ActivateCardResponse
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is activated.
        /// </summary>
        /// <value><c>true</c> if this instance is activated; otherwise, <c>false</c>.</value>
        public bool IsActivated { get; set; }
    }
}
