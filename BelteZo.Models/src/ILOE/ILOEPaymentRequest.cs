namespace BelteZo.Models.ILOE
{
    /// <summary>
    /// Pays using the chosen option. IsBalanceAvailable reports the card balance state along with
    /// the request.
    /// </summary>
    public class ILOEPaymentRequest
    {
		/// <summary>
		/// Gets or sets the payment option identifier.
		/// </summary>
		/// <value>The payment option identifier.</value>
		public int PaymentOptionId { get; set; }


		/// <summary>
		/// Gets or sets a value indicating whether this instance is balance available.
		/// </summary>
		/// <value><c>true</c> if this instance is balance available; otherwise, <c>false</c>.</value>
		public bool IsBalanceAvailable { get; set; }
	}
}
