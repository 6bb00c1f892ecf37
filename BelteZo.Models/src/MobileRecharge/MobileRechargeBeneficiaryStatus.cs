namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// The only flag returned when checking a recharge beneficiary. True means the beneficiary
    /// record needs updating before it is used.
    /// </summary>
    public class MobileRechargeBeneficiaryStatus
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is beneficiary update required.
        /// </summary>
        /// <value><c>true</c> if this instance is beneficiary update required; otherwise, <c>false</c>.</value>
        public bool IsBeneficiaryUpdateRequired { get; set; }
    }
}
