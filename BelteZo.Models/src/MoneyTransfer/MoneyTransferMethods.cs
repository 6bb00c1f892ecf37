/*
 * Fixed upper-case codes for the four transfer methods, with no separators between words.
 */
namespace BelteZo.Models.MoneyTransfer
{
	public static class MoneyTransferMethods
	{
		public const string BankTransfer = "BANKTRANSFER";
		public const string CashPickup = "CASHPICKUP";
		public const string DirectTransfer = "DIRECTTRANSFER";
		public const string Wallet = "WALLET";
	}
}
