namespace BelteZo.Models.CardRenewal
{
    /// <summary>
    /// Card renewal banner on the dashboard. The lowercase showCTA controls whether CTAText is
    /// shown. Priority is a string.
    /// </summary>
    public class DashboardInfoCard
    {
        /// <summary>
        /// Gets or sets the icon URL.
        /// </summary>
        /// <value>The icon URL.</value>
        public string IconUrl { get; set; }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>The description.</value>
        public string Description { get; set; }
        /// <summary>
        /// Gets or sets a value indicating whether [show CTA].
        /// </summary>
        /// <value><c>true</c> if [show CTA]; otherwise, <c>false</c>.</value>
        public bool showCTA { get; set; }

        /// <summary>
        /// Gets or sets the button text.
        /// </summary>
        /// <value>The button text.</value>
        public string CTAText { get; set; }

        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>The priority.</value>
        public string Priority { get; set; }
    }
}
