/*
 * Result of a send request: a success flag, a reason text and the transaction.
 */
namespace BelteZo.Models.MoneyTransfer
{
    using BelteZo.Models.Attributes;

    [Preserve(AllMembers = true)]
    public class MoneyTransferPostResponse
    {
        public bool IsSuccessful { get; set; }

        public string Reason { get; set; }

        public MoneyTransfer MoneyTransferTransaction { get; set; }
    }
}
