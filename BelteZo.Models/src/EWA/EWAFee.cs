using BelteZo.Models.Attributes;

namespace BelteZo.Models.EWA
{
	/// <summary>
	/// Fee for a salary advance, as a decimal, with the response code.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class EWAFee
	{
		/// <summary>
		/// Gets or sets the response code.
		/// </summary>
		/// <value>The response code.</value>
		public string ResponseCode { get; set; }

		/// <summary>
		/// Gets or sets the response description.
		/// </summary>
		/// <value>The response description.</value>
		public string ResponseDescription { get; set; }

		/// <summary>
		/// Gets or sets the fee.
		/// </summary>
		/// <value>The fee.</value>
		public decimal Fee { get; set; }
	}
}
