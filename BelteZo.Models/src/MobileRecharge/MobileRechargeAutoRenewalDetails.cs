using System;
using System.Collections.Generic;
using BelteZo.Models.Api;

namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// Auto-renewal offer shown for a recharge. The renewal date, validity text and videos are
    /// display data for the offer.
    /// </summary>
    public class MobileRechargeAutoRenewalDetails
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is eligible for auto-renewal.
        /// </summary>
        /// <value><c>true</c> if this instance is eligible for auto-renewal; otherwise, <c>false</c>.</value>
        public bool IsEligibleForAutoRenewal { get; set; }

        /// <summary>
        /// Gets or sets the validity in a user-friendly format. Example: 1 Month
        /// </summary>
        /// <value>The validity.</value>
        public string Validity { get; set; }

        /// <summary>
        /// Gets or sets the renewal date.
        /// </summary>
        /// <value>The renewal date.</value>
        public DateTime RenewalDate { get; set; }

        /// <summary>
        /// Gets or sets the renewal videos.
        /// </summary>
        /// <value>The renewal videos.</value>
        public IReadOnlyList<VideoDetails> RenewalVideos { get; set; }

        /// <summary>
        /// Amount + promotion
        /// </summary>
        /// <value>The total amount.</value>
        public TransactionAmount TotalAmount { get; set; }

    }
}
