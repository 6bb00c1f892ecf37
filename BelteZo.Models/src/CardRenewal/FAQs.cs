namespace BelteZo.Models.CardRenewal
{
    /// <summary>
    /// One FAQ entry. Title holds the question and Description holds the answer.
    /// </summary>
    public class FAQs
    {
        /// <summary>
        /// Gets or sets the question.
        /// </summary>
        /// <value>The question.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the answer.
        /// </summary>
        /// <value>The answer.</value>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the icon URL.
        /// </summary>
        /// <value>The icon URL.</value>
        public string IconUrl { get; set; }
    }
}
