/*
 * Zero-based tab positions, with recharge at 0 and history at 1.
 */
namespace BelteZo.Models.Consts
{
	public class MobileRechargeMainTabs
	{
		public const int Recharge = 0;
		public const int History = 1;
	}
}
