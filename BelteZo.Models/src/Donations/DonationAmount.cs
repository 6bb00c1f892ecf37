using BelteZo.Models.Attributes;
using BelteZo.Models.Consts;

namespace BelteZo.Models.Donations
{
	/// <summary>
	/// A preset donation amount. Its State reuses the recharge credit state type.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class DonationAmount
	{
		/// <summary>
		/// Gets or sets the amount.
		/// </summary>
		/// <value>The amount.</value>
		public decimal Amount { get; set; }

		/// <summary>
		/// Gets or sets the currency.
		/// </summary>
		/// <value>The currency.</value>
		public string Currency { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is popular.
		/// </summary>
		/// <value><c>true</c> if this instance is popular; otherwise, <c>false</c>.</value>
		public bool IsPopular { get; set; }

		/// <summary>
		/// Gets or sets the state.
		/// </summary>
		/// <value>The state.</value>
		public MobileRechargeCreditState State { get; set; }
	}
}
