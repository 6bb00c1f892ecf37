namespace BelteZo.Models.Card
{
	/// <summary>
	/// Carries a card PIN as a string.
	/// </summary>
	public class CardPin
	{
		/// <summary>
		/// Gets or sets the pin.
		/// </summary>
		/// <value>The pin.</value>
		public string Pin { get; set; }
	}
}
