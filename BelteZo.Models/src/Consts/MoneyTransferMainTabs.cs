/*
 * Zero-based tab positions, with beneficiaries at 0 and history at 1.
 */
namespace BelteZo.Models.Consts
{
	public class MoneyTransferMainTabs
	{
		public const int Beneficiaries = 0;
		public const int History = 1;
	}
}
