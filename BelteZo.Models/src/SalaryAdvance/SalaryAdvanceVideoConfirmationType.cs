/*
 * The three answers for the salary advance video confirmation, as strings equal to their names.
 */
namespace BelteZo.Models.SalaryAdvance
{
	public static class SalaryAdvanceVideoConfirmationType
	{
		public const string Yes = nameof(Yes);
		public const string No = nameof(No);
		public const string PlayAgain = nameof(PlayAgain);
    }
}
