using BelteZo.Models.Attributes;
using System.Collections.Generic;

namespace BelteZo.Models.Donations
{
	/// <summary>
	/// The list of preset donation amounts.
	/// </summary>
	public class DonationAmountsList
	{
		/// <summary>
		/// Gets or sets the amounts.
		/// </summary>
		/// <value>The amounts.</value>
		public IReadOnlyList<DonationAmount> Amounts { get; set; }
	}
}
