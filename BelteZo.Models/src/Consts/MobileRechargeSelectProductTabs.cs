/*
 * Zero-based product tab positions, with credit at 0 and bundle at 1.
 */
namespace BelteZo.Models.Consts
{
	public class MobileRechargeSelectProductTabs
	{
		public const int Credit = 0;
		public const int Bundle = 1;
	}
}
