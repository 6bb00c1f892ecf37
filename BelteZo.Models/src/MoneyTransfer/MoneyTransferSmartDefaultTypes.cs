/*
 * String values for the two smart-default directions, send and receive.
 */
namespace BelteZo.Models.MoneyTransfer
{
	public static class MoneyTransferSmartDefaultTypes
	{
		public const string Send = "Send";
		public const string Receive = "Receive";
	}
}
