namespace BelteZo.Models.ILOE
{
	/// <summary>
	/// A payment plan choice. Amount, VAT, fee and total are separate decimals, each with its own
	/// currency string. TotalAmount is supplied as a value and is not computed from the other
	/// amounts here.
	/// </summary>
	public class ILOEPaymentOption
	{
		/// <summary>
		/// Gets or sets the identifier.
		/// </summary>
		/// <value>The identifier.</value>
		public int Id { get; set; }

		/// <summary>
		/// Gets or sets the name.
		/// </summary>
		/// <value>The name.</value>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets the description.
		/// </summary>
		/// <value>The description.</value>
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets the amount.
		/// </summary>
		/// <value>The amount.</value>
		public decimal Amount { get; set; }

		/// <summary>
		/// Gets or sets the amount currency.
		/// </summary>
		/// <value>The amount currency.</value>
		public string AmountCurrency { get; set; }

		/// <summary>
		/// Gets or sets the amount v a t.
		/// </summary>
		/// <value>The amount v a t.</value>
		public decimal AmountVAT { get; set; }

		/// <summary>
		/// Gets or sets the amount v a t currency.
		/// </summary>
		/// <value>The amount v a t currency.</value>
		public string AmountVATCurrency { get; set; }

		/// <summary>
		/// Gets or sets the fee.
		/// </summary>
		/// <value>The fee.</value>
		public decimal Fee { get; set; }

		/// <summary>
		/// Gets or sets the fee currency.
		/// </summary>
		/// <value>The fee currency.</value>
		public string FeeCurrency { get; set; }

		/// <summary>
		/// Gets or sets the total amount.
		/// </summary>
		/// <value>The total amount.</value>
		public decimal TotalAmount { get; set; }

		/// <summary>
		/// Gets or sets the total amount currency.
		/// </summary>
		/// <value>The total amount currency.</value>
		public string TotalAmountCurrency { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this instance is selected.
		/// </summary>
		/// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
		public bool IsSelected { get; set; }

		/// <summary>
		/// Gets or sets the payment mode.
		/// </summary>
		/// <value>The payment mode.</value>
		public string PaymentMode { get; set; }
	}
}
