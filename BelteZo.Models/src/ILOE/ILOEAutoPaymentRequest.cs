namespace BelteZo.Models.ILOE
{
	/// <summary>
	/// Turns automatic payment on or off for a subscription. Its numeric SubscriptionId differs
	/// from the string id used by ILOEOldAutoPaymentRequest.
	/// </summary>
	public class ILOEAutoPaymentRequest
	{
		/// <summary>
		/// Gets or sets a value indicating whether this instance is auto payment enabled.
		/// </summary>
		/// <value><c>true</c> if this instance is auto payment enabled; otherwise, <c>false</c>.</value>
		public bool IsAutoPaymentEnabled { get; set; }

		/// <summary>
		/// Gets or sets the subscription id.
		/// </summary>
		/// <value>The subscription id.</value>
		public long SubscriptionId { get; set; }
	}
}
