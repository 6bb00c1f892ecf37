using BelteZo.Models.Attributes;
using System.Collections.Generic;

namespace BelteZo.Models.CardRenewal
{
    /// <summary>
    /// Delivery details and FAQs shown together.
    /// </summary>
    public class CardDeliveryDetailsAndFAQs
    {
        /// <summary>
        /// Gets or sets the delivery details.
        /// </summary>
        /// <value>The delivery details.</value>
        public CardDeliveryDetails DeliveryDetails { get; set; }

        /// <summary>
        /// Gets or sets the faqs.
        /// </summary>
        /// <value>The faqs.</value>
        public IReadOnlyList<FAQs> FAQs { get; set; }
    }
}
