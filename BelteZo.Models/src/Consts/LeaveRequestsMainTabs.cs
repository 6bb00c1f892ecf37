/*
 * Zero-based tab positions, with balance at 0 and history at 1.
 */
namespace BelteZo.Models.Consts
{
	public class LeaveRequestsMainTabs
	{
		public const int Balance = 0;
		public const int History = 1;
	}
}
