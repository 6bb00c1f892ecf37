using System;

namespace BelteZo.Models.HR.LeaveManagement
{
	/// <summary>
	/// Leave left for one leave type. Balance is a float so it can hold part days.
	/// </summary>
	public class LeaveBalance
	{
		/// <summary>
		/// Gets or sets the type of the leave.
		/// </summary>
		/// <value>The type of the leave.</value>
		public LeaveType LeaveType { get; set; }

		/// <summary>
		/// Gets or sets the balance.
		/// </summary>
		/// <value>The balance.</value>
		public float Balance { get; set; }

		/// <summary>
		/// Gets the remaining balance.
		/// </summary>
		/// <returns>System.Single.</returns>
		public float GetRemainingBalance(DateTime startDate, DateTime endDate)
		{
			// Unset dates (MinValue) or an inverted range leave the balance unchanged, so a partly
			// filled form shows the full balance.
			if (startDate == DateTime.MinValue || endDate == DateTime.MinValue || endDate < startDate)
				return Balance;

			// The count is inclusive of both dates: 1 to 3 Jan gives 2 + 1 = 3 days, so a balance
			// of 10 leaves 7. Time-of-day parts add fractions. The result can go below zero.
			var leaveDuration = (float) (endDate - startDate).TotalDays + 1;
			return Balance - leaveDuration;
		}
	}
}
