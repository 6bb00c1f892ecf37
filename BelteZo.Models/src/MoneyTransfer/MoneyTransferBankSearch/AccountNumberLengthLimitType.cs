/*
 * Names the account-number length rules for bank search. Each Description repeats its member name,
 * and UseDefault is 0.
 */
using System.ComponentModel;

namespace BelteZo.Models.MoneyTransfer.MoneyTransferBankSearch
{
	public enum AccountNumberLengthLimitType
	{
		[Description("UseDefault")]
		UseDefault,
		[Description("Exact")]
		Exact,
		[Description("Range")]
		Range,
	}
}
