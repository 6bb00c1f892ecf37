/*
 * Zero-based tab positions, with Nol at 0 and Status at 1.
 */
namespace BelteZo.Models.Consts
{
	public class NolRechargeMainTabs
	{
		public const int Nol = 0;
		public const int Status = 1;
	}
}
