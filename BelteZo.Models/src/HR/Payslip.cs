namespace BelteZo.Models.HR
{
	/// <summary>
	/// Identifies a payslip by month and year, held as plain integers.
	/// </summary>
	public class Payslip
	{
		/// <summary>
		/// Gets or sets the salary month.
		/// </summary>
		/// <value>The salary month.</value>
		public int SalaryMonth { get; set; }

		/// <summary>
		/// Gets or sets the salary year.
		/// </summary>
		/// <value>The salary year.</value>
		public int SalaryYear { get; set; }
	}
}
