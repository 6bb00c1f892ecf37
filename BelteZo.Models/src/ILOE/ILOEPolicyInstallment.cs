using System;

namespace BelteZo.Models.ILOE
{
	/// <summary>
	/// A single installment. InstallmentNumber is its position in the plan, while InstallmentId is
	/// a separate long key.
	/// </summary>
	public class ILOEPolicyInstallment
	{
		/// <summary>
		/// Gets or sets the installment identifier.
		/// </summary>
		/// <value>The installment identifier.</value>
		public long InstallmentId { get; set; }

		/// <summary>
		/// Gets or sets the due date.
		/// </summary>
		/// <value>The due date.</value>
		public DateTime DueDate { get; set; }

		/// <summary>
		/// Gets or sets the status.
		/// </summary>
		/// <value>The status.</value>
		public string Status { get; set; }

		/// <summary>
		/// Gets or sets the amount.
		/// </summary>
		/// <value>The amount.</value>
		public ILOEInstallmentAmount Amount { get; set; }

		/// <summary>
		/// Gets or sets the pay now.
		/// </summary>
		/// <value>The pay now.</value>
		public ILOEPayNow PayNow { get; set; }

		/// <summary>
		/// Gets or sets the installment number.
		/// </summary>
		/// <value>The installment number.</value>
		public int InstallmentNumber { get; set; }
	}
}
