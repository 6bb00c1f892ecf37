/*
 * Eligibility result strings, each equal to its identifier, such as "AASSuccess".
 */
namespace BelteZo.Models.SalaryAdvance
{
	public static class EligibilityStatus
	{
        public const string AASSuccess = nameof(AASSuccess);
		public const string EWASuccess = nameof(EWASuccess);
	}
}
