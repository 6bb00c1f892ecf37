using System;

namespace BelteZo.Models.ILOE
{
	/// <summary>
	/// Requests payment of a single installment. DueDate is nullable and may be omitted.
	/// </summary>
	public class ILOEPayNowRequest
	{
		/// <summary>
		/// Gets or sets the installment number.
		/// </summary>
		/// <value>The installment number.</value>
		public int InstallmentNumber { get; set; }

		/// <summary>
		/// Gets or sets the due date.
		/// </summary>
		/// <value>The due date.</value>
		public DateTime? DueDate { get; set; }
	}
}
