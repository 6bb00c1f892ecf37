/*
 * Zero-based tab positions, with all bills at 0 and bill status at 1.
 */
namespace BelteZo.Models.Consts
{
	public class BillPaymentsMainTabs
	{
		public const int AllBills = 0;
		public const int BillStatus = 1;
	}
}
