namespace BelteZo.Models.SalaryAdvance
{
	/// <summary>
	/// The two pages of the salary advance terms step: the key facts statement (KFS) first, then
	/// the terms and conditions.
	/// </summary>
	public enum SalaryAdvanceTermsAndConditionPageType
	{
		KFS,
		TermsAndCondition
	}
}
