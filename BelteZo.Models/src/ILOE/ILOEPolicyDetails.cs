using System;

namespace BelteZo.Models.ILOE
{
	/// <summary>
	/// Current policy summary. The numeric SubscriptionId matches the one in
	/// ILOEAutoPaymentRequest. ExpiryDate may be null.
	/// </summary>
	public class ILOEPolicyDetails
	{
		/// <summary>
		/// Gets or sets the subscription id.
		/// </summary>
		/// <value>The subscription id.</value>
		public long SubscriptionId { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the policy number.
		/// </summary>
		/// <value>The policy number.</value>
		public string PolicyNumber { get; set; }

		/// <summary>
		/// Gets or sets the mobile number.
		/// </summary>
		/// <value>The mobile number.</value>
		public string MobileNumber { get; set; }

		/// <summary>
		/// Gets or sets the payment option.
		/// </summary>
		/// <value>The payment option.</value>
		public string PaymentOption { get; set; }

		/// <summary>
		/// Gets or sets the expiry date.
		/// </summary>
		/// <value>The expiry date.</value>
		public DateTime? ExpiryDate { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is auto payment enabled.
		/// </summary>
		/// <value><c>true</c> if this instance is auto payment enabled; otherwise, <c>false</c>.</value>
		public bool IsAutoPaymentEnabled { get; set; }
	}
}
