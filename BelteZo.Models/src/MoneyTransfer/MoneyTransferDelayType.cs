/*
 * Reasons a transfer can be delayed. None is 0, which is also the enum's default.
 */
namespace BelteZo.Models.MoneyTransfer
{
	public enum MoneyTransferDelayType
	{
		None,
		BankHoliday,
		ImpsDowntime,
		ScheduledDowntime,
	}
}
