/*
 * Models an expiring-card details screen as one delivery-details card plus a list of FAQ entries
 * with title, description and icon URL.
 */
using System.Collections.Generic;

namespace BelteZo.Api.Dtos.CardRenewal
{
    public class ExpiringCardDetailsScreenDto
    {
        public ExpiringCardDeliveryDetailsDto TopInfoCardWithBottomStrip { get; set; }
        public List<FAQDExpiringCardRenewalFAQDto> FAQs { get; set; }
    }

    public class FAQDExpiringCardRenewalFAQDto
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string IconUrl { get; set; }
    }
}
