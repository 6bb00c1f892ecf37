using System.Collections.Generic;

namespace BelteZo.Models.ILOE.ILOEOld
{
    /// <summary>
    /// Older subscription shape. It mirrors ILOESubscription but references ILOEOldPolicyDetails,
    /// which has string ids.
    /// </summary>
    public class ILOEOldSubscription
    {
        /// <summary>
        /// Gets or sets the status of the subscription.
        ///  SubscriptionStatus, it can be 
        ///  --NEW, RENEW_PAYMENT, RENEW_NO_PAYMENT--
        /// </summary>
        /// <value>The status of the subscription.</value>
        public string SubscriptionStatus { get; set; }


        /// <summary>
        /// Gets or sets the policy details.
        /// </summary>
        /// <value>The policy details.</value>
        public ILOEOldPolicyDetails PolicyDetails { get; set; }

        /// <summary>
        /// Gets or sets the videos list.
        /// </summary>
        /// <value>The videos list.</value>
        public IReadOnlyList<VideoDetails> VideosList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is subscribed by corporate.
        /// </summary>
        /// <value><c>true</c> if this instance is subscribed by corporate; otherwise, <c>false</c>.</value>
        public bool IsSubscribedByCorporate { get; set; }

        /// <summary>
        /// Gets or sets the retry reason.
        /// </summary>
        /// <value>The retry reason.</value>
        public string RetryReason { get; set; }
    }
}
