using BelteZo.Models.Attributes;
using System.Collections.Generic;

namespace BelteZo.Models.ILOE
{
	/// <summary>
	/// Installment progress for a policy. PaidInstallmentsCount is expected not to exceed
	/// TotalInstallmentsCount. RemainingAmount is sent already computed rather than derived here.
	/// </summary>
	[Preserve(AllMembers = true)]
	public class ILOEInstallmentsBreakdown
	{
		/// <summary>
		/// Gets or sets the total installments count.
		/// </summary>
		/// <value>The total installments count.</value>
		public int TotalInstallmentsCount { get; set; }

		/// <summary>
		/// Gets or sets the paid installments count.
		/// </summary>
		/// <value>The paid installments count.</value>
		public int PaidInstallmentsCount { get; set; }

		/// <summary>
		/// Gets or sets the status of the overall.
		/// </summary>
		/// <value>The status of the overall.</value>
		public string OverallStatus { get; set; }

		/// <summary>
		/// Gets or sets the amount of the remaining.
		/// </summary>
		/// <value>The amount of the remaining.</value>
		public ILOEInstallmentAmount RemainingAmount { get; set; }

		/// <summary>
		/// Gets or sets the installments.
		/// </summary>
		/// <value>The installments.</value>
		public IReadOnlyList<ILOEPolicyInstallment> Installments { get; set; }
	}
}
