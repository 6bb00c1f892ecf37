using BelteZo.Models.Attributes;

namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// Result of a recharge. Preserve keeps all members, since they are only set by deserialization
    /// and would otherwise look unused.
    /// </summary>
    [Preserve(AllMembers = true)]
    public class PostMobileRecharge
    {
        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets the pin number.
        /// </summary>
        /// <value>The pin number.</value>
        public string PinNumber { get; set; }

        /// <summary>
        /// Gets or sets the remarks.
        /// </summary>
        /// <value>The remarks.</value>
        public string Remarks { get; set; }

        /// <summary>
        /// Gets or sets the customer care number.
        /// </summary>
        /// <value>The customer care number.</value>
        public string CustomerCareNumber { get; set; }
    }
}
