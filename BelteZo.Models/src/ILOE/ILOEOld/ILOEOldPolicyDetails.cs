using System;

namespace BelteZo.Models.ILOE.ILOEOld
{
	/// <summary>
	/// Older policy details with a string id. It adds IsFullyPaid, which ILOEPolicyDetails does not
	/// have.
	/// </summary>
	public class ILOEOldPolicyDetails
	{
		/// <summary>
		/// Gets or sets the subscription identifier.
		/// </summary>
		/// <value>The subscription identifier.</value>
		public string SubscriptionId { get; set; }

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

		/// <summary>
		/// Gets or sets a value indicating whether this instance is fully paid.
		/// </summary>
		/// <value><c>true</c> if this instance is fully paid; otherwise, <c>false</c>.</value>
		public bool IsFullyPaid { get; set; }
	}
}
