namespace BelteZo.Models.CardRenewal
{
    /// <summary>
    /// Class CardRenewalInfo.
    /// </summary>
    public class CardRenewalInfo
    {
        /// <summary>
        /// Gets or sets the dashboard information card.
        /// </summary>
        /// <value>The dashboard information card.</value>
        public DashboardInfoCard DashboardInfoCard { get; set; }

        /// <summary>
        /// Gets or sets the card delivery details and faqs.
        /// </summary>
        /// <value>The card delivery details and faqs.</value>
        public CardDeliveryDetailsAndFAQs CardDeliveryAndFAQs { get; set; }

    }
}
