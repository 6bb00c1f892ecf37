using BelteZo.Models.Attributes;
using BelteZo.Models.Consts;

namespace BelteZo.Models.Card
{
	/// <summary>
	/// Card lookup result. Result is a string.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class CardDetails
	{
		/// <summary>
		/// Gets or sets the serial number.
		/// </summary>
		/// <value>The serial number.</value>
		public string SerialNumber { get; set; }

		/// <summary>
		/// Gets or sets the result.
		/// </summary>
		/// <value>The result.</value>
		public string Result { get; set; }

		/// <summary>
		/// Gets or sets the type of the card plastic.
		/// </summary>
		/// <value>The type of the card plastic.</value>
		public CardPlasticType CardPlasticType { get; set; }
	}
}
