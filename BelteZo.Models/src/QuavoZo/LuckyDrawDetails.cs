namespace BelteZo.Models.QuavoZo
{
    /// <summary>
    /// Lucky draw ticket details. NextDrawAt is a string, not a date.
    /// </summary>
    public class LuckyDrawDetails
    {
        /// <summary>
        /// Gets or sets the ticket number.
        /// </summary>
        /// <value>The ticket number.</value>
        public string TicketNumber { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the next draw at.
        /// </summary>
        /// <value>The next draw at.</value>
        public string NextDrawAt { get; set; }       

        /// <summary>
        /// Gets or sets the prize.
        /// </summary>
        /// <value>The prize.</value>
        public string Prize { get; set; }
    }
}
