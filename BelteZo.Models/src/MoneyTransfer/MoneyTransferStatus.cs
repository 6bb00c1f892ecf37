/*
 * Upper-case status codes for a transfer. Succesful holds "SUCCESSFUL" and PendingReversed holds
 * "PENDINGREVERSE", so matching must use the value, not the identifier.
 */
namespace BelteZo.Models.MoneyTransfer
{
	public static class MoneyTransferStatus
	{
		public const string Started = "STARTED";
		public const string Completed = "COMPLETED";
		public const string Succesful = "SUCCESSFUL";
		public const string Failed = "FAILED";
		public const string PendingReversed = "PENDINGREVERSE";
		public const string Pending = "PENDING";
		public const string Reversed = "REVERSED";
	}
}
