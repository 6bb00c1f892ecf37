namespace BelteZo.Models.MobileRecharge
{
    /// <summary>
    /// A mobile operator. PhoneNumberValidationRegex is kept as a pattern string; it is not
    /// compiled here, so callers compile it when they check a number.
    /// </summary>
    public class MobileRechargeOperator
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the logo URL.
        /// </summary>
        /// <value>The logo URL.</value>
        public string LogoUrl { get; set; }

        /// <summary>
        /// Gets or sets the phone number validation regex.
        /// </summary>
        /// <value>The phone number validation regex.</value>
        public string PhoneNumberValidationRegex { get; set; }

        /// <summary>
        /// Gets or sets the operator code.
        /// </summary>
        /// <value>The operator code.</value>
        public string OperatorCode { get; set; }

        /// <summary>
        /// Gets or sets the recharge method type.
        /// </summary>
        /// <value>The recharge method type.</value>
        public string RechargeMethodType { get; set; }
    }
}
